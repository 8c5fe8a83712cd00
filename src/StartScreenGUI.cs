/*
 * Draws the title screen with saved scores, a pulsing play image and a difficulty button, and
 * loads the Level scene after a tap. A tap only schedules a load through DelayLoadLevel; the
 * difficulty button sets difButton, applied in the next Update, plus a 0.5 s buttonTimer that the
 * delayed load checks, so a tap on that button changes difficulty instead of loading. Layout has
 * two fixed variants: screens exactly 480 px wide, and all others with doubled offsets and sizes.
 */
using UnityEngine;
using System.Collections;

public class StartScreenGUI : MonoBehaviour {

	public GameObject audioHandlerPrefab;
    private GameObject audioGO;
	
	public Texture2D startScreenBG;
	public Texture2D vignette;
	
	public Texture2D playButton;
	
	Rect screenSize;
	
	public Vector2 scoreTextOffset;

	float playButtonBaseSize;
	public float playButtonScale = 1;
	
	
	bool isLoadingLevel;
	
	public GUISkin guiSkin;
    public GUIStyle difficultyStyle;
	int lastScore;
	int highScore;
	
	
	
	float worldUnitsInPixels;

	bool difButton = false;
	float buttonTimer = 0;

	
	void Start () 
	{



        // Reuses an AudioHandler left from an earlier scene, creating one only if none is found;
        // audioGO is what DelayLoadLevel fades.
        if (!GameObject.Find("AudioHandler(Clone)")) {
            audioGO = Instantiate(audioHandlerPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        } else {
            audioGO = GameObject.Find("AudioHandler(Clone)");
        }

		screenSize = new Rect(0, 0, Screen.width, Screen.height);
        // One world unit is a thirtieth of the screen height; at 320 px high that is about 10.7
        // px, so the 20 by 4 unit score labels are about 213 by 43 px.
        worldUnitsInPixels = Screen.height / 30f;

		// Exactly 480 px wide gets a half-size play image; every other width uses full size.
		if(screenSize.width == 480){
			playButtonBaseSize = 0.5f;
		}else{ 
			playButtonBaseSize = 1;
		}
		
		lastScore = SaveData.GetLastScore();
		highScore = SaveData.GetHighScore();
	}
	
	
	void Update () 
	{

		// Scale swings 20% around the base: 0.4 to 0.6 on the small layout, 0.8 to 1.2 otherwise,
		// one cycle every π seconds.
		playButtonScale = playButtonBaseSize + (playButtonBaseSize * 0.2f) * Mathf.Sin(2*Time.time);

		if(buttonTimer > 0){
			buttonTimer -= Time.deltaTime;
		}
		// The flag is cleared right after, so each button press raises difficulty once.
		if(difButton == true)
		{
            DifficultyHandler.RaiseDifficulty();
            difButton = false;
		}
		
		// Any tap starts a delayed load, including a tap on the difficulty button. A touch still
		// held from the scene before, such as the one that closed the ad, starts none.
		if (Input.GetMouseButtonDown (0) || Input.touchCount > 0)
		{
			// On iPhone every touch that began this frame starts its own DelayLoadLevel, so two
			// new touches in one frame schedule two loads.
			if(Application.platform == RuntimePlatform.IPhonePlayer){
				foreach(Touch t in Input.touches){
					if(t.phase == TouchPhase.Began){
						StartCoroutine(DelayLoadLevel());
					}
				}
			}else if(Input.GetMouseButtonDown(0)){
				StartCoroutine(DelayLoadLevel());
			}
		}
	}
	
	IEnumerator DelayLoadLevel(){
		// A tap within 0.1 s of the scene loading is dropped.
		if(Time.timeSinceLevelLoad < 0.1f) yield break;

		// The difficulty button fires when the press comes up, so the wait starts from there.
		while(Input.GetMouseButton(0)) yield return null;
		yield return new WaitForSeconds(0.2f);
		// Example: the difficulty button sets buttonTimer to 0.5 on release; after the 0.2 s wait
		// about 0.3 remains, so this load is skipped. A tap elsewhere leaves the timer at 0 and
		// the level loads.
		if(buttonTimer <= 0){
			isLoadingLevel = true;

            if (audioGO != null) {
                audioGO.GetComponent<AudioHandler>().FadeOutMenuMusic();
            }

			Application.LoadLevel("Level");
		}
	}
	
	void OnGUI () 
	{
		
		GUI.skin = guiSkin;
		
		GUI.DrawTexture(screenSize, startScreenBG, ScaleMode.ScaleToFit);
		GUI.DrawTexture(screenSize, vignette, ScaleMode.ScaleToFit);
		
		// The 480 layout uses scoreTextOffset as is with labels 20 px apart; the other layout
		// doubles the offsets and uses 40 px.
		if(screenSize.width == 480){
			
			GUI.Label(new Rect(scoreTextOffset.x, scoreTextOffset.y, 
			                   20f * worldUnitsInPixels, 
			                   4f*worldUnitsInPixels), "new score   " +lastScore, "WhiteText480");
			
			GUI.Label(new Rect(scoreTextOffset.x, scoreTextOffset.y + 20, 
			                   20f * worldUnitsInPixels, 
			                   4f*worldUnitsInPixels), "highscore   " +highScore, "YellowText480");
			
			
			if(!isLoadingLevel){
				
				
				Vector2 currPlaySize = new Vector2(playButton.width * playButtonScale, playButton.height * playButtonScale);
				
				GUI.DrawTexture(new Rect(Screen.width * 0.5f - currPlaySize.x * 0.5f - 100, Screen.height * 0.5f - currPlaySize.y * 0.5f + 50, currPlaySize.x, currPlaySize.y),
				                playButton, ScaleMode.ScaleToFit);

                // The wider Medium button is shifted left so both widths stay centred 70 px right
                // of the screen middle: 25 + 90/2 and 34 + 72/2.
                if (DifficultyHandler.difficulty == "Medium")
                {
                    if (GUI.Button(new Rect(Screen.width * 0.5f + 25, Screen.height*0.5f + 85, 90, 20), DifficultyHandler.difficulty, difficultyStyle))
                    {
                        difButton = true;
                        buttonTimer = 0.5f;
                    }
                }
                else
                {
                    if (GUI.Button(new Rect(Screen.width * 0.5f + 34, Screen.height * 0.5f + 85, 72, 20), DifficultyHandler.difficulty, difficultyStyle))
                    {
                        difButton = true;
                        buttonTimer = 0.5f;
                    }
                }

				
			}else{
				GUI.Label(new Rect(10, (Screen.height-20), 300, 60), "LOADING...", "WhiteText480");
			}
		}else{ 
			
			
			GUI.Label(new Rect(scoreTextOffset.x*2, scoreTextOffset.y*2, 
			                   20f * worldUnitsInPixels, 
			                   4f*worldUnitsInPixels), "new score   " + lastScore, "WhiteText960");
			GUI.Label(new Rect(scoreTextOffset.x*2, scoreTextOffset.y*2+40, 
			                   20f * worldUnitsInPixels, 
			                   4f*worldUnitsInPixels), "highscore   " + highScore, "YellowText960");
			
			if(!isLoadingLevel){
				
				Vector2 currPlaySize = new Vector2(playButton.width * playButtonScale, playButton.height * playButtonScale);
				
				GUI.DrawTexture(new Rect(Screen.width * 0.5f - currPlaySize.x * 0.5f - 200, Screen.height * 0.5f - currPlaySize.y * 0.5f + 100, currPlaySize.x, currPlaySize.y),
				                playButton, ScaleMode.ScaleToFit);
                // Same centring at double size: 100 + 180/2 = 190 and 117 + 144/2 = 189 px right
                // of middle.
                if (DifficultyHandler.difficulty == "Medium") {
                    if (GUI.Button(new Rect(Screen.width * 0.5f + 100, Screen.height * 0.5f + 170, 180, 40), DifficultyHandler.difficulty, difficultyStyle))
                    {
                        difButton = true;
                        buttonTimer = 0.5f;
                    }
                }else{
                    if (GUI.Button(new Rect(Screen.width * 0.5f + 117, Screen.height * 0.5f + 170, 144, 40), DifficultyHandler.difficulty, difficultyStyle))
                    {
                        difButton = true;
                        buttonTimer = 0.5f;
                    }
                }
                
			}else{
				GUI.Label(new Rect(20, (Screen.height-40), 300, 60), "LOADING...", "WhiteText960");
			}
			
			
		}
	}
}

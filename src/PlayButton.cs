/*
 * Menu play button: pulses its texture, and on a hit fades menu music, shows the loading text and
 * loads the Level scene; Escape quits.
 */
using UnityEngine;

public class PlayButton : MonoBehaviour {

	public Vector2 baseSize;
	public GUITexture playTexture;
	public GUIText loadingText;
	public GameObject audioHandlerPrefab;
	
	GameObject audioGO;
	
	void Start () {

		// Reuses an AudioHandler kept from an earlier scene, creating one only if none is found.
		audioGO = GameObject.Find("AudioHandler(Clone)");
		if(!audioGO){
			audioGO = Instantiate(audioHandlerPrefab, Vector3.zero, Quaternion.identity) as GameObject;		
		}
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		loadingText.gameObject.active = false;
		// Sets time to normal speed so the pulse and any timed effects on this screen run at
		// regular pace.
		Time.timeScale = 1;
		
	}
	
	void Update () {

		// Scale swings between 0.85 and 1.15 of baseSize, one full cycle every π seconds.
		float currSize = 1 + (0.15f * Mathf.Sin(2*Time.time));
		playTexture.transform.localScale = new Vector3(baseSize.x * currSize,baseSize.y * currSize, 0);
		
		if (Input.GetMouseButtonDown (0))
		{


			if ((Input.touches.Length > 0 && playTexture.HitTest(Input.GetTouch(0).position)) || playTexture.HitTest(Input.mousePosition))
			{

				// Time.time counts from app start, so taps in its first 0.2 s do nothing.
				if(Time.time > 0.2f)
				{
					
					if(audioGO != null){	
						audioGO.GetComponent<AudioHandler>().FadeOutMenuMusic();
					}
					
					playTexture.enabled = false;
					loadingText.gameObject.active = true;
					Application.LoadLevel("Level");
				}
				
			}
		} 
		
		if (Input.GetKeyDown (KeyCode.Escape)){
		    Application.Quit();
		}
	}
	
}

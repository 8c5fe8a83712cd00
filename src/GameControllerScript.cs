/*
 * Runs one play session: it spawns the avatar and keeps pooled hazards, water drops, volcanoes and
 * decor coming on randomized timers, while tracking score, heat, lives, pause and game over. Start
 * sets everything up and then launches coroutines: spawners whose waits shrink as overallSpeed
 * rises, a speed ramp, a difficulty ramp that lowers the spawn coefficients, and a point ticker.
 * Other scripts report collisions through the CorkHit methods and VolcanoPlugged, which change
 * heat, score and sound. Filling the heat gauge costs a life, and losing the last life runs
 * GameOver, which saves the scores that the game-over screen reads. Pausing sets Time.timeScale to
 * 0, which also stalls every WaitForSeconds timer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class GameControllerScript : MonoBehaviour {
	
	//World and game settings
	public float widthOfLevel = 45f;
	/// <summary>
	/// Shared speed factor: every spawn delay is divided by it and every registered ObjectMover
	/// gets it each frame, so raising it makes spawns come sooner and movement faster at once.
	/// </summary>
	public float overallSpeed = 1f;
	public float maxOverallSpeed = 3f;
	
	//pointsystem var
	private float secondsBetweenAutoPoints = 0.5f;
	private int score;
	private int highScore;
	
	//life vars
	private int maxLife = 1;
	/// <summary>
	/// With maxLife at 1, the first time the heat gauge fills ends the game.
	/// </summary>
	private int currentLife = 1;
	
	//gravity vars
	public float startGravity = 20f;
	
	//spawn constants
	private const float minSpawnY = 7.5f;
	private const float maxSpawnY = 26.5f;
	
	// Spawn timing coeffs. Used to modify spawn intervals. Lower values mean faster spawns.
	private const float waterDropSpawnRate = 1.5f;
	private const float doomBallSpawnRate = 3f;
	/// <summary>
	/// Multipliers on spawn waits; Start sets them from the chosen difficulty and
	/// DifficultyIncreaser lowers them over time, so smaller values give shorter waits.
	/// </summary>
	private float waterDropCoeff = 1f;
	private float doomBallCoeff = 1f;
	private float tsunamiCoeff = 1f;
	private const float volcanoSpawnRate = 6f;
	private const float tsunamiSpawnRate = 20f;
	private const float decorSpawnRate = 5f;
	
	// Difficulty variables -- used to scale up the difficulty along the way
	public float diffDoomBallMinCoeff = 0.3f;
	public float diffDoomBallCoeffRate = 0.05f;
	public float diffTsunamiMinCoeff = 0.5f;
	public float diffTsunamiCoeffRate = 0.03f;
	public float diffVulcanoMaxEvilChance = 0.4f;
	public float diffVulcanoCoeffRate = 0.04f;
	
	private Vector3 avatarSpawnStart;
	private Vector3 avatarSpawnEnd;
	
	//object prefabs
	public GameObject doomBallPrefab;
	public GameObject tsunamiPrefab;
	public GameObject volcanoPrefab;
	public GameObject waterDropPrefab;
	public GameObject[] decorPrefabs;
	
	/// <summary>
	/// Static, so it is reset in Start; SpawnVolcano uses it to remove the volcano arrows once
	/// three volcanoes have spawned.
	/// </summary>
	public static int volcanoCount;
	
	public GameObject dummyCorkGO;
	
	// player variables
	public AudioHandler audioHandler;
	public bool isGameOver = false;
	public bool gamePaused = false;
	/// <summary>
	/// Heat runs from 0 to 5; AddHeat turns reaching 5 into the loss of a life and a reset to 0.
	/// </summary>
	private const int maxHeat = 5;
	private const int minHeat = 0;
	private int currentHeat;
	private bool invulnerable = false;
	
	//GUI Spawns
	public GameObject floatingText;
	public CustomSprite HeatIcon;
	public CustomSprite heatFireEffect;
	public CustomSprite heatWaterEffect;
	/// <summary>
	/// Ten reusable text objects parked off-screen; NewFloatingText takes the first inactive one,
	/// so an eleventh text shown while all ten are active is dropped.
	/// </summary>
	public GameObject[] floatingTextPool;
	
	//GUI object
	private LevelGUI levelGUI;
	public bool isShowingAdd = false;
	
	//prefabs for the various game objects
	public GameObject avatarPrefab;
	public GameObject avatarChimneyDummyPrefab;
	public GameObject advertisePrefab;
	public GameObject pausePrefab;
	
	
	/// <summary>
	/// Objects in this list are moved from Update rather than by themselves, which lets pausing
	/// freeze them all together.
	/// </summary>
	private List<ObjectMover> moveList;
	
	//pools
	public GameObject[] volcanoPool;
	public GameObject[] doomBallPool;
	public GameObject[] waterDropPool;
	public GameObject tsunami;
	public GameObject[] BGPool;
	
	/// <summary>
	/// defaultEvilVolcanoChance is the baseline, raised by difficulty and by DifficultyIncreaser;
	/// evilVolcanoChance is the working value that IncreaseEvilVolcanoChance raises by 0.05 and
	/// SetEvilChanceToDefault copies back from the baseline.
	/// </summary>
	public float defaultEvilVolcanoChance = 0;
	public float evilVolcanoChance = 0;
	
	// dead avatar dummy
	public GameObject avatarDummyPrefab;
	private GameObject deadAvatarDummy;
	
	// gameover text
	public GameObject gameOverTextPrefab;
	private GameObject gameOverTextGO;
	
	// current avatars
	public GameObject currentAvatar;
	private CustomSprite currentPropella;
	private CustomSprite currentCork;
	private AvatarMove currentAvatarMoveScript;
	
	// shake vars
	private float shakeStrength = 0f;
	
	// getters.
	public Vector3 AvatarSpawnStart {
		get { return avatarSpawnStart; } 
	}
	public Vector3 AvatarSpawnEnd {
		get { return avatarSpawnEnd; } 
	}
	
	public bool AvatarIsInvulnerable {
		get { return invulnerable; } 
	}
	
	public int Score {
		get { return score; }
	}
	
	public int HighScore {
		get { return highScore; }
	}
	
	public int Life {
		get { return currentLife; }
	}
	
	/// <summary>
	/// There is no lower clamp, so every call that leaves the life count at zero or below runs
	/// GameOver again.
	/// </summary>
	public void RemoveLife(int amount) {
		currentLife -= amount;
		if(currentLife <= 0) {
			GameOver();
		}
	}
	
	public void AddLife(int amount) {
		currentLife = Mathf.Clamp(amount + currentLife, 0, maxLife);
	}
	
	public int Heat {
		get { return currentHeat; }
	}
	
	private void SetHeat(int value) {
		currentHeat = Mathf.Clamp(value, minHeat, maxHeat);
		UpdateDisplayedHeat();
	}
	
	private void PopulateFloatingTextPool() {
		floatingTextPool = new GameObject[10];
		for (int i = 0; i < 10; i++) {
			floatingTextPool[i] = Instantiate(floatingText, new Vector3(-10, 0, 50), Quaternion.identity) as GameObject;
			floatingTextPool[i].active = false;
		}
	}
	
	public void NewFloatingText(string text, Color c, Vector3 pos) {
		foreach (GameObject go in floatingTextPool) {
			if (!go.active) {
				go.active = true;
				go.transform.position = pos;
				go.GetComponent<TextMesh>().text = text;
				go.GetComponent<FloatingText>().textColor = c;
				go.GetComponent<FloatingText>().Init();
				break;
			}
		}
	}
	
	/// <summary>
	/// Unlike RemoveHeat, the sum is not clamped; hitting maxHeat instead costs a life and resets
	/// heat to 0. For example, heat 4 plus 1 gives 5, so RemoveLife(1) runs and drops life from 1
	/// to 0, which ends the game. The coroutine is started by name so that NewAvatar can stop it by
	/// name.
	/// </summary>
	public void AddHeat(int amount, bool triggerInvulnerable) {
		NewFloatingText("HEAT", Color.red, (currentAvatar.transform.position + Vector3.forward * 50));
		this.currentHeat += amount;
		heatFireEffect.OneShotAnimation(true);
		if (currentHeat >= maxHeat) {
			RemoveLife(1);
			this.currentHeat = 0;
		} else if (triggerInvulnerable) {
			StartCoroutine("InvulnerableDueToDmg");
		}
		UpdateDisplayedHeat();
	}
	
	public void RemoveHeat(int amount) {
		NewFloatingText("COOL", Color.blue, (currentAvatar.transform.position + Vector3.forward * 50));
		heatWaterEffect.OneShotAnimation(true);
		this.currentHeat = Mathf.Clamp(currentHeat - amount, minHeat, maxHeat);
		UpdateDisplayedHeat();
	}
	
	/// <summary>
	/// Picks the heat icon's cell on a sprite sheet: three rows at y 112, 223 and 334, and columns
	/// 111 apart starting at x 1183. Heat 5 maps to (1183, 112) and heat 0 to (1294, 223).
	/// </summary>
	private void UpdateDisplayedHeat() {
		// set the upper row of the heat indicator.
		if (currentHeat > 1) {
			HeatIcon.lowerLeftUVCoords.y = 112;	
			
			if (currentHeat == 5) {
				HeatIcon.lowerLeftUVCoords.x = 1183;
			} else if (currentHeat == 4) {
				HeatIcon.lowerLeftUVCoords.x = 1294;
			} else if (currentHeat == 3) {
				HeatIcon.lowerLeftUVCoords.x = 1405;
			} else if (currentHeat == 2) {
				HeatIcon.lowerLeftUVCoords.x = 1516;
			} 
		}
		// set the lower row of the heat indicator.
		else if (currentHeat > -3) {
			HeatIcon.lowerLeftUVCoords.y = 223;
			
			if (currentHeat == 1) {
				HeatIcon.lowerLeftUVCoords.x = 1183;
			} else if (currentHeat == 0) {
				HeatIcon.lowerLeftUVCoords.x = 1294;
			} else if (currentHeat == -1) {
				HeatIcon.lowerLeftUVCoords.x = 1405;
			} else if (currentHeat == -2) {
				HeatIcon.lowerLeftUVCoords.x = 1516;
			}
		}
		// set the 3rd level (second lower) of the heat indicator.
		else {
			HeatIcon.lowerLeftUVCoords.y = 334;
			
			if (currentHeat == -3) {
				HeatIcon.lowerLeftUVCoords.x = 1183;
			} else if (currentHeat == -4) {
				HeatIcon.lowerLeftUVCoords.x = 1294;
			} else if (currentHeat == -5) {
				HeatIcon.lowerLeftUVCoords.x = 1405;
			}
		} 

		HeatIcon.UpdateUVs();
	}
	
	// Use this for initialization
	void Start (){
		// Keeps the screen awake during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// A paused previous session or scene could have left timeScale at 0, which would freeze
		// every timer below.
		Time.timeScale = 1;
		volcanoCount = 0;
		highScore = SaveData.GetHighScore();
		
		moveList = new List<ObjectMover>();
		
		levelGUI = GetComponent<LevelGUI>();
		// These spawn points must be read before NewAvatar, because it instantiates the avatar at
		// avatarSpawnStart.
		avatarSpawnStart = transform.Find("AvatarSpawnPos1").position;
		avatarSpawnEnd = transform.Find("AvatarSpawnPos2").position;
		
		NewAvatar();
		PopulateFloatingTextPool();
		PopulatePools();
		// Both objects are created once, parked far above the level and hidden; KillAvatar and
		// GameOver reuse them later.
		deadAvatarDummy = Instantiate(avatarDummyPrefab, new Vector3(0, 500, 0), Quaternion.identity) as GameObject;
		deadAvatarDummy.active = false;
		gameOverTextGO = Instantiate(gameOverTextPrefab, new Vector3(0, 500, 0), Quaternion.identity) as GameObject;
		gameOverTextGO.active = false;
		
		dummyCorkGO = Instantiate(avatarChimneyDummyPrefab, new Vector3(0, 500, 0), Quaternion.identity) as GameObject;
		
		StartCoroutine(autoPoints());
		StartCoroutine(overallSpeedHandler());
		
		SetHeat(0);
		
		StartCoroutine(CreateLevel());
		
		// Any other difficulty string keeps the field defaults, which match Easy.
		switch(DifficultyHandler.difficulty) {
			case "Easy":
				doomBallCoeff = 1f;
				tsunamiCoeff = 1f;
				defaultEvilVolcanoChance = 0f;
				break;
			case "Medium":
				doomBallCoeff = 0.825f;
				tsunamiCoeff = 0.9375f;
				defaultEvilVolcanoChance = 0.06f;
				break;
			case "Hard":
				doomBallCoeff = 0.65f;
				tsunamiCoeff = 0.875f;
				defaultEvilVolcanoChance = 0.15f;
				break;
		}
		
		StartCoroutine(DifficultyIncreaser());
	}
	
	public void EndAndShowAdd() {
		if (!isShowingAdd) {
			Instantiate(advertisePrefab);
			isShowingAdd = true;
		}
	}
	
	public void PauseGame(bool doPause) {
		if (doPause) {
			// Guards against stacking a second pause screen when pause is requested while already
			// paused.
			if (!gamePaused) {
				Time.timeScale = 0;
				Instantiate(pausePrefab);
			}
		} else {
			Time.timeScale = 1;
			// Assumes a PauseObject exists; unpausing removes the pause screen that was created
			// when pausing.
			Destroy(((PauseObject)FindObjectOfType(typeof(PauseObject))).gameObject);
		}
		gamePaused = doPause;
	}
	
	public void AddObjectToMove(ObjectMover om) {
		moveList.Add(om);
	}
	
	public void RemoveObjectToMove(ObjectMover om) {
		moveList.Remove(om);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (moveList != null && !gamePaused) {
			foreach (ObjectMover om in moveList) {
				om.Move(overallSpeed);
			}
		}
        if (Input.GetKeyDown(KeyCode.Escape))
        {
			PauseGame(!gamePaused);
		}
	}
	
	/// <summary>
	/// Called with either value, this always pauses, so the player resumes by hand after returning
	/// to the app.
	/// </summary>
	void OnApplicationPause(bool pause) {
		 PauseGame(true);
    }
    
	public void ShowLoading(bool b) {
		GetComponent<LoadingGUI>().enabled = b;
	}
	
	public void CorkHitWaterDrop() {
		RemoveHeat(1);
		audioHandler.HitWater();
	}
	
	public void CorkHitFireBall() {
        if (!invulnerable)
        {
		    this.AddHeat(1, true);
		    audioHandler.FireHit();
        }
    }
    
	public void CorkHitLavaSpew() {
        if (!invulnerable)
        {
		    AddHeat(1, true);
		    audioHandler.FireHit();
        }
	}
	
	public void CorkHitTsunami() {
        if (!invulnerable)
        {
	    	AddHeat(1, true);
        }
	}
	
	/// <summary>
	/// The dummy cork copies the avatar's position, rotation and propeller speed before the avatar
	/// is moved back to spawn. It is then parented to the volcano's parent so that it follows the
	/// volcano while seeking the target, while the real avatar flies in again.
	/// </summary>
	public void VolcanoPlugged(Transform dummySeeksThis) {

		AvatarDummyChimneyPlacer adcpScript = dummyCorkGO.GetComponent<AvatarDummyChimneyPlacer>();
		
		adcpScript.endTransform = dummySeeksThis;
		
		dummyCorkGO.transform.Find("Propela").GetComponent<DummyPropelaScript>().HeliRotSpeed =
			currentAvatar.transform.GetComponentInChildren<PropelaScript>().PropelaRotationSpeed;
		
		dummyCorkGO.transform.position = currentAvatar.transform.position;
		dummyCorkGO.transform.rotation = currentAvatar.transform.rotation;
		
		dummyCorkGO.transform.parent = dummySeeksThis.parent;
		
		adcpScript.seekVolcano = true;
		currentAvatar.transform.position = avatarSpawnStart;
		
		currentAvatarMoveScript.FlyCorkInAgain();
		
		audioHandler.VolcanoCorked();
	}

	/// <summary>
	/// A blink of three transparent phases, 0.1 seconds apart, about 0.5 seconds in all, during
	/// which CorkHit damage is ignored. A call while already invulnerable ends at once without
	/// extending the time.
	/// </summary>
	IEnumerator InvulnerableDueToDmg() {
        if (invulnerable)
        {
            yield return null;
        }
        else
        {
		    invulnerable = true;
		    SetAvatarTransparent();
		    yield return new WaitForSeconds(0.1f);
		    SetAvatarNormal();
		    yield return new WaitForSeconds(0.1f);
		    SetAvatarTransparent();
		    yield return new WaitForSeconds(0.1f);
		    SetAvatarNormal();
		    yield return new WaitForSeconds(0.1f);
		    SetAvatarTransparent();
		    yield return new WaitForSeconds(0.1f);
		    SetAvatarNormal();
		    invulnerable = false;
	    }
	}
	
	private bool FindCurrentAvatar() {
		if (GameObject.Find("Avatar(Clone)")) {
			GameObject currentAvatar = GameObject.Find("Avatar(Clone)");
			currentAvatarMoveScript = currentAvatar.GetComponent<AvatarMove>();

			currentCork = currentAvatarMoveScript.corkSprite;
			currentPropella = currentAvatarMoveScript.propellaSprite;
			return true;
		} else {
			return false;
		}
	}
	
	/// <summary>
	/// Hides the avatar by shrinking its sprites to zero size; if the sprite references are
	/// missing, it looks the avatar up by name first and does nothing if none is found.
	/// </summary>
	private void SetAvatarTransparent() {
		if (!currentCork || !currentPropella) {
			if (!FindCurrentAvatar()) return;
		}
		
		currentCork.sizeInGameUnits = Vector2.zero;
		currentPropella.sizeInGameUnits = Vector2.zero;
		currentCork.UpdateSize();
		currentPropella.UpdateSize();
	}
	
	private void SetAvatarNormal() {
		if (!currentCork || !currentPropella) {
			if (!FindCurrentAvatar()) return;
		}
		
		// These sizes restore the visible cork and propeller after the blink.
		currentCork.sizeInGameUnits = new Vector2(4, 4);
		currentPropella.sizeInGameUnits = new Vector2(2, 2);
		currentCork.UpdateSize();
		currentPropella.UpdateSize();
	}
	
	public void addScore(int scoreToAdd) {
		score += scoreToAdd;
		levelGUI.UpdateScoreText(score);
	}
	
	/// <summary>
	/// Same as addScore(int), but it also shows a floating "+N" text at the avatar in the given
	/// color.
	/// </summary>
	public void addScore(int scoreToAdd, Color textColor) {
		NewFloatingText("+" + scoreToAdd.ToString(), textColor, (currentAvatar.transform.position + Vector3.forward * 50));
		score += scoreToAdd;
		levelGUI.UpdateScoreText(score);
	}
	
	/// <summary>
	/// Adds 1 point every 0.5 seconds, which is 2 points a second, while play is running. The outer
	/// loop keeps the coroutine alive through pauses, and the inner check stops a point from
	/// landing after game over.
	/// </summary>
	IEnumerator autoPoints() {
		while (true) {
			while (!gamePaused && !isGameOver) {
				yield return new WaitForSeconds(secondsBetweenAutoPoints);
				if (!isGameOver) {
					addScore(1);
				}
			}
			yield return null;
		}
	}
	
	/// <summary>
	/// Adds 0.03 every 5 seconds unless paused and stops once speed reaches maxOverallSpeed. From 1
	/// to 3 that takes 67 steps, about 335 seconds.
	/// </summary>
	IEnumerator overallSpeedHandler() {
		while (true) {
			yield return new WaitForSeconds(5f);
			if (!gamePaused) {
				overallSpeed += 0.03f;
			}
			if (overallSpeed >= maxOverallSpeed) {
				break;
			}
		}
	}
	
	/// <summary>
	/// Creates three volcanoes, three fireballs, three water drops, one tsunami and six decor
	/// objects once, all hidden. The decor pool alternates decorPrefabs[0] at even slots and
	/// decorPrefabs[1] at odd slots, so decorPrefabs needs at least two entries.
	/// </summary>
	private void PopulatePools() {
		volcanoPool = new GameObject[3];
		doomBallPool = new GameObject[3];
		waterDropPool = new GameObject[3];
		BGPool = new GameObject[6];
		
		tsunami = Instantiate(tsunamiPrefab, new Vector3(-30, 10, 0), Quaternion.identity) as GameObject;
		tsunami.active = false;
		
		
		for (int i = 0; i < 3; i++) {
			volcanoPool[i] = Instantiate(volcanoPrefab, new Vector3(-10, 4, 1), Quaternion.identity) as GameObject;
			volcanoPool[i].SetActiveRecursively(false);
			doomBallPool[i] = Instantiate(doomBallPrefab, 
							new Vector3(-10, Random.Range(minSpawnY, maxSpawnY), 0), 
							Quaternion.identity) as GameObject;
			doomBallPool[i].active = false;
			waterDropPool[i] = Instantiate(waterDropPrefab, 
							new Vector3(-10, Random.Range(minSpawnY, maxSpawnY), 0),
							Quaternion.identity)as GameObject;
			waterDropPool[i].active = false;

			BGPool[i*2] = Instantiate(decorPrefabs[0], 
							new Vector3(-12, 10, 0),
							Quaternion.identity)as GameObject;
			BGPool[i*2].active = false;
			
			BGPool[i*2+1] = Instantiate(decorPrefabs[1], 
							new Vector3(-12, 10, 0),
							Quaternion.identity)as GameObject;
			BGPool[i*2+1].active = false;
		}
	}
	
	public void IncreaseEvilVolcanoChance() {
		evilVolcanoChance += 0.05f;
	}
	
	public void SetEvilChanceToDefault() {
		evilVolcanoChance = defaultEvilVolcanoChance;
	}
	
	/// <summary>
	/// Reuses the first hidden volcano; if all three are active, none spawns, but volcanoCount
	/// still rises.
	/// </summary>
	public void SpawnVolcano() {
		foreach (GameObject go in volcanoPool) {
			if (!go.active) {
				go.transform.position = new Vector3(-10, 4, 1);
				go.SetActiveRecursively(true);
				
				go.GetComponent<VolcanoHandler>().Init();
				break;
			}
		}
		volcanoCount++;
		if (volcanoCount == 3) {
			foreach (GameObject go in volcanoPool) {
				Destroy(go.GetComponent<VolcanoHandler>().arrowGO);
			}
		}
	}
	
	/// <summary>
	/// If all pooled fireballs are active, no fireball spawns, but the passing sound is still
	/// scheduled 0.5 seconds later.
	/// </summary>
	public void SpawnDoomBall() {
		foreach (GameObject go in doomBallPool) {
			if (!go.active) {
				go.transform.position = new Vector3(-10, Random.Range(minSpawnY, maxSpawnY), 0);
				go.active = true;
				go.GetComponent<FireBall>().Init();
				break;
			}
		}
		StartCoroutine(DoomBallAudioDelay());
	}
	
	IEnumerator DoomBallAudioDelay() {
		yield return new WaitForSeconds(0.5f);
		audioHandler.PassingFireBall();
	}
	
	public void SpawnWaterDrop() {
		foreach (GameObject go in waterDropPool) {
			if (!go.active) {
				go.transform.position = new Vector3(-10, Random.Range(minSpawnY, maxSpawnY), 0);
				go.active = true;
				go.GetComponent<WaterDrop>().Init();
				break;
			}
		}
	}
	
	public void SpawnTsunami() {
		tsunami.transform.position = new Vector3(-30, 10, 0);
		tsunami.active = true;
		// Started by name with a 5-second duration; ShakeStrength shapes the strength over the
		// same span.
		StartCoroutine("CameraShakeLoop", 5f);
		StartCoroutine(TsunamiAudioDelay());
	}
	
	IEnumerator TsunamiAudioDelay() {
		yield return new WaitForSeconds(1.0f);
		audioHandler.Tsunami();
	}
	
	/// <summary>
	/// Tries up to ten random slots and stops at the first hidden one, so some calls spawn nothing
	/// even when a slot is free.
	/// </summary>
	public void SpawnDecor() {
		bool decorSpawned = false;
		int spawnRoundsDone = 0;
		while (!decorSpawned && spawnRoundsDone < 10) {
			spawnRoundsDone++;
			int randomIndex = Random.Range(0, BGPool.Length);
			if (!BGPool[randomIndex].active) {
				BGPool[randomIndex].transform.position = new Vector3(-12, 10 + Random.Range(-2.0f, 0.0f), 0);
				BGPool[randomIndex].active = true;
				decorSpawned = true;
			}
		}
	}
	
	public void KillAvatar() {
		if (currentAvatar != null) {
			Transform trans = currentAvatar.transform.Find("Cork");
			deadAvatarDummy.transform.position = trans.position;
			deadAvatarDummy.transform.rotation = trans.rotation;
			deadAvatarDummy.active = true;
			Destroy(currentAvatar);
		}
	}
	
	/// <summary>
	/// Any running blink is stopped and cleared before the old avatar is destroyed. The new avatar
	/// then starts its own blink, which gives a short invulnerable window after spawning.
	/// </summary>
	public void NewAvatar() {
		if (currentAvatar != null) {
			if (invulnerable)
            {
                StopCoroutine("InvulnerableDueToDmg");
			    invulnerable = false;
            }
			Destroy(currentAvatar);
		}
		
        currentAvatar = (GameObject)Instantiate(avatarPrefab, avatarSpawnStart, transform.rotation);
		
		currentAvatarMoveScript = currentAvatar.GetComponent<AvatarMove>();
		currentCork = currentAvatarMoveScript.corkSprite;
		currentPropella = currentAvatarMoveScript.propellaSprite;
		
		StartCoroutine("InvulnerableDueToDmg");
	}
	
	private IEnumerator CreateLevel() {
		
		StartCoroutine(DecorSpawner());
		StartCoroutine(WaterDropSpawner());
		StartCoroutine(DoomBallSpawner());
		StartCoroutine(VolcanoSpawner());
				
		// The first tsunami comes only after 20 seconds; the other spawners start at once.
		yield return new WaitForSeconds(tsunamiSpawnRate);
		StartCoroutine(TsunamiSpawner());
	}
	
	IEnumerator DifficultyIncreaser() {
		while (!gamePaused) {
			yield return new WaitForSeconds(7f);
			if (doomBallCoeff > diffDoomBallMinCoeff) {
				doomBallCoeff -= diffDoomBallCoeffRate;
			}
			if (tsunamiCoeff > diffTsunamiMinCoeff) {
				tsunamiCoeff -= diffTsunamiCoeffRate;
			}
			if (defaultEvilVolcanoChance < diffVulcanoMaxEvilChance) {
				defaultEvilVolcanoChance += diffVulcanoCoeffRate;
			}
		}
	}
	
	private IEnumerator WaterDropSpawner() {
		while (true) {
			// At speed 1 the wait is 1.5 times a random 1 to 3, times the coefficient: 1.5 to 4.5
			// seconds.
			float delay = waterDropSpawnRate / overallSpeed;
			yield return new WaitForSeconds(delay * Random.Range(1f, 3f) * waterDropCoeff);
			if (!gamePaused) {
				SpawnWaterDrop();
			}
		}
	}
	
	private IEnumerator VolcanoSpawner() {
		while (true) {
			float delay = volcanoSpawnRate / overallSpeed;
			// At speed 1 the wait is 6 times 0.8 to 1.2: 4.8 to 7.2 seconds.
			yield return new WaitForSeconds(delay * Random.Range(0.8f, 1.2f));
			if (!gamePaused) {
				SpawnVolcano();
			}
		}
	}
	
	private IEnumerator DecorSpawner() {
		while (true) {
			float delay = decorSpawnRate / overallSpeed;
			// Unlike the other spawners, this one spawns before it waits, so decor appears right
			// at the start.
			if (!gamePaused) {
				SpawnDecor();
			}
			yield return new WaitForSeconds(delay * Random.Range(0.8f, 1.2f));
		}
	}
	
	private IEnumerator DoomBallSpawner() {
		while (true) {
			float delay = doomBallSpawnRate / overallSpeed;
			// The random factor's upper bound is waterDropSpawnRate, 1.5. On Hard at speed 1 the
			// wait is 3 times 0.8 to 1.5 times 0.65: 1.56 to 2.925 seconds.
			yield return new WaitForSeconds(delay * Random.Range(0.8f, waterDropSpawnRate) * doomBallCoeff);
			if (!gamePaused) {
				SpawnDoomBall();
			}
		}
	}
	
	private IEnumerator TsunamiSpawner() {
		while (true) {
			float delay = tsunamiSpawnRate / overallSpeed;
			// At speed 1 with coefficient 1, the wait between tsunamis is 20 times 0.8 to 1.5: 16
			// to 30 seconds.
			yield return new WaitForSeconds(delay * Random.Range(0.8f, waterDropSpawnRate) * tsunamiCoeff);
			if (!gamePaused) {
				SpawnTsunami();
			}
		}
	}
	
	private void GameOver() {
		isGameOver = true;
		
		// The last score is saved before the high-score check, so the game-over screen can compare
		// the two.
		SaveData.SetLastScore(score);
		
		KillAvatar();
		
		if (score > SaveData.GetHighScore()) {
			SaveData.SetHighScore(score);
			highScore = score;
		}
		gameOverTextGO.transform.position = new Vector3(22.5f, 18, 5);
		gameOverTextGO.active = true;
		gameOverTextGO.GetComponent<GameOverText>().Init();
		
		audioHandler.GameOver();
	}
	
	/* 
	 * Camera shake.
	 */
	 
	IEnumerator CameraShakeLoop(float duration) {
		Transform camTrans = Camera.main.transform;
		Vector3 camStartPos = camTrans.position;
		
		// start another method to do the shake-smoothing
		StartCoroutine(ShakeStrength(duration));
		
		// Every 0.05 seconds the camera is moved to a random offset from its starting position,
		// scaled by shakeStrength, and it is put back at the end.
		while (duration > 0) {
			camTrans.position = camStartPos + new Vector3(Random.Range(-0.5f, 0.5f) * shakeStrength,
															 Random.Range(-0.2f, 0.3f) * shakeStrength, 
															 0);
			yield return new WaitForSeconds(0.05f);
			// count down the duration by the time waited.
			duration -= 0.05f;
		}
		camTrans.position = camStartPos;
	}
	
	// This loop modifies the strengt of the camera shake to make its increase/decrease smooth.
	IEnumerator ShakeStrength(float duration) {
		shakeStrength = 0.1f;
		float growth = 1 / (duration * 0.33f);
		float t = 0;
		while (t < 1) {
			t += growth * Time.deltaTime;
			shakeStrength = Mathf.Lerp(0.1f, 1f, t);
			yield return null;
		}
		
		shakeStrength = 1;
		t = 0;
		yield return new WaitForSeconds(duration * 0.33f);
		
		while (t < 1) {
			t += growth * Time.deltaTime;
			shakeStrength = Mathf.Lerp(1f, 0.1f, t);
			yield return null;
		}
	}
}

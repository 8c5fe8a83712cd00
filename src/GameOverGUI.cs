/*
 * Shows the game-over screen: it draws the background, shows the last score and the high score
 * saved by the level, and on a click or a new touch loads the "Level" scene, showing a loading
 * label while it loads.
 */
using UnityEngine;

public class GameOverGUI : MonoBehaviour {
	
	public Texture2D startScreenBG;
	public Texture2D vignette;
	private Rect screenSize;
	
	private bool isLoadingLevel = false;
	
	public GUISkin guiSkin;

	private float worldUnitsInPixels;
	
	private int lastScore;
	private int highScore;
	
	void Start() {	
		screenSize = new Rect(0, 0, Screen.width, Screen.height);
		// Label positions use a 30-unit screen height; at 600 pixels one unit is 20 pixels, so row
		// 15 sits at 300 pixels.
		worldUnitsInPixels = (Screen.height / 30f);
		
		lastScore = SaveData.GetLastScore();
		highScore = SaveData.GetHighScore();
	}
	
	void Update() {
		// Fires from the first frame, but only for a touch that begins here, so a touch still held
		// from the previous scene does not restart the game.
		if (Input.GetMouseButtonDown(0) || Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) {
			isLoadingLevel = true;
			Application.LoadLevel("Level");			
		}
	}
	
	void OnGUI() {
		GUI.skin = guiSkin;
		
		GUI.DrawTexture(screenSize, startScreenBG, ScaleMode.ScaleToFit);
		GUI.DrawTexture(screenSize, vignette, ScaleMode.ScaleToFit);
		
		// The level saves the high score on or before the last score, so equality marks a new
		// best; a score that only ties the earlier best is also shown as a new highscore.
		if (lastScore == highScore) {
			GUI.Label(new Rect(0, 15 * worldUnitsInPixels, Screen.width, 4 * worldUnitsInPixels),
				"NEW HIGHSCORE : " + (lastScore));
		} else {
			GUI.Label(new Rect(0, 13 * worldUnitsInPixels, Screen.width, 4 * worldUnitsInPixels),
				"YOUR SCORE : " + (lastScore));
			GUI.Label(new Rect(0, 17 * worldUnitsInPixels, Screen.width, 4 * worldUnitsInPixels),
				"HIGHSCORE : " + (highScore));
		}
		
		if (isLoadingLevel) {
			GUI.Label(new Rect(10, Screen.height - 70, 300, 60), "LOADING...");
		}
	}
}

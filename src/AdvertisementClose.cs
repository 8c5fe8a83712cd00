/*
 * Closes the advertisement. A press on this GUI texture clears the controller's game-over flag,
 * shows loading and loads the start screen.
 */
using UnityEngine;

public class AdvertisementClose : MonoBehaviour {
	
	public GUITexture myGUItexture;
	GameControllerScript gcs;
	
	// Use this for initialization
	void Start () {
		if ( !myGUItexture ) {
			myGUItexture = gameObject.GetComponent<GUITexture>();
		}
		
		gcs = FindObjectOfType(typeof(GameControllerScript)) as GameControllerScript;
	}
	
	// Update is called once per frame
	void Update () {
		if ( Input.GetMouseButtonDown(0) ){
			// The && binds tighter than ||, so the touch test is grouped on its own and a
			// mouse-position hit alone also counts.
			if ( Input.touches.Length > 0 && myGUItexture.HitTest(Input.GetTouch(0).position)
				 || myGUItexture.HitTest(Input.mousePosition) ) {
				
				gcs.isGameOver = false;
				gcs.ShowLoading(true);
				Application.LoadLevel("StartScreen");
			}
		}
	}
}

/*
 * Pauses the game through GameControllerScript when a release lands on this object's GUITexture.
 */
using UnityEngine;

public class PauseButtonScript : MonoBehaviour {
	
	GUITexture myGuiTexture;
	GameControllerScript gcs;


	void Start () 
	{
		myGuiTexture = gameObject.GetComponent<GUITexture>();
		gcs = FindObjectOfType(typeof(GameControllerScript)) as GameControllerScript;
	}
	
	
	void Update () 
	{
		
		
		// The hit test uses the first touch or the mouse position; either one landing on the
		// texture is enough.
		if(Input.GetMouseButtonUp(0)){
			
			if((Input.touches.Length > 0 && myGuiTexture.HitTest(Input.GetTouch(0).position)) ||  myGuiTexture.HitTest(Input.mousePosition)){
				
				gcs.PauseGame(true);

			}

		}
	}
}

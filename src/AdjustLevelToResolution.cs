/*
 * At startup, moves the left and right boundary objects to match how wide the camera can see.
 */
using UnityEngine;

public class AdjustLevelToResolution : MonoBehaviour {
	
	private float xDistanceToChange;
	private Vector3 changeVector;

	// Use this for initialization
	void Awake () {
		// This is the world x of the screen's right edge. The left boundary is translated by its
		// negative and the right boundary by its positive.
		xDistanceToChange = camera.ScreenToWorldPoint( new Vector3(Screen.width, 0, 0) ).x;
		changeVector = new Vector3(-xDistanceToChange, 0, 0);
		
		GameObject.FindGameObjectWithTag("LeftBoundary").transform.Translate( changeVector );
		GameObject.FindGameObjectWithTag("RightBoundary").transform.Translate( -changeVector );
	}

}

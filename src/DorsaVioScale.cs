/*
 * Scales the logo texture to 70% of the screen height, keeping its 600 by 341 aspect, and centres
 * it.
 */
using UnityEngine;

public class DorsaVioScale : MonoBehaviour {

	public GUITexture logo;

	// Use this for initialization
	void Start () {
		logo = gameObject.GetComponent<GUITexture>();
	
		float scalingFactor = (Screen.height * 0.7f) / 341f;
		
		logo.pixelInset = new Rect( -scalingFactor*300f, -scalingFactor*170f, scalingFactor*600f, scalingFactor*341f );
	}
}

/*
 * Opens the configured URL when a mouse press lands on this GUI texture, either at the first touch
 * or at the mouse position.
 */
using UnityEngine;

public class AdvertisementScript : MonoBehaviour {
	
	public string urlToOpen;
	
	public GUITexture myGUItexture;

	// Use this for initialization
	void Start () {
		// Falls back to the texture on the same object when none is assigned.
		if ( !myGUItexture ) {
			myGUItexture = gameObject.GetComponent<GUITexture>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if ( Input.GetMouseButtonDown(0) ){
			if ( Input.touches.Length > 0 && myGUItexture.HitTest(Input.GetTouch(0).position)
				 || myGUItexture.HitTest(Input.mousePosition) ) {
				Application.OpenURL(urlToOpen);
			}
		}
	}
}

/*
 * Sizes and centres the background, ad image and close icon from one factor based on screen
 * height, so the layout keeps the same proportions at any resolution.
 */
using UnityEngine;

public class AddScaling : MonoBehaviour {

	public GUITexture backGround;
	public GUITexture addImg;
	public GUITexture closeIcon;
	
	private float scalingFactor;

	// Use this for initialization
	void Start () {
		// A 300-unit design height maps to 60% of the screen: at 1000 px the factor is 2, so the
		// ad image becomes 1200 by 600 px.
		scalingFactor = (Screen.height * 0.6f) / 300f;
		
		addImg.pixelInset = new Rect(
			-scalingFactor*600f*0.5f,
			-scalingFactor*175f,
			scalingFactor*600f,
			scalingFactor*300f
		);
		
		backGround.pixelInset = new Rect(
			-scalingFactor*960f*0.5f,
			-scalingFactor*400f*0.5f,
			scalingFactor*960f,
			scalingFactor*400f
		);
		
		closeIcon.pixelInset = new Rect(
			scalingFactor*190f,
			scalingFactor*148f,
			scalingFactor*45f,
			scalingFactor*45f
		);
	}
}

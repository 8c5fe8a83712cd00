/*
 * Lays out the HUD at startup. It uses a smaller score font on 480-pixel-wide screens, pins the
 * score 5 px from the top-left, and stretches the vignette over the whole screen.
 */
using UnityEngine;

public class GUIElements : MonoBehaviour {
	
	public Font as18;
	public Font as36;
	
	public GUIText scoreText;
	
	public GUITexture vignette;
	
	// Use this for initialization
	public void Start () {
		if ( Screen.width == 480 ) {
			scoreText.font = as18;
			scoreText.material = as18.material;
		}
		
		scoreText.pixelOffset = new Vector2(5, Screen.height-5);
		
		vignette.pixelInset = new Rect (0, 0, Screen.width, Screen.height);
	}
}

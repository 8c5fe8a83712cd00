/*
 * Draws a LOADING label near the bottom-left each GUI pass, using the small offsets and 480 style
 * only when the screen is exactly 480 wide.
 */
using UnityEngine;

public class LoadingGUI : MonoBehaviour {

	public GUISkin guiSkin;
	
	void OnGUI(){
		GUI.skin = guiSkin;
		if(Screen.width == 480){
			GUI.Label(new Rect(10, (Screen.height-20), 300, 60), "LOADING...", "WhiteText480");
		}else{
			GUI.Label(new Rect(20, (Screen.height-40), 300, 60), "LOADING...", "WhiteText960");
		}
	}
}

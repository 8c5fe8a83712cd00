using UnityEngine;

/// <summary>
/// Splash screen that switches to the start screen after 2 seconds.
/// </summary>
public class DorsaVioLogo : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if ( Time.timeSinceLevelLoad > 2 ) {
			Application.LoadLevel("StartScreen");
		}
	}
	
}

/*
 * Runs the game-over text. Awake hides it at zero scale. Init hides the pause button, destroys the
 * HeatMeter object and any TiltToSteer object, and records the start time. It then grows the text
 * over one second. Five seconds after Init, Update calls EndAndShowAdd on the GameControllerScript
 * on every frame.
 */
using UnityEngine;
using System.Collections;

public class GameOverText : MonoBehaviour
{
		Transform trans;
		float creationTime;
		bool isDone;
	// Use this for initialization
	
	void Awake() {
		trans = transform;
		// Stays invisible at zero scale until Init starts the scale-up.
		trans.localScale = Vector3.zero;	
	}
	
	public void Init() {
		((PauseButtonScript)FindObjectOfType(typeof(PauseButtonScript))).gameObject.active = false;
		Destroy(GameObject.Find("HeatMeter"));
		TiltToSteer tilt = (TiltToSteer)FindObjectOfType(typeof(TiltToSteer));
		if (tilt) {
			Destroy(tilt.gameObject);
		}
		creationTime = Time.time;
		StartCoroutine(ScaleAndFade(1.0f));
	}
	
	IEnumerator ScaleAndFade(float duration) {
		float rate = 1.0f/duration;
		float t = 0.0f;
		// The -1 x scale mirrors the text horizontally.
		Vector3 target = new Vector3(-1f, 1f, 0f);
		while (t < 1.0f) {
			trans.localScale =  Vector3.Slerp(Vector3.zero, target, t);	
			t += rate * Time.deltaTime;
			yield return null;
		}
		// The last loop pass used a t below 1, so the exact target is set here.
		trans.localScale = target;	
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Time.time - creationTime > 5.0f) {
			((GameControllerScript)FindObjectOfType(typeof(GameControllerScript))).EndAndShowAdd(); 
		}
	}
		
}

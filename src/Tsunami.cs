/*
 * A bobbing tsunami zone that slows the avatar to a tenth of its speed while inside, reports hits
 * to the controller, and restores normal speed on exit.
 */
using UnityEngine;

public class Tsunami : MonoBehaviour {
	
	private GameControllerScript controllerScript;
	
	private Transform trans;
	
	// Use this for initialization
	void Start () {
		controllerScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControllerScript>();
		trans = transform;
	}
	
	void OnTriggerEnter ( Collider col ) {
		if ( col.tag == "Avatar" ) {
			// The controller's current avatar is slowed, not the collider's own object.
			controllerScript.currentAvatar.GetComponent<AvatarMove>().SetMoveSpeedCoeff(0.1f);
			controllerScript.CorkHitTsunami();
		}
	}
	
	// if avatar escaped couroutine freeze
	void OnTriggerStay ( Collider col ) {
		if ( col.tag == "Avatar" && !controllerScript.AvatarIsInvulnerable ) {
			controllerScript.CorkHitTsunami();
		}
	}
	
	void OnTriggerExit ( Collider col ) {
		if ( col.tag == "Avatar" ) {
			controllerScript.currentAvatar.GetComponent<AvatarMove>().SetMoveSpeedCoeff(1);
		}
	}
	
	void Update () {
		// Moves y between 9 and 11 with a period of about 2.1 seconds.
		trans.position = new Vector3(trans.position.x, 10+Mathf.Sin(Time.time * 3), trans.position.z);
	}
}

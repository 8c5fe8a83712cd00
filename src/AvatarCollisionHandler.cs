using UnityEngine;

/// <summary>
/// Detects the cork being pinned between the left boundary and any other non-water collider, and
/// respawns it when that happens.
/// </summary>
public class AvatarCollisionHandler : MonoBehaviour {
	
	bool touchesLeftBoundary;
	bool touchesOtherStuff;
	
	GameControllerScript controllerScript;
	
	// Use this for initialization
	void Start () {
		controllerScript = GameObject.FindWithTag("GameController").GetComponent<GameControllerScript>();
	}
	
	/// <summary>
	/// Water contacts never count, so touching water beside the left edge does not trigger a
	/// respawn.
	/// </summary>
	void OnCollisionEnter( Collision collision ) {
		if ( collision.gameObject.tag == "LeftBoundary" ) {
			touchesLeftBoundary = true;
		}
		else if ( collision.gameObject.tag != "Water" ) {
			touchesOtherStuff = true;
		}
		
		checkForTrapping();
	}
	
	/// <summary>
	/// A single flag per side means exiting one of two overlapping non-boundary colliders clears
	/// the flag while the other still touches.
	/// </summary>
	void OnCollisionExit( Collision collision ) {
		if ( collision.gameObject.tag == "LeftBoundary" ) {
			touchesLeftBoundary = false;
		}
		else if ( collision.gameObject.tag != "Water" ) {
			touchesOtherStuff = false;
		}
	}
	
	void checkForTrapping() {
		if ( touchesLeftBoundary && touchesOtherStuff ) {
			controllerScript.NewAvatar();
		}
	}
}

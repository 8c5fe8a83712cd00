using UnityEngine;

/// <summary>
/// Detects the cork being pinned between the left boundary and any other non-water collider, and
/// respawns it when that happens.
/// </summary>
public class AvatarCollisionHandler : MonoBehaviour {
	
	bool touchesLeftBoundary;
	int touchesOtherStuff;
	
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
			touchesOtherStuff++;
		}
		
		checkForTrapping();
	}
	
	/// <summary>
	/// Other colliders are counted, so leaving one of two still leaves the cork touching the other.
	/// </summary>
	void OnCollisionExit( Collision collision ) {
		if ( collision.gameObject.tag == "LeftBoundary" ) {
			touchesLeftBoundary = false;
		}
		else if ( collision.gameObject.tag != "Water" ) {
			touchesOtherStuff--;
		}
	}
	
	void checkForTrapping() {
		if ( touchesLeftBoundary && touchesOtherStuff > 0 ) {
			controllerScript.NewAvatar();
		}
	}
}

/*
 * Reports lava-spew hits to the controller while the volcano is spewing and the avatar is not
 * invulnerable. It checks on entry and on every physics step the avatar stays inside.
 */
using UnityEngine;

public class SpewTrigger : MonoBehaviour {
	public VolcanoHandler volcanoHandler;
	public CustomSprite lavaSprite;
	
	void OnTriggerEnter ( Collider col ) {
		if ( col.tag == "Avatar" && volcanoHandler.spewing && !volcanoHandler.controllerScript.AvatarIsInvulnerable ) {
			volcanoHandler.controllerScript.CorkHitLavaSpew();
		}
	}
	
	void OnTriggerStay ( Collider col ) {
		if ( col.tag == "Avatar" && volcanoHandler.spewing && !volcanoHandler.controllerScript.AvatarIsInvulnerable ) {
			volcanoHandler.controllerScript.CorkHitLavaSpew();
		}
	}
}

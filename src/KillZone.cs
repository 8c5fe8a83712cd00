/*
 * Destroys the whole root object of anything that enters this trigger.
 */
using UnityEngine;

public class KillZone : MonoBehaviour {
	void OnTriggerEnter ( Collider other ) {
		Destroy(other.transform.root.gameObject);
	}
}

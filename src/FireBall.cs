/*
 * A fireball obstacle. On its first contact with the avatar it spawns a fire effect on the
 * avatar's parent, tells the controller about the hit, then parks itself off-screen and inactive.
 */
using UnityEngine;

public class FireBall : MonoBehaviour {

	private GameControllerScript controllerScript;
	/// <summary>
	/// Stops a second trigger before Deactivate runs. Init clears it when the ball is reused.
	/// </summary>
	private bool hasTriggered;
	
	public GameObject fireEffect;
	
	// Use this for initialization
	void Start () {
		controllerScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControllerScript>();
	}
	
	public void Init () {
		hasTriggered = false;
	}
	
	public void Deactivate () {
		transform.position = new Vector3(-20, 0, 0);
		gameObject.active = false;
	}
	
	void OnTriggerEnter ( Collider col ) {
		if ( col.tag == "Avatar" && !hasTriggered ) {
			GameObject obj = Instantiate(fireEffect, col.transform.position, Quaternion.identity) as GameObject;
			obj.GetComponent<Effect>().Setup(gameObject.GetComponent<ObjectMover>().speed);
			// The effect is placed at the origin of the avatar's parent and moves with it.
			obj.transform.parent = col.transform.parent;
			obj.transform.localPosition = Vector3.zero;
			
			hasTriggered = true;
			
			controllerScript.CorkHitFireBall();
			Deactivate();
		}
	}
}

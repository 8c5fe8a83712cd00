/*
 * A collectible drop. On its first avatar contact it adds 10 cyan points, notifies the controller,
 * spawns a splash effect moving at the drop's own speed, then parks itself off-screen and
 * inactive.
 */
using UnityEngine;

public class WaterDrop : MonoBehaviour {
	
	private GameControllerScript controllerScript;
	/// <summary>
	/// Blocks repeat scoring from the same drop. Init clears it for reuse.
	/// </summary>
	private bool hasTriggered;
	
	public GameObject waterDropEffectPrefab;
	
	// Use this for initialization
	void Start () {
		controllerScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControllerScript>();
	}
	
	public void Init () {
		hasTriggered = false;
	}
	
	public void Deactivate () {
		// Moved to x -20 and disabled. Init must run before the drop can score again.
		transform.position = new Vector3(-20, 0, 0);
		gameObject.active = false;
	}
	
	void OnTriggerEnter ( Collider other ) {
		if ( other.tag == "Avatar" && !hasTriggered ) {
			controllerScript.addScore(10, Color.cyan);
			hasTriggered = true;
			
			controllerScript.CorkHitWaterDrop();
			
			GameObject obj = Instantiate(waterDropEffectPrefab, transform.position, Quaternion.identity) as GameObject;
			obj.GetComponent<Effect>().Setup(gameObject.GetComponent<ObjectMover>().speed);
			
			Deactivate();
		}
	}
}

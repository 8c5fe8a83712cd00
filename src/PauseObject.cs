/*
 * Unpauses the game on any mouse or tap release, wherever it lands.
 */
using UnityEngine;

public class PauseObject : MonoBehaviour {

	GameControllerScript gcs;


	void Start () 
	{
		gcs = FindObjectOfType(typeof(GameControllerScript)) as GameControllerScript;
	}
	
	void Update () 
	{	
		if(Input.GetMouseButtonUp(0)){
			gcs.PauseGame(false);
		}
	}
}

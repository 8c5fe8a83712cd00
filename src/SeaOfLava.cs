/*
 * Burns the avatar on contact: each hit by a collider tagged Avatar plays the lava sound and adds
 * one heat through GameControllerScript, then both collision handlers stay silent for 0.5 s.
 * OnCollisionStay also requires the game to be unpaused.
 */
using UnityEngine;
using System.Collections;

public class SeaOfLava : MonoBehaviour {
	
	GameControllerScript controllerScript;

	
	bool onCooldown;

	
	
	// Use this for initialization
	void Start () 
	{

		controllerScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControllerScript>();

	}
	
	void OnCollisionEnter(Collision collision){
		if(onCooldown) return;


		Collider other = collision.collider;

		if(other.tag == "Avatar"){
			
			controllerScript.audioHandler.LavaDip();

            controllerScript.AddHeat(1, true);
			
			//"Cool down" the sea for a time
			StartCoroutine(Cooldown(0.5f));
		}


	}

	void OnCollisionStay(Collision collision){


		if(onCooldown) return;


		Collider other = collision.collider;



		if(other.tag == "Avatar" && controllerScript.gamePaused == false){


			controllerScript.audioHandler.LavaDip();
			
			controllerScript.AddHeat(1, true);
			
			//"Cool down" the sea for a time
		
			
			StartCoroutine(Cooldown(0.5f));
		}


	}

	
	/// <summary>
	/// The flag clears after the wait, so contacts during it are dropped rather than queued.
	/// </summary>
	IEnumerator Cooldown(float time){
		onCooldown = true;
		yield return new WaitForSeconds(time);
		onCooldown = false;
		
	} 
}

/*
 * Plays a short moving effect that destroys itself after its sprite animation has run once at its
 * framerate.
 */
using UnityEngine;
using System.Collections;

public class Effect : MonoBehaviour {
	public CustomSprite customSprite;

	// Use this for initialization
	public void Setup (float velocity) {
		StartCoroutine(LifeTime());
		gameObject.GetComponent<ObjectMover>().SetSpeed(velocity);
	}
	
	IEnumerator LifeTime () {
		// For example, 12 frames at 24 fps gives a lifetime of 0.5 s.
		yield return new WaitForSeconds((float)customSprite.numOfFrames / (float)customSprite.framerate);
		RemoveEffect();
	}
	
	public void RemoveEffect () {
		Destroy(gameObject);
	}
}

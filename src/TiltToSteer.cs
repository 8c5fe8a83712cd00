/*
 * Bobs the object up and down around its start position for 10 seconds, then shrinks it to nothing
 * in about a third of a second and destroys it.
 */
using UnityEngine;
using System.Collections;

public class TiltToSteer : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine("FloatAndDie");
	}
	

	IEnumerator FloatAndDie(){

		float lifeTime = 10;

		Vector3 startPos = transform.position;

		while(lifeTime > 0){
			lifeTime -= Time.deltaTime;

			// The offset follows Time.time rather than time since spawn, so it starts at whatever
			// point of the ±1 unit cosine swing the clock is on.
			transform.position = startPos + new Vector3(0, Mathf.Cos(Time.time*0.8f),0);

			yield return null;
		}


		float t = 0;
		Vector3 startScale = transform.localScale;
		while(t < 1){

			transform.localScale = Vector3.Lerp(startScale, Vector3.zero, t);

			t += 3 * Time.deltaTime;
			yield return null;
		}

		Destroy(gameObject);
	}
}

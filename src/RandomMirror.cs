/*
 * Flips the object horizontally with roughly even odds when it starts.
 */
using UnityEngine;

public class RandomMirror : MonoBehaviour {

	void Start () 
	{
		if(Random.value > 0.5f){
			transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
		}
	}
}

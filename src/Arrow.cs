/*
 * Bobs the object up and down around a fixed local height, leaving its local x and z unchanged.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {

    private Transform trans;

    private float baseHeight = 8f;

    private void Start() {
        trans = transform;
    }

    private void Update() {
        // Offset swings between -2 and 2, repeating about every 2.1 seconds, so the height ranges
        // from 6 to 10.
        float offset = 2 * Mathf.Sin(3 * Time.time);
        trans.localPosition = new Vector3(trans.localPosition.x, baseHeight + offset, trans.localPosition.z);
    }
}

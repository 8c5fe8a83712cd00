/*
 * Launches a text object with a random sideways and upward velocity, pulls it down like gravity,
 * fades it during its last second, and deactivates it after 1.5 seconds. Init relies on Awake
 * having already cached the transform.
 */
using UnityEngine;
using System.Collections;

public class FloatingText : MonoBehaviour {
    private float               randomX;
    private float               randomY;
    private Transform           trans;

    public Color                textColor;
    public float                bounceForce;

    void Awake() {
        trans = transform;
    }

    public void Init() {
        renderer.material.color = textColor;

        randomX = Random.Range(-1f, 1f);
        // Upward speed is at least 1, so the text always rises first.
        randomY = Random.Range(1f, 2f);

        StartCoroutine("SlowDeath");
    }

    void Deactivate() {
        gameObject.active = false;
    }

    IEnumerator SlowDeath() {
        float lifeTime = 1.5f;
        while (lifeTime > 0) {
            lifeTime -= Time.deltaTime;
            // Vertical speed drops by 3 units per second, so a starting speed of 1 to 2 turns
            // downward after about 0.33 to 0.67 seconds.
            randomY -= 3 * Time.deltaTime;
            trans.position += (new Vector3(randomX, randomY, 0f) * bounceForce * Time.deltaTime);
            if (lifeTime < 1f) {
                // Alpha equals the remaining lifetime, so it fades from 1 to 0 over the final
                // second.
                textColor.a = lifeTime;
                renderer.material.color = textColor;
            }
            yield return null;
        }
        Deactivate();
    }
}

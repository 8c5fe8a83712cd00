/*
 * Spins the object about its local z axis at a speed set through HeliRotSpeed, which then decays
 * smoothly toward zero over roughly timeToStop seconds.
 */
using UnityEngine;

public class DummyPropelaScript : MonoBehaviour {
    
    public float                timeToStop = 0.2f;

    private float               heliRotYVelocity;
    private float               heliRotSpeed;
    private PlayerInput         playerInput;
    private Transform           trans;

    public float HeliRotSpeed {
        set { heliRotSpeed = value; }
    }

    void Start() {
        trans = transform;
    }

    void Update() {
        heliRotSpeed = Mathf.SmoothDamp(heliRotSpeed, 0, ref heliRotYVelocity, timeToStop);
        // Speed is in turns per second: speed 2 at 0.02 seconds per frame rotates 360 × 2 × 0.02 =
        // 14.4 degrees.
        trans.Rotate(new Vector3(0, 0, 360 * heliRotSpeed * Time.deltaTime));
    }
}

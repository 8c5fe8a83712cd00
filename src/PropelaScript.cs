/*
 * Drives a rotor's spin speed and engine volume from player input. While verticalTilt is positive,
 * both ease toward their maximum values; otherwise they ease toward their base values. Each frame
 * the object turns about local z by the current speed in turns per second. An AudioSource is
 * needed on this object, along with a scene object tagged PlayerInput that carries a PlayerInput
 * component.
 */
using UnityEngine;

public class PropelaScript : MonoBehaviour {

    public float                heliBaseVol = 0.5f;
    public float                heliMaxVol = 0.8f;
    public float                propelaBaseRotationSpeed = 1f;
    public float                propelaMaxRotationSpeed = 3f;
    public float                heliSmoothTime = 0.2f;

    private AudioSource         heliSource;
    /// <summary>
    /// Volume and rotation speed each keep their own SmoothDamp velocity, because sharing one would
    /// mix the two easings.
    /// </summary>
    private float               heliVolYVelocity;
    private float               propelaRotationSpeed = 1f;
    private float               heliRotYVelocity;
    private PlayerInput         playerInput;
    private Transform           trans;

    public float PropelaRotationSpeed {
        get { return propelaRotationSpeed; }
    }

    void Awake() {
        heliSource = GetComponent<AudioSource>();
        // If no object carries the tag, the lookup returns null and this line throws.
        playerInput = GameObject.FindGameObjectWithTag("PlayerInput").GetComponent<PlayerInput>();
    }

    void Start() {
        trans = transform;
    }

    void Update() {
        // A tilt of exactly zero counts as not climbing, so the base values apply.
        if (playerInput.verticalTilt > 0) {
            heliSource.volume = Mathf.SmoothDamp(heliSource.volume, heliMaxVol, ref heliVolYVelocity, heliSmoothTime);
            propelaRotationSpeed = Mathf.SmoothDamp(propelaRotationSpeed, propelaMaxRotationSpeed, ref heliRotYVelocity, heliSmoothTime);
        }
        else {
            heliSource.volume = Mathf.SmoothDamp(heliSource.volume, heliBaseVol, ref heliVolYVelocity, heliSmoothTime);
            propelaRotationSpeed = Mathf.SmoothDamp(propelaRotationSpeed, propelaBaseRotationSpeed, ref heliRotYVelocity, heliSmoothTime);
        }
        trans.Rotate(new Vector3(0, 0, 360 * propelaRotationSpeed * Time.deltaTime));
    }
}

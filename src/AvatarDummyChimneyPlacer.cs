/*
 * While seekVolcano is set, eases the object each frame toward endTransform's position and its z
 * rotation toward zero; otherwise it leaves the object alone.
 */
using UnityEngine;

public class AvatarDummyChimneyPlacer : MonoBehaviour {

    public bool                 seekVolcano;
    public Transform            endTransform;
    public float                smoothTime;

    /// <summary>
    /// SmoothDamp keeps its velocity here between frames, so this field must persist for the easing
    /// to stay smooth.
    /// </summary>
    private Vector3             smoothYrefVec = Vector3.zero;
    private float               smoothYrefFlt;
    private Transform           trans;

    void Start() {
        trans = transform;
    }

    void Update() {
        if (seekVolcano) {
            Vector3 newPos = Vector3.SmoothDamp(trans.position, endTransform.position, ref smoothYrefVec, smoothTime);
            // SmoothDampAngle takes the short way around, so a z angle of 350 moves up through 360
            // instead of back down.
            float newAngle = Mathf.SmoothDampAngle(trans.eulerAngles.z, 0f, ref smoothYrefFlt, smoothTime);

            Vector3 newEuler = trans.eulerAngles;
            newEuler.z = newAngle;

            trans.position = newPos;
            trans.eulerAngles = newEuler;
        }
    }
}

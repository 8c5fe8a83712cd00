using UnityEngine;

public class PlayerInput : MonoBehaviour {

    public GameControllerScript gcs;

    public float iPhoneSensitivity = 1f;
    public float iPhoneAccTiltMax = 0.5f;

    // hold modified values used to return our device input values
    float iPhoneMapValue;

    //used for returning our accumulated input values
    public float horizontalTilt;
    public float verticalTilt;

    float verticalTiltOffset = 0.3f;

    void Start() {
        //used to normalize our input values
        iPhoneMapValue = ((1.0f / iPhoneAccTiltMax) * iPhoneSensitivity);
    }

    void Update() {

        // While paused nothing is read, and both tilts keep their last values.
        if(gcs.gamePaused == false){

            //iPhone, iPad or Android
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {

                // After game over a tap calls EndAndShowAdd, and tilt is no longer updated.
                if(gcs.isGameOver){
                    if(Input.GetMouseButtonDown(0)){
                        gcs.EndAndShowAdd();
                    }
                }else{
                
                    //hold our calculated device acceleration.
                    //we will normalize this for returning to our input

                    horizontalTilt = Mathf.Clamp( Input.acceleration.y, -iPhoneAccTiltMax, iPhoneAccTiltMax) * iPhoneMapValue;
                    // Offset by 0.3 and clamped to [-0.2, 0.8], so with a map of 2 the output runs
                    // from -0.4 to 1.6. x = -0.3 gives 0.
                    verticalTilt = Mathf.Clamp( Input.acceleration.x + verticalTiltOffset, -iPhoneAccTiltMax + verticalTiltOffset, iPhoneAccTiltMax + verticalTiltOffset ) * iPhoneMapValue;

                }
            }

            //Editor controls
            else if (Application.isEditor){

                if(gcs.isGameOver){
                    if(Input.GetMouseButtonDown(0)){
                        gcs.EndAndShowAdd();
                    }
                }else{
                    // Editor axes are used unscaled, unlike the web player branch.
                    horizontalTilt = -Input.GetAxis("Horizontal");
                    verticalTilt = Input.GetAxis("Vertical");
                }
            }
            else if (Application.isWebPlayer) { // Webplayer controls

                if(gcs.isGameOver){
                    if(Input.GetMouseButtonDown(0)){
                        gcs.EndAndShowAdd();
                    }
                }else{
                    horizontalTilt = -Input.GetAxis("Horizontal")* iPhoneMapValue;
                    verticalTilt = Input.GetAxis("Vertical") * iPhoneMapValue;
                }

            }

        }

    }
}

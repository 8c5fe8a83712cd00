/*
 * Shows the saved difficulty as a tappable label, advances it through DifficultyHandler on each
 * hit and recolors the label to match.
 */
using UnityEngine;

public class DifficultyGUI : MonoBehaviour {

    public GUIText difText;


    void Start() {
        DifficultyHandler.difficulty = PlayerPrefs.GetString("VkillerDifficulty", "Easy");
        difText.text = DifficultyHandler.difficulty;
        FixTextColor();
    }

    void Update() {


        if (Input.GetMouseButtonDown(0)) {

            // Either the first touch or the mouse position landing on the label counts as a hit.
            if ((Input.touches.Length > 0 && difText.HitTest(Input.GetTouch(0).position)) || difText.HitTest(Input.mousePosition)) {
                
                // Time.time counts from app start, so taps in the first 0.2 s are ignored.
                if(Time.time > 0.2f){
                    DifficultyHandler.RaiseDifficulty();
                    difText.text = DifficultyHandler.difficulty;
                    FixTextColor();
                }

            }
        }

    }

    /// <summary>
    /// Any text other than the three names leaves the color as it was.
    /// </summary>
    void FixTextColor() {
        switch(difText.text){
            case "Easy":
                difText.material.color = Color.green;
                break;
            case "Medium":
                difText.material.color = Color.yellow;
                break;
            case "Hard":
                difText.material.color = Color.black;
                break;
        }

    }
}

/*
 * Shows the last and best scores from SaveData once, when the scene starts; unsaved scores show as
 * 0.
 */
using UnityEngine;

public class Highscore : MonoBehaviour {

    public GUIText newScore;
    public GUIText highScore;

    void Start() {
        newScore.text = "New Score: " + SaveData.GetLastScore();
        highScore.text = "Highscore: " + SaveData.GetHighScore();
    }
}

/*
 * Ensures the level has an AudioHandler, hands it to GameControllerScript, and rewrites the score
 * label whenever UpdateScoreText is called.
 */
using UnityEngine;

public class LevelGUI : MonoBehaviour {

  public GameObject audioHandlerPrefab;
  public GUIText scoreText;
  GameControllerScript controllerScript;
  PlayerInput playerInput;
  float worldUnitsInPixels;
  public GUISkin ownSkin;


  void Start(){
    // Instantiated copies get a (Clone) suffix, so this finds one left from an earlier scene;
    // creating it first lets the Find below succeed.
    if(!GameObject.Find("AudioHandler(Clone)")){
      Instantiate(audioHandlerPrefab, Vector3.zero, Quaternion.identity);
    }

    controllerScript = GetComponent<GameControllerScript>();
    controllerScript.audioHandler = GameObject.Find("AudioHandler(Clone)").GetComponent<AudioHandler>();


    // One world unit is a thirtieth of the screen height: at 300 px high, RectInPixels turns
    // (2,1,5,3) into (20,10,50,30).
    worldUnitsInPixels = Screen.height / 30f;
  }


  public void UpdateScoreText(int score){
    scoreText.text = "SCORE : "+score.ToString();
  }

  Rect RectInPixels(Rect rectInUnits){
    return new Rect(
      rectInUnits.x * worldUnitsInPixels,
      rectInUnits.y * worldUnitsInPixels,
      rectInUnits.width * worldUnitsInPixels,
      rectInUnits.height * worldUnitsInPixels
      );
  }



}

/*
 * Plug trigger for a volcano. The first avatar entry stops any spew, marks the volcano plugged,
 * adds 45 points (225 for an evil volcano) and passes the dummy-cork end point to the controller.
 * Init undoes an earlier plug by detaching the dummy cork and parking it far above the scene.
 */
using UnityEngine;

public class VolcanoTriggerScript : MonoBehaviour {
	public VolcanoHandler volcanoHandler;
	public CustomSprite volcanoSprite;
	public SpewTrigger lavaSpew;
	
	public Color evilColor;
	public Color normalColor;
	
	private GameControllerScript controllerScript;
	
	public GameObject dummyCork;
	public Transform whereDummyShouldEnd;
	
	private int normalScoreValue = 45;
	private int evilScoreValue = 225;
	
	public bool hasBeenPlugged;
	
	// Use this for initialization
	void Start () {
		controllerScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControllerScript>();
		dummyCork = controllerScript.dummyCorkGO;
	}
	
	public void Init() {
		if ( hasBeenPlugged ) {
			hasBeenPlugged = false;
			
			// Fetched again from the controller when the stored reference is null.
			if ( dummyCork == null ) {
				dummyCork = controllerScript.dummyCorkGO;
			}
			dummyCork.GetComponent<AvatarDummyChimneyPlacer>().seekVolcano = false;
			dummyCork.transform.parent = null;
			dummyCork.transform.position = new Vector3(0, 500, 0);
		}
	}
	
	void OnTriggerEnter( Collider other ) {
		if ( other.tag == "Avatar" && !hasBeenPlugged ) {
			volcanoHandler.StopSpew();
			
			hasBeenPlugged = true;
			
		// add points
			if ( volcanoHandler.isEvil ) {
				controllerScript.addScore(evilScoreValue, evilColor);
			}
			else {
				controllerScript.addScore(normalScoreValue, normalColor);
			}
			
		// tell the controller to adjust the volcano
			controllerScript.VolcanoPlugged( whereDummyShouldEnd );
		}
	}
}

using UnityEngine;

public class ObjectMover : MonoBehaviour {

	public float speed; //speed that level moves in, in world units per second
	public float speedCap;
	public float unitsMoved; //how many world units the level moved in the last frame
	
	Transform trans;
	
	// Use this for initialization
	void Start () 
	{
		
		trans = transform;
		
		/*
		 * Tell the GameController that this needs to be moved in the Update()
		 * function.
		 */
		GameControllerScript gcs = GameObject.Find("GameController").GetComponent<GameControllerScript>();
		gcs.AddObjectToMove(this);
	}
	
	
	void OnDestroy(){
		/* If this in instance of ObjectMover is being destroyed,
		 * we need to let the GameController know, so that the
		 * call to Move() in the Update() is still valid.
		 */
		if(GameObject.Find("GameController")){
			GameControllerScript gcs = GameObject.Find("GameController").GetComponent<GameControllerScript>();
			gcs.RemoveObjectToMove(this);
		}
	}
	
	
	public void Move(float gameSpeed){
		//If the object is deactivated, don't bother trying to move it.
		if(!this.gameObject.active) return;
		
		// Past x = 60 the object is deactivated, not destroyed. It stays registered, and Move
		// returns early from then on.
		if(trans.position.x > 60){
			this.gameObject.active = false;
			return;
		}
		
		// The clamp keeps a long frame from moving the object more than speedCap and never moves
		// it left. For example, speed 10, gameSpeed 2 and deltaTime 0.02 give 0.4.
		unitsMoved = Mathf.Clamp(speed * gameSpeed *  Time.deltaTime,0,speedCap);
		trans.position += (Vector3.right * unitsMoved );
		
		
	}
	
	
	public void SetSpeed(float s){
		speed = s;
	}
}

/*
 * Drives the player's cork. It first flies in kinematically from the controller's spawn start to
 * spawn end, then physics takes over. FixedUpdate turns tilt input into forces, caps velocity per
 * axis and clamps position to the play area. Force triples when tilt opposes the current motion,
 * so direction changes are quicker. SetMoveSpeedCoeff scales both the forces and the velocity
 * caps, and FlyCorkInAgain clears motion and repeats the fly-in.
 */
using UnityEngine;
using System.Collections;

public class AvatarMove : MonoBehaviour {
	
	private float VerticalForceToAdd = 2000;
	private float HorizontalForceToAdd = 2000;
	private float maxVerticalVelocity = 20;
	private float maxHorizontalVelocity = 30;
	
	private float currentVertical;
	private float currentMaxVerticalVelocity;
	private float currentHorizontal;
	private float currentMaxHorizontalVelocity;
	
	private bool mayBeControlled;
	
	private Vector3 startSpawnPos;
	private Vector3 endSpawnPos;
	
	private PlayerInput playerInput;
	private GameControllerScript controller;
	
	public CustomSprite corkSprite;
	public CustomSprite propellaSprite;
	
	private Rigidbody rb;
	private Transform trans;
	
	public float secondsFromSpawnToControl = 1;
	public float timeToFlyIn = 2;
	
	private float flyCorkInTimer;
	private float flyCorkInTimeSpent;
	
	private float horizontalBoost = 1;
	private float verticalBoost = 1;

	void Awake () {
		rb = rigidbody;
		trans = transform;
		
		currentHorizontal = HorizontalForceToAdd;
		currentMaxHorizontalVelocity = maxHorizontalVelocity;
		currentVertical = VerticalForceToAdd;
		currentMaxVerticalVelocity = maxVerticalVelocity;
		
		playerInput = GameObject.FindGameObjectWithTag("PlayerInput").GetComponent<PlayerInput>();
		controller = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControllerScript>();
		
		StartCoroutine(flyCorkIn());
	}
	
	void FixedUpdate () {
		// No input is applied until the fly-in coroutine finishes and sets mayBeControlled.
		if ( !mayBeControlled ) {
			return;
		}
		
		Vector3 rbVel = rb.velocity;
		
		// accel boost at direction change
		if (
			 rbVel.x > 0 && playerInput.horizontalTilt < 0
			||
			 rbVel.x < 0 && playerInput.horizontalTilt > 0
		) {
			// Example: moving right with x velocity 5 while tilting left applies three times the
			// horizontal force.
			horizontalBoost = 3;
		}
		else {
			horizontalBoost = 1;
		}
		
		if (
			 rbVel.y > 0 && playerInput.verticalTilt < 0
			||
			 rbVel.y < 0 && playerInput.verticalTilt > 0
		) {
			verticalBoost = 3;
		}
		else {
			verticalBoost = 1;
		}
		
		rb.AddForce(new Vector3(
			currentHorizontal * playerInput.horizontalTilt * horizontalBoost,
			currentVertical * playerInput.verticalTilt * verticalBoost,
			0
		));
		// Caps each axis using the velocity read at the start of this step, and zeroes z motion.
		rb.velocity = new Vector3(
			Mathf.Clamp(rbVel.x, -currentMaxHorizontalVelocity, currentMaxHorizontalVelocity), 
			Mathf.Clamp(rbVel.y, -currentMaxVerticalVelocity, currentMaxVerticalVelocity), 0);
		
		// limit how far away from left/right edge the cork can go
		trans.position = new Vector3(
			Mathf.Clamp(trans.position.x, -0.08f, 45.26f),
			Mathf.Clamp(trans.position.y, 3, 28.75f),
			0
		);
	}
	
	public void FlyCorkInAgain() {
		mayBeControlled = false;
		// Clears leftover motion before the kinematic fly-in starts again.
		rb.velocity = Vector3.zero;
		rb.angularVelocity = Vector3.zero;
		StartCoroutine(flyCorkIn());
	}
	
	IEnumerator flyCorkIn() {
		// Kinematic, so physics does not fight the positions the fly-in sets directly.
		rb.isKinematic = true;
		
		flyCorkInTimer = Time.time;
		flyCorkInTimeSpent = 0;
		
		// This fly-in takes timeToFlyIn at the current speed; with overallSpeed 2, 2s becomes 1s.
		float flyInTime = timeToFlyIn / controller.overallSpeed;
		
		startSpawnPos = controller.AvatarSpawnStart;
		endSpawnPos = controller.AvatarSpawnEnd;
		// Both spawn points are pushed 20 units along z for the fly-in, and the cork is moved back
		// by 20 once it ends.
		startSpawnPos.z += 20;
		endSpawnPos.z += 20;
		
		while ( flyCorkInTimer + flyInTime > Time.time ) {
			trans.position = Vector3.Lerp(startSpawnPos, endSpawnPos, flyCorkInTimeSpent / flyInTime);
			flyCorkInTimeSpent += Time.deltaTime;
			
			yield return 0;
		}
		
		trans.Translate(new Vector3(0,0,-20));

		rb.isKinematic = false;
		
		mayBeControlled = true;
	}
	
	public void SetMoveSpeedCoeff ( float coeff ) {
		// A coefficient of 0.1 turns force 2000 into 200 and the horizontal cap 30 into 3. A
		// coefficient of 1 restores the defaults.
		currentHorizontal = HorizontalForceToAdd * coeff;
		currentVertical = VerticalForceToAdd * coeff;
		currentMaxVerticalVelocity = maxVerticalVelocity * coeff;
		currentMaxHorizontalVelocity = maxHorizontalVelocity * coeff;
	}
}

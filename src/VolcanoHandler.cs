using UnityEngine;
using System.Collections;

/// <summary>
/// Drives one volcano's normal/evil state, sprite, and timed lava spew.
/// </summary>
public class VolcanoHandler : MonoBehaviour {
	
	public GameObject arrowGO;
	public CustomSprite volcanoSprite;
	public GameControllerScript controllerScript;
	public VolcanoTriggerScript volcanoTrigger;
	public SpewTrigger spewTrigger;
	
	public GameObject spewSprite;
	
	public GameObject sizzle;
	public CustomSprite sizzleSprite;
	
	public Rect normalVolcanoRect;
	public Rect evilVolcanoRect;
	
	public bool isEvil;
	public bool spewing;
	
	// Use this for initialization
	void Start () {
		controllerScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControllerScript>();
		Init();
	}
	
	// called from the controller once before play has started and then one time per loop of the game after the volcano must have been plugged
	public void Init () {
		if ( !controllerScript ) {
			controllerScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControllerScript>();
		}
		
		// Any pending or active spew from the previous loop is cleared before the volcano is
		// re-rolled.
		if ( spewing ) {
			StopSpew();
		}
		
		// if evil chance ok set to evil and prohibit next vol to be evil
		if ( Random.value > 1-controllerScript.evilVolcanoChance && GameControllerScript.volcanoCount > 3 ) {
			SetEvil();
			controllerScript.SetEvilChanceToDefault();
		}
		else { // set to normal volcano
			SetNormal();
			controllerScript.IncreaseEvilVolcanoChance();
		}
		
		// init plug and play state
		volcanoTrigger.Init();
	}
	
	// set as evil volcano
	public void SetEvil () {
		isEvil = true;
		// adjust main sprite
		volcanoSprite.lowerLeftUVCoords = new Vector2 (evilVolcanoRect.x, evilVolcanoRect.y);
		volcanoSprite.uvDimensions = new Vector2 (evilVolcanoRect.width, evilVolcanoRect.height);
		volcanoSprite.UpdateUVs();
		
		spewSprite.transform.parent.gameObject.SetActiveRecursively(true);
		
		sizzle.transform.localScale = Vector3.one;
		
		// Started by string name so StopSpew can cancel it with StopCoroutine.
		StartCoroutine("SpewDelay");
	}
	
	// set as normal volcano
	public void SetNormal () {
		isEvil = false;
		// adjust main sprite
		volcanoSprite.lowerLeftUVCoords = new Vector2 (normalVolcanoRect.x, normalVolcanoRect.y);
		volcanoSprite.uvDimensions = new Vector2 (normalVolcanoRect.width, normalVolcanoRect.height);
		volcanoSprite.UpdateUVs();
		
		spewSprite.transform.parent.gameObject.SetActiveRecursively(false);
		
		sizzle.transform.localScale = Vector3.zero;
	}
	
	IEnumerator SpewDelay () {
		yield return new WaitForSeconds(Random.Range(1f,3f));
		// After the random delay, the spew is held until the volcano has moved to x ≥ 14.
		while ( transform.position.x < 14 ) {
			yield return null;
		}
		
		Spew();
	}
	
	void Spew () {
		controllerScript.audioHandler.LavaSpew();
		spewSprite.transform.localScale = Vector3.one;
		spewSprite.transform.parent.collider.enabled = true;
		spewing = true;
		
		// The spew lasts 1s, and it is named so it can be stopped early.
		StartCoroutine("TimedRemoveSpew", 1f);
	}
	
	IEnumerator TimedRemoveSpew ( float lifeTime ) {
		yield return new WaitForSeconds(lifeTime);
		spewSprite.transform.localScale = Vector3.zero;
		spewSprite.transform.parent.collider.enabled = false;
		spewing = false;
	}
	
	/// <summary>
	/// Cancels both a pending and an active spew, hides the lava, and disables its collider.
	/// </summary>
	public void StopSpew () {
		sizzle.transform.localScale = Vector3.zero;
		StopCoroutine("SpewDelay");
		StopCoroutine("TimedRemoveSpew");
		spewSprite.transform.localScale = Vector3.zero;
		spewSprite.transform.parent.collider.enabled = false;
		spewing = false;
	}
}

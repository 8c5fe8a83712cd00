/*
 * Registers a sprite for its GameObject with a LinkedSpriteManager found by tag in Awake, and can
 * attach a frame animation built from the same UV region. When usePixelCoordinates is set, the
 * inspector's UV values are converted through the manager first. Hiding sets the sprite's size to
 * zero and showing restores sizeInGameUnits, so visibility is a size change rather than a removal.
 * OneShotAnimation replays the animation and can schedule a hide by coroutine.
 */
using System.Collections;
using UnityEngine;

public class CustomSprite : MonoBehaviour
{
	public Sprite ownSprite
	{
		get
		{
			return this.sprite;
		}
	}

	private void Awake()
	{
		// A GameObject tagged with nameOfManager must exist by this Awake, since every later
		// method goes through the manager.
		this.manager = GameObject.FindGameObjectWithTag(this.nameOfManager).GetComponent<LinkedSpriteManager>();
		if (this.usePixelCoordinates)
		{
			this.sprite = this.manager.AddSprite(gameObject, this.sizeInGameUnits.x, this.sizeInGameUnits.y, this.manager.PixelCoordToUVCoord(this.lowerLeftUVCoords), this.manager.PixelSpaceToUVSpace(this.uvDimensions), false);
		}
		else
		{
			this.sprite = this.manager.AddSprite(gameObject, this.sizeInGameUnits.x, this.sizeInGameUnits.y, this.lowerLeftUVCoords, this.uvDimensions, false);
		}
		this.sprite.SetDrawLayer(this.layer);
		if (this.hasAnimation)
		{
			this.spriteAnimation = new UVAnimation();
			this.spriteAnimation.loopCycles = this.loopCycles;
			this.spriteAnimation.name = this.animationName;
			this.spriteAnimation.framerate = this.framerate;
			if (this.usePixelCoordinates)
			{
				// The animation grid starts at the sprite's own lower-left UV and cell size, laid
				// out as columns by rows with numOfFrames frames.
				this.spriteAnimation.BuildUVAnim(this.manager.PixelCoordToUVCoord(this.lowerLeftUVCoords), this.manager.PixelSpaceToUVSpace(this.uvDimensions), this.columns, this.rows, this.numOfFrames, this.framerate);
			}
			else
			{
				this.spriteAnimation.BuildUVAnim(this.lowerLeftUVCoords, this.uvDimensions, this.columns, this.rows, this.numOfFrames, this.framerate);
			}
			this.sprite.AddAnimation(this.spriteAnimation);
			if (this.animateSprite)
			{
				this.sprite.PlayAnim(this.animationName);
			}
		}
		if (this.hideFromStart)
		{
			this.HideSprite();
		}
	}

	public void OneShotAnimation(bool hideWhenDone)
	{
		// Cancels a hide left pending by an earlier call so it can't cut this replay short; the
		// string form only stops coroutines started by name, matching the call below.
		StopCoroutine("DelayedHideSprite");
		this.ShowSprite();
		this.spriteAnimation.loopCycles = 0;
		this.sprite.AddAnimation(this.spriteAnimation);
		this.sprite.PlayAnim(this.animationName);
		if (hideWhenDone)
		{
			// The hide waits for one pass of the animation; for example, 15 frames at 30 fps gives
			// 0.5 seconds.
			StartCoroutine("DelayedHideSprite", (float)this.numOfFrames / (float)this.framerate);
		}
	}

	private IEnumerator DelayedHideSprite(float lifeTime)
	{
		yield return new WaitForSeconds(lifeTime);
		this.HideSprite();
	}

	private void OnDrawGizmosSelected()
	{
		// Outlines the sprite centred on the transform; a size of (2, 1) at the origin puts
		// lowerLeft at (-1, -0.5, 0).
		Vector3 lowerLeft = new Vector3(transform.position.x - this.sizeInGameUnits.x / 2f, transform.position.y - this.sizeInGameUnits.y / 2f, transform.position.z);
		Vector3 lowerRight = new Vector3(this.sizeInGameUnits.x, 0f, 0f) + lowerLeft;
		Vector3 upperLeft = new Vector3(0f, this.sizeInGameUnits.y, 0f) + lowerLeft;
		Vector3 upperRight = new Vector3(0f, this.sizeInGameUnits.y, 0f) + lowerRight;
		Gizmos.color = Color.cyan;
		Gizmos.DrawLine(upperRight, upperLeft);
		Gizmos.DrawLine(upperLeft, lowerLeft);
		Gizmos.DrawLine(lowerLeft, lowerRight);
		Gizmos.DrawLine(lowerRight, upperRight);
	}

	/// <summary>
	/// Pushes sizeInGameUnits to the sprite only when usePixelCoordinates is set.
	/// </summary>
	public void UpdateSize()
	{
		if (this.usePixelCoordinates)
		{
			this.ownSprite.SetSizeXY(this.sizeInGameUnits.x, this.sizeInGameUnits.y);
		}
	}

	public void UpdateUVs()
	{
		if (this.usePixelCoordinates)
		{
			this.ownSprite.lowerLeftUV = this.manager.PixelCoordToUVCoord(this.lowerLeftUVCoords);
			this.ownSprite.uvDimensions = this.manager.PixelSpaceToUVSpace(this.uvDimensions);
		}
	}

	public void HideSprite()
	{
		this.ownSprite.SetSizeXY(0f, 0f);
	}

	public void ShowSprite()
	{
		this.ownSprite.SetSizeXY(this.sizeInGameUnits.x, this.sizeInGameUnits.y);
	}

	private void OnDestroy()
	{
		// Pairs with the AddSprite call in Awake.
		this.manager.RemoveSprite(this.sprite);
	}

	public Vector2 lowerLeftUVCoords;

	public Vector2 uvDimensions;

	public int layer;

	public Vector2 sizeInGameUnits = new Vector2(1f, 1f);

	public bool usePixelCoordinates = true;

	public bool hasAnimation;

	public bool animateSprite = true;

	public string animationName = string.Empty;

	public int columns;

	public int rows;

	public int numOfFrames;

	public int framerate = 30;

	public int loopCycles = -1;

	public bool hideFromStart;

	private string nameOfManager = "SpriteManager";

	private LinkedSpriteManager manager;

	private Sprite sprite;

	private UVAnimation spriteAnimation;
}

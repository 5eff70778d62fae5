/*
 * Moves one pooled piece through a random tumble after a hit: a sideways drift, hops under its own
 * gravity, and a spinning sprite child. It is returned to "GamePool" after a set number of
 * landings or after a fade. Update handles the vertical speed and ground contact, then calls
 * FallDead while fallDead is set. FallDead moves and spins the piece and raises the jump and
 * counting flags that Update reads in the next frame. Gravity01–03 choose the gravity and
 * Sprite01–08 choose the frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using SmoothMoves;

[Serializable]
public class Stage32_Piece : MonoBehaviour
{
	public float minX;
	
	public float maxX;
	
	public float jumpSpeed;
	
	public Transform pieceTrans;
	
	/// <summary>
	/// Awake assigns a fixed value here, so an inspector setting is replaced.
	/// </summary>
	public float groundHeight;
	
	private tk2dSprite pieceSprite;
	
	private Transform targetTrans;
	
	private Transform thisTrans;
	
	private GameObject playerObj;
	
	private float fallSpeedx;
	
	private float fallSpeedz;
	
	public float fallX;
	
	public float gravity;
	
	private bool isGround;
	
	public bool fallDead;
	
	/// <summary>
	/// Set while the piece is airborne during a tumble; cleared when a landing is counted.
	/// </summary>
	private bool jumped;
	
	/// <summary>
	/// Hops remaining: ApplyDamageFallDead starts it at 5, and Update takes one off for each
	/// counted landing.
	/// </summary>
	public int fallCount;
	
	/// <summary>
	/// Launch request that Update honours only on a frame where the piece is grounded.
	/// </summary>
	private bool jump;
	
	/// <summary>
	/// Launch request that Update honours on its next frame even in mid-air.
	/// </summary>
	private bool jumpAir;
	
	/// <summary>
	/// Armed by FallDead on the ground, so the next landing lowers fallCount once.
	/// </summary>
	private bool fallCounting;
	
	public float verticalSpeed;
	
	private Vector3 movement;
	
	private Transform shadowPrefab;
	
	private Transform shadowInstance;
	
	private GameLogic gameLogic;
	
	/// <summary>
	/// Until OnSpawned sets this, Update applies no gravity and no ground snap.
	/// </summary>
	private bool canFall;
	
	private bool fade;
	
	public virtual void Awake()
	{
		// A scene object tagged GameLogic must exist; otherwise FindWithTag returns null and the
		// GetComponent call throws.
		gameLogic = ((GameLogic)(GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic))));
		thisTrans = ((Transform)(GetComponent(typeof(Transform))));
		// pieceTrans must be set in the inspector and must carry a tk2dSprite; rotation and alpha
		// changes go to that child.
		pieceSprite = ((tk2dSprite) (pieceTrans.gameObject.GetComponent(typeof(tk2dSprite))));
		groundHeight = 0.1981766f;
	}


	public virtual void Start()
	{

	}


	public virtual void Update()
	{
		if (canFall)
		{
			// A 0.005 tolerance above groundHeight counts as contact, and the position is pinned
			// to groundHeight exactly.
			if (thisTrans.position.y <= (groundHeight + 0.005f))
			{
				isGround = true;
				verticalSpeed = 0;
				Vector3 groundedPosition = thisTrans.position;
				groundedPosition.y = groundHeight;
				thisTrans.position = groundedPosition;
			}
			// This runs after the pin, so a grounded frame leaves a small negative speed that the
			// isGround block below sets back to 0.
			verticalSpeed -= (gravity * Time.deltaTime);
		}
		// Only a height strictly above groundHeight clears the grounded flag.
		if (!(thisTrans.position.y <= groundHeight))
		{
			isGround = false;
		}
		if (fallDead && (!isGround))
		{
			jumped = true;
		}
		if (isGround)
		{
			verticalSpeed = 0;
			// A landing after an airborne hop, once FallDead has armed counting. The count drops
			// first, so SecondJumpSpeed reads the new value; for example, 4 becoming 3 gives a
			// speed between 1.3 and 1.4.
			if (jumped && fallCounting)
			{
				fallCount--;
				jumped = false;
				SecondJumpSpeed();
				fallCounting = false;
			}
			if (jump)
			{
				verticalSpeed = jumpSpeed;
				jump = false;
			}
		}
		// Launches even when not grounded, so a piece above the ground gets its upward speed at
		// once.
		if (jumpAir)
		{
			verticalSpeed = jumpSpeed;
			jumpAir = false;
		}
		if (fallDead)
		{
			FallDead();
		}
		// Alpha falls by Time.deltaTime each frame: from 1 to 0 takes about one second, and then
		// the piece despawns.
		if (fade)
		{
			Color fadedColor = pieceSprite.color;
			fadedColor.a = pieceSprite.color.a - Time.deltaTime;
			pieceSprite.color = fadedColor;
			if (pieceSprite.color.a <= 0)
			{
				var pools = PathologicalGames.PoolManager.Pools;
                var gamePool = pools["GamePool"];
                gamePool.Despawn(thisTrans);
				fade = false;
			}
		}
	}
	
	/// <summary>
	/// Begins a tumble with a sideways speed between minX and maxX, a small z drift, a count and a
	/// first speed. All six branches assign 5, so fallCount is 5 in every case.
	/// </summary>
	public virtual void ApplyDamageFallDead()
	{
		fallCount = 0;
		fallDead = true;
		fallSpeedx = UnityEngine.Random.Range(minX, maxX);
		fallSpeedz = UnityEngine.Random.Range(-0.1f, 0.1f);
		// The integer overload's upper bound is exclusive, so the result is 0, 1 or 2.
		int bounceChoice = UnityEngine.Random.Range(0, 3);
		if (isGround)
		{
			if (bounceChoice == 0)
			{
				fallCount = 5;
			}
			if (bounceChoice == 1)
			{
				fallCount = 5;
			}
			if (bounceChoice == 2)
			{
				fallCount = 5;
			}
		}
		if (!isGround)
		{
			if (bounceChoice == 0)
			{
				fallCount = 5;
			}
			if (bounceChoice == 1)
			{
				fallCount = 5;
			}
			if (bounceChoice == 2)
			{
				fallCount = 5;
			}
		}
		// With a count of 5, jumpSpeed comes out between 0.5 and 0.6.
		FirstJumpSpeed();
		if (!isGround)
		{
			jumpAir = true;
		}
		// Gives 1 or 2, so each sign of fallX is equally likely.
		int direction = UnityEngine.Random.Range(1, 3);
		if (direction == 1)
		{
			fallX = fallSpeedx;
		}
		else
		{
			fallX = -fallSpeedx;
		}
	}
	
	public virtual void FallDead()
	{
		// Turns the child 600 degrees per second; the direction follows the sign of fallX, and a
		// fallX of 0 gives no rotation.
		if (fallX > 0)
		{
			pieceTrans.Rotate(new Vector3(0, 0, (-600)) * Time.deltaTime);
		}
		if (fallX < 0)
		{
			pieceTrans.Rotate(new Vector3(0, 0, 600) * Time.deltaTime);
		}
		// Each grounded frame with hops left clears the z drift and arms a launch and its counting
		// for the next Update.
		if (isGround)
		{
			if (fallCount > 0)
			{
				fallSpeedz = 0;
				fallCounting = true;
				jump = true;
			}
		}
		// From a start of 5, this fires on the landing that brings the count to 3, despawning the
		// piece and clearing fallDead.
		if (isGround && fallCount == 3)
		{
			var pools = PathologicalGames.PoolManager.Pools;
			var gamePool = pools["GamePool"];
			gamePool.Despawn(thisTrans);
			fallDead = false;
		}
		// Also despawns a piece that is on the ground with a count of 0.
		if (isGround && fallCount == 0)
		{
			var pools = PathologicalGames.PoolManager.Pools;
			var gamePool = pools["GamePool"];			
			gamePool.Despawn(thisTrans);
			fallDead = false;
		}
		// The translation still runs on a despawn frame. Translate defaults to the transform's
		// local axes.
		thisTrans.Translate((new Vector3(fallX, verticalSpeed, fallSpeedz)) * Time.deltaTime);

	}
	
	public virtual IEnumerator Fade()
	{
		// Because the integer overload excludes 5, the delay is always 4 seconds before fading
		// begins.
		yield return new WaitForSeconds((float)UnityEngine.Random.Range(4, 5));
		fade = true;
	}
	
	/// <summary>
	/// Chooses the first hop speed for the current count; counts with no branch keep the earlier
	/// jumpSpeed.
	/// </summary>
	public virtual void FirstJumpSpeed()
	{
		if (fallCount == 5)
		{
			jumpSpeed = UnityEngine.Random.Range(0.5f, 0.6f);
		}
		if (fallCount == 4)
		{
			jumpSpeed = UnityEngine.Random.Range(1.2f, 1.3f);
		}
		if (fallCount == 3)
		{
			jumpSpeed = UnityEngine.Random.Range(1.5f, 1.6f);
		}
		if (fallCount == 2)
		{
			jumpSpeed = UnityEngine.Random.Range(1.5f, 1.6f);
		}
	}
	
	/// <summary>
	/// Called after the decrement in Update, so a tumble from 5 uses the 4 and 3 branches before it
	/// despawns.
	/// </summary>
	public virtual void SecondJumpSpeed()
	{
		if (fallCount == 5)
		{
			jumpSpeed = UnityEngine.Random.Range(0.5f, 0.6f);
		}
		if (fallCount == 4)
		{
			jumpSpeed = UnityEngine.Random.Range(0.7f, 0.9f);
		}
		if (fallCount == 3)
		{
			jumpSpeed = UnityEngine.Random.Range(1.3f, 1.4f);
		}
		if (fallCount == 2)
		{
			jumpSpeed = UnityEngine.Random.Range(1.1f, 1.2f);
		}
		if (fallCount == 1)
		{
			jumpSpeed = UnityEngine.Random.Range(1f, 1.1f);
		}
	}
	
	/// <summary>
	/// Clamps the child's z angle to rest angles that depend on localScale.x (exactly 1 or -1) and
	/// the sign of fallX. The checks apply in order to the updated angle: with scale -1 and fallX
	/// &lt; 0, 100 becomes 265 and then stays, while 300 becomes 0.
	/// </summary>
	public virtual void Rot()
	{
		if (thisTrans.localScale.x == 1)
		{
			if (fallX > 0)
			{
				if (pieceTrans.eulerAngles.z > 94.5f && pieceTrans.eulerAngles.z < 270)
				{
					Vector3 angles = pieceTrans.eulerAngles;
					angles.z = 94.5f;
					pieceTrans.eulerAngles = angles;
				}
				if (pieceTrans.eulerAngles.z > 0 && pieceTrans.eulerAngles.z < 94.5f)
				{
					Vector3 angles = pieceTrans.eulerAngles;
					angles.z = 0;
					pieceTrans.eulerAngles = angles;
				}
				if (pieceTrans.eulerAngles.z > 270 && pieceTrans.eulerAngles.z < 360)
				{
					Vector3 angles = pieceTrans.eulerAngles;
					angles.z = 270;
					pieceTrans.eulerAngles = angles;
				}
			}
			if (fallX < 0)
			{
				if (pieceTrans.eulerAngles.z > 94.5f && pieceTrans.eulerAngles.z < 267)
				{
					Vector3 angles = pieceTrans.eulerAngles;
					angles.z = 267;
					pieceTrans.eulerAngles = angles;
				}
				if (pieceTrans.eulerAngles.z > 0 && pieceTrans.eulerAngles.z < 94)
				{
					Vector3 angles = pieceTrans.eulerAngles;
					angles.z = 94;
					pieceTrans.eulerAngles = angles;
				}
				if (pieceTrans.eulerAngles.z > 270 && pieceTrans.eulerAngles.z < 360)
				{
					Vector3 angles = pieceTrans.eulerAngles;
					angles.z = 0;
					pieceTrans.eulerAngles = angles;
				}
			}
		}
		if (thisTrans.localScale.x == -1)
		{
			if (fallX > 0)
			{
				if (pieceTrans.eulerAngles.z > 91.5f && pieceTrans.eulerAngles.z < 270)
				{
					Vector3 angles = pieceTrans.eulerAngles;
					angles.z = 91.5f;
					pieceTrans.eulerAngles = angles;
				}
				if (pieceTrans.eulerAngles.z > 0 && pieceTrans.eulerAngles.z < 91.5f)
				{
					Vector3 angles = pieceTrans.eulerAngles;
					angles.z = 0;
					pieceTrans.eulerAngles = angles;
				}
				if (pieceTrans.eulerAngles.z > 270 && pieceTrans.eulerAngles.z < 360)
				{
					Vector3 angles = pieceTrans.eulerAngles;
					angles.z = 270;
					pieceTrans.eulerAngles = angles;
				}
			}
			if (fallX < 0)
			{
				if (pieceTrans.eulerAngles.z > 91.5f && pieceTrans.eulerAngles.z < 265)
				{
					Vector3 angles = pieceTrans.eulerAngles;
					angles.z = 265;
					pieceTrans.eulerAngles = angles;
				}
				if (pieceTrans.eulerAngles.z > 0 && pieceTrans.eulerAngles.z < 91.5f)
				{
					Vector3 angles = pieceTrans.eulerAngles;
					angles.z = 91.5f;
					pieceTrans.eulerAngles = angles;
				}
				if (pieceTrans.eulerAngles.z > 265 && pieceTrans.eulerAngles.z < 360)
				{
					Vector3 angles = pieceTrans.eulerAngles;
					angles.z = 0;
					pieceTrans.eulerAngles = angles;
				}
			}
		}
	}
	
	/// <summary>
	/// Prepares a reused instance: unflipped scale, opaque sprite, gravity enabled and rotation
	/// reset, then a new tumble.
	/// </summary>
	public virtual void OnSpawned()
	{
		if (gameLogic == null)
		{
			gameLogic = ((GameLogic)(GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic))));
		}
		Vector3 spawnScale = thisTrans.localScale;
		spawnScale.x = 1;
		thisTrans.localScale = spawnScale;
		spawnScale = thisTrans.localScale;
		spawnScale.y = 1;
		thisTrans.localScale = spawnScale;
		canFall = true;
		Color spawnColor = pieceSprite.color;
		spawnColor.a = 1;
		pieceSprite.color = spawnColor;

		Vector3 spawnAngles = pieceTrans.eulerAngles;
		spawnAngles.z = UnityEngine.Random.Range(0, 360);
		pieceTrans.eulerAngles = spawnAngles;
		verticalSpeed = 0;
		// isGround here is false on a first spawn, or else whatever the instance's previous use
		// left.
		ApplyDamageFallDead();
		spawnAngles = pieceTrans.eulerAngles;
		spawnAngles.z = 0;
		pieceTrans.eulerAngles = spawnAngles;
		// Raising both flags gives an upward launch at jumpSpeed on the next Update, grounded or
		// not.
		jump = true;
		jumpAir = true;
		
	}
	
	/// <summary>
	/// Each SpriteNN method sets the child sprite to the frame of that name in its collection,
	/// found by name on each call.
	/// </summary>
	public virtual void Sprite01()
	{
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("Piece01");
	}
	
	public virtual void Sprite02()
	{
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("Piece02");
	}
	
	public virtual void Sprite03()
	{
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("Piece03");
	}
	
	public virtual void Sprite04()
	{
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("Piece04");
	}
	
	public virtual void Sprite05()
	{
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("Piece05");
	}
	
	public virtual void Sprite06()
	{
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("Piece06");
	}
	
	public virtual void Sprite07()
	{
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("Piece07");
	}
	
	public virtual void Sprite08()
	{
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("Piece08");
	}
	
	/// <summary>
	/// Each GravityNN method sets the per-second speed loss used by Update: 4.6–4.7 here, 4.8–5 for
	/// Gravity02 and 4.4–4.5 for Gravity03.
	/// </summary>
	public virtual void Gravity01()
	{
		gravity = UnityEngine.Random.Range(4.6f, 4.7f);
	}
	
	public virtual void Gravity02()
	{
		gravity = UnityEngine.Random.Range(4.8f, 5f);
	}
	
	public virtual void Gravity03()
	{
		gravity = UnityEngine.Random.Range(4.4f, 4.5f);
	}
	
	public virtual void Main()
	{
	}
	
}

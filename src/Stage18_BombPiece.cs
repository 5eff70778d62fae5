/*
 * Animates one pooled piece that tumbles away after a hit. On spawn it picks a random sideways
 * speed and direction, then hops along the ground under its own gravity while its sprite child
 * spins. It goes back to the "GamePool" pool after a set number of landings, or once it has faded
 * out. Update owns the vertical speed and ground contact, and calls FallDead each frame while
 * fallDead is set. FallDead moves and spins the piece, and on grounded frames sets the jump and
 * fallCounting flags that Update acts on in the next frame. Gravity01–03 set the gravity and
 * Sprite01–08 set the sprite frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using SmoothMoves;

[Serializable]
public class Stage18_BombPiece : MonoBehaviour
{
	public float minX;
	
	public float maxX;
	
	public float jumpSpeed;
	
	public Transform pieceTrans;
	
	/// <summary>
	/// Awake overwrites this with a fixed height, so a value set in the inspector has no effect.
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
	/// Records that the piece has been airborne during the tumble since the last counted landing.
	/// </summary>
	private bool jumped;
	
	/// <summary>
	/// Landings left in the tumble: ApplyDamageFallDead sets it to 5, and Update lowers it by one
	/// per counted landing.
	/// </summary>
	public int fallCount;
	
	/// <summary>
	/// Asks Update to launch the piece at jumpSpeed on the next frame it finds the piece grounded.
	/// </summary>
	private bool jump;
	
	/// <summary>
	/// Asks Update to launch the piece at jumpSpeed on its next frame, whether the piece is
	/// grounded or not.
	/// </summary>
	private bool jumpAir;
	
	/// <summary>
	/// FallDead sets this on a grounded frame, so the landing that ends the following hop is
	/// counted once.
	/// </summary>
	private bool fallCounting;
	
	public float verticalSpeed;
	
	private Vector3 movement;
	
	private Transform shadowPrefab;
	
	private Transform shadowInstance;
	
	private GameLogic gameLogic;
	
	/// <summary>
	/// Gravity and ground snapping in Update run only after OnSpawned has set this.
	/// </summary>
	private bool canFall;
	
	/// <summary>
	/// While this is set, Update lowers the sprite's alpha each frame until it despawns the piece.
	/// </summary>
	private bool fade;
	
	public virtual void Awake()
	{
		// Needs an active object tagged GameLogic in the scene; without one FindWithTag returns
		// null and this line throws.
		gameLogic = ((GameLogic)(GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic))));
		thisTrans = ((Transform)(GetComponent(typeof(Transform))));
		// pieceTrans must be assigned in the inspector and must carry a tk2dSprite. Spinning and
		// fading act on that child, not on this transform.
		pieceSprite = ((tk2dSprite)(pieceTrans.gameObject.GetComponent(typeof(tk2dSprite))));
		groundHeight = 0.1981766f;
	}


	public virtual void Start()
	{

	}


	public virtual void Update()
	{
		if (canFall)
		{
			// Within 0.005 above groundHeight the piece counts as landed and is snapped to exactly
			// groundHeight, so a piece that lands between frames does not sink.
			if (thisTrans.position.y <= (groundHeight + 0.005f))
			{
				isGround = true;
				verticalSpeed = 0;
				Vector3 groundedPosition = thisTrans.position;
				groundedPosition.y = groundHeight;
				thisTrans.position = groundedPosition;
			}
			// Gravity is applied after the snap, so on a grounded frame verticalSpeed briefly goes
			// below zero until the isGround block below sets it back to 0.
			verticalSpeed -= (gravity * Time.deltaTime);
		}
		// The grounded flag clears only when the piece is strictly above groundHeight; the snap
		// above keeps a landed piece at exactly that height.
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
			// Counts a finished hop when the piece has been airborne and FallDead has armed
			// counting. SecondJumpSpeed then reads the lowered count; for example, going from 5 to
			// 4 gives a next speed between 0.7 and 0.9.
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
		// Unlike jump, this launches even in mid-air, so a piece hit or spawned above the ground
		// gets its upward speed at once.
		if (jumpAir)
		{
			verticalSpeed = jumpSpeed;
			jumpAir = false;
		}
		if (fallDead)
		{
			FallDead();
		}
		// Alpha drops by Time.deltaTime each frame, so a fully opaque sprite reaches 0 in about
		// one second and is then despawned.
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
	/// Starts a tumble: a sideways speed between minX and maxX, a small z drift, a hop count and a
	/// first hop speed. Every branch of both blocks below sets 5, so fallCount ends at 5 whatever
	/// isGround or bounceChoice is.
	/// </summary>
	public virtual void ApplyDamageFallDead()
	{
		fallCount = 0;
		fallDead = true;
		fallSpeedx = UnityEngine.Random.Range(minX, maxX);
		fallSpeedz = UnityEngine.Random.Range(-0.1f, 0.1f);
		// The integer overload excludes its upper bound, so this gives 0, 1 or 2.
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
		// With fallCount at 5, jumpSpeed is set between 0.5 and 1.9.
		FirstJumpSpeed();
		if (!isGround)
		{
			jumpAir = true;
		}
		// Gives 1 or 2, so fallX has an even chance of being positive or negative.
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
		// Spins the child at 600 degrees per second, one way for positive fallX and the other way
		// for negative. A fallX of exactly 0 gives no spin.
		if (fallX > 0)
		{
			pieceTrans.Rotate(new Vector3(0, 0, (-600)) * Time.deltaTime);
		}
		if (fallX < 0)
		{
			pieceTrans.Rotate(new Vector3(0, 0, 600) * Time.deltaTime);
		}
		// On each grounded frame with hops left, this stops the z drift and arms the next hop and
		// its counting. Update acts on these in the next frame.
		if (isGround)
		{
			if (fallCount > 0)
			{
				fallSpeedz = 0;
				fallCounting = true;
				jump = true;
			}
		}
		// Counting down from 5, this is reached on the landing that lowers the count to 3, which
		// returns the piece to the pool and ends the tumble.
		if (isGround && fallCount == 3)
		{
			var pools = PathologicalGames.PoolManager.Pools;
			var gamePool = pools["GamePool"];
			gamePool.Despawn(thisTrans);
			fallDead = false;
		}
		// Also ends the tumble if the piece is on the ground with no hops left.
		if (isGround && fallCount == 0)
		{
			var pools = PathologicalGames.PoolManager.Pools;
			var gamePool = pools["GamePool"];			
			gamePool.Despawn(thisTrans);
			fallDead = false;
		}
		// The move is applied after the checks above, even on the frame the piece is despawned.
		// Translate uses local axes by default.
		thisTrans.Translate((new Vector3(fallX, verticalSpeed, fallSpeedz)) * Time.deltaTime);

	}
	
	public virtual IEnumerator Fade()
	{
		// The integer overload excludes 5, so the wait is always 4 seconds before Update starts
		// fading.
		yield return new WaitForSeconds((float)UnityEngine.Random.Range(4, 5));
		fade = true;
	}
	
	/// <summary>
	/// Picks the first hop's speed from fallCount. A count with no branch leaves jumpSpeed as it
	/// was.
	/// </summary>
	public virtual void FirstJumpSpeed()
	{
		if (fallCount == 5)
		{
			jumpSpeed = UnityEngine.Random.Range(0.5f, 1.9f);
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
	/// Called after Update lowers fallCount. A tumble from 5 reaches this only with 4 and 3 before
	/// it despawns.
	/// </summary>
	public virtual void SecondJumpSpeed()
	{
		if (fallCount == 5)
		{
			jumpSpeed = UnityEngine.Random.Range(1.1f, 1.2f);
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
			jumpSpeed = UnityEngine.Random.Range(1, 1.1f);
		}
	}
	
	/// <summary>
	/// Snaps the child's z angle to rest angles chosen by mirror scale (localScale.x of exactly 1
	/// or -1) and travel direction. The checks run in order on the angle as updated: with scale 1
	/// and fallX &gt; 0, 120 becomes 94.5 and the later checks leave it, while 300 becomes 270. Any
	/// other scale, or fallX of 0, changes nothing.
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
	/// Resets a reused instance before a new tumble: unflipped scale, full alpha, gravity on and
	/// the spin back to 0.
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
		// Reads isGround, which is false on a first spawn and otherwise still holds its value from
		// the instance's previous use.
		ApplyDamageFallDead();
		spawnAngles = pieceTrans.eulerAngles;
		spawnAngles.z = 0;
		pieceTrans.eulerAngles = spawnAngles;
		// Setting both flags launches the piece at jumpSpeed on the next Update, whatever its
		// height.
		jump = true;
		jumpAir = true;
		
	}
	
	/// <summary>
	/// Each SpriteNN method switches the child sprite to the frame with that name, looking the name
	/// up on every call.
	/// </summary>
	public virtual void Sprite01()
	{
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("BombPiece01");
	}
	
	public virtual void Sprite02()
	{
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("BombPiece02");
	}
	
	public virtual void Sprite03()
	{
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("BombPiece03");
	}
	
	public virtual void Sprite04()
	{
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("BombPiece04");
	}
	
	public virtual void Sprite05()
	{
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("BombPiece05");
	}
	
	public virtual void Sprite06()
	{
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("BombPiece06");
	}
	
	public virtual void Sprite07()
	{
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("BombPiece07");
	}
	
	public virtual void Sprite08()
	{
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("BombPiece08");
	}
	
	/// <summary>
	/// Each GravityNN method sets the speed Update removes from verticalSpeed per second: 4.6–4.7
	/// here, 4.8–5 for Gravity02 and 5.4–5.5 for Gravity03.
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
		gravity = UnityEngine.Random.Range(5.4f, 5.5f);
	}
	
	public virtual void Main()
	{
	}
	
}

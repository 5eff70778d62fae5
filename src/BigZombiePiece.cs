/*
 * Simulates a chunk of a body that tumbles, bounces along the ground, then settles as a meat
 * sprite, fades out and returns to the object pool. OnSpawned resets scale, alpha and rotation,
 * then calls ApplyDamageFallDead to draw a bounce budget, a signed horizontal speed and a first
 * jump speed. Each frame Update adds gravity to verticalSpeed, snaps the piece to groundHeight on
 * landing, applies the pending jump flags and, while fallDead is set, starts FallDead, which spins
 * and moves the piece and handles each landing. Fade sets the fade flag after a delay, and Update
 * then drains alpha until the piece is despawned into "GamePool".
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BigZombiePiece : MonoBehaviour {

	/// <summary>
	/// Bounds for the horizontal tumble speed drawn in ApplyDamageFallDead; the sign is chosen
	/// separately.
	/// </summary>
	public float minX;
	public float maxX;
	/// <summary>
	/// Overwritten by FirstJumpSpeed and SecondJumpSpeed according to fallCount, then applied as
	/// verticalSpeed on the next jump.
	/// </summary>
	public float jumpSpeed;
	/// <summary>
	/// Child transform carrying the sprite; spin is applied here, while position and scale stay on
	/// this object's own transform.
	/// </summary>
	public Transform pieceTrans;
	/// <summary>
	/// Awake overwrites this, so an Inspector value has no effect.
	/// </summary>
	public float groundHeight;

	private tk2dSprite pieceSprite;
	private Transform targetTrans;
	private Transform thisTrans;
	private GameObject playerObj;
	private float fallSpeedx;
	private float fallSpeedz;
	/// <summary>
	/// Signed horizontal speed; its sign also picks the spin direction in FallDead and Rot.
	/// </summary>
	public float fallX;
	public float gravity;
	private bool isGround;
	public bool fallDead;
	private bool jumped;
	/// <summary>
	/// Bounce budget; Update lowers it by one per counted landing, and FallDead despawns the piece
	/// when it is 3 or 0 on the ground.
	/// </summary>
	public int fallCount;
	private bool jump;
	private bool jumpAir;
	private bool fallCounting;
	public float verticalSpeed;
	private Renderer headRender;
	private Vector3 movement;
	private Transform shadowPrefab;
	private Transform shadowInstance;
	private GameLogic gameLogic;
	/// <summary>
	/// Turns gravity on in Update; cleared when the piece settles as meat, so it stops moving
	/// vertically.
	/// </summary>
	private bool canFall;
	private bool fade;

	public virtual void Awake()
	{
		// Requires an object tagged GameLogic to exist and pieceTrans to be assigned with a
		// Renderer and tk2dSprite, or these lookups fail.
		gameLogic = (GameLogic)GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic));
		thisTrans = (Transform)GetComponent(typeof(Transform));
		headRender = (Renderer)pieceTrans.gameObject.GetComponent(typeof(Renderer));
		pieceSprite = (tk2dSprite)pieceTrans.gameObject.GetComponent(typeof(tk2dSprite));
		groundHeight = 0.1981766f;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if(canFall)
		{
			// Snaps only while falling or at rest, so a jump starting at ground level is not
			// pulled back down; the 0.005 tolerance catches overshoot within one frame.
			if(thisTrans.position.y <= groundHeight + 0.005f && verticalSpeed <= 0)
			{
				isGround = true;
				verticalSpeed = 0;
				
				Vector3 pos = thisTrans.position;
				pos.y = groundHeight;
				thisTrans.position = pos;
			}
			// Gravity still applies on the landing frame; the isGround block below zeroes
			// verticalSpeed again.
			verticalSpeed -= gravity * Time.deltaTime;
		}
		// A position exactly at groundHeight keeps isGround true.
		if(!(thisTrans.position.y <= groundHeight))
		{
			isGround = false;
		}
		// Marks that the piece was airborne during the tumble, so its next landing can count as a
		// bounce.
		if(fallDead && !isGround)
		{
			jumped = true;
			
		}
		if(isGround)
		{
			verticalSpeed = 0;
			// Counts a landing only once: FallDead sets fallCounting when it asks for another
			// jump. SecondJumpSpeed reads the decremented count, e.g. 5 becomes 4 and jumpSpeed is
			// drawn from 0.7–0.9.
			if(jumped  && fallCounting)
			{
				fallCount--;
				jumped = false;
				SecondJumpSpeed();
				fallCounting = false;
			}
			// jump waits until the piece is grounded, while jumpAir below applies at once wherever
			// the piece is.
			if(jump)
			{
				verticalSpeed = jumpSpeed;
				jump = false;
			}
		}
		if(jumpAir)
		{
			verticalSpeed = jumpSpeed;
			jumpAir = false;
		}
		// A new FallDead run starts each frame while fallDead holds, and each run applies one
		// frame of spin and movement.
		if(fallDead)
			StartCoroutine(FallDead());
		if(fade)
		{
			// Alpha falls by deltaTime, so a fully opaque sprite takes about one second to vanish;
			// clearing fade stops a second despawn.
			float alpha = pieceSprite.color.a - Time.deltaTime;
			Color color = pieceSprite.color;
			color.a = alpha;
			pieceSprite.color = color;
			if(!(pieceSprite.color.a > 0))
			{
				PathologicalGames.PoolManager.Pools["GamePool"].Despawn(thisTrans);
				fade = false;
			}
		}
	}

	/// <summary>
	/// Starts the tumble: every choice sets fallCount to 5, grounded or not, so FirstJumpSpeed
	/// draws jumpSpeed from 0.5–1.9.
	/// </summary>
	public virtual void ApplyDamageFallDead()
	{
		fallCount = 0;
		fallDead = true;
		fallSpeedx = UnityEngine.Random.Range(minX, maxX);
		fallSpeedz = UnityEngine.Random.Range(-0.1f, 0.1f);
		int choice = UnityEngine.Random.Range(0, 3);
		if(isGround)
		{
			if(choice == 0)
				fallCount = 5 ;
			if(choice == 1)
				fallCount = 5 ;
			if(choice == 2)
				fallCount = 5 ;
		}
		if(!isGround)
		{
			if(choice == 0)
				fallCount = 5 ;
			if(choice == 1)
				fallCount = 5 ;
			if(choice == 2)
				fallCount = 5 ;
		}
		FirstJumpSpeed();
		// While airborne the ground-only jump flag would wait for landing, so jumpAir forces the
		// launch now.
		if(!isGround)
		{
			jumpAir = true;
		}
		// The integer Range excludes 3, so direction is 1 or 2 with even odds; 1 keeps fallX
		// positive.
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

	public virtual IEnumerator FallDead()
	{
		// Positive fallX spins at -600 degrees per second, negative at +600, and zero gives no
		// spin.
		if(!(fallX <= 0))
		{
			pieceTrans.Rotate(new Vector3(0f, 0f, -600f) * Time.deltaTime);
		}
		if(!(fallX >= 0))
		{
			pieceTrans.Rotate(new Vector3(0f, 0f, 600f) * Time.deltaTime);
		}
		// On a landing with bounces left, only the listed sprites settle as meat; any other sprite
		// asks Update for another bounce.
		if(isGround && fallCount > 0)
		{
			fallSpeedz = 0;
			
			if(pieceSprite.spriteId == pieceSprite.GetSpriteIdByName("BigZombiePiece01") ||
				pieceSprite.spriteId == pieceSprite.GetSpriteIdByName("BigZombiePiece05") ||
					pieceSprite.spriteId == pieceSprite.GetSpriteIdByName("BigZombiePiece06") ||
					pieceSprite.spriteId == pieceSprite.GetSpriteIdByName("BigZombiePiece11") ||
					pieceSprite.spriteId == pieceSprite.GetSpriteIdByName("BigZombiePiece12") ||
					pieceSprite.spriteId == pieceSprite.GetSpriteIdByName("BigZombiePiece13") ||
					pieceSprite.spriteId == pieceSprite.GetSpriteIdByName("BigZombiePiece14"))
			{
				fallDead = false;
				canFall = false;
				float roll;
				// roll below 0.33 gives the first meat sprite, 0.33 up to 0.66 the second and
				// anything higher the third; Piece13 always becomes Meat04.
				if(pieceSprite.spriteId == pieceSprite.GetSpriteIdByName("BigZombiePiece01") ||
					pieceSprite.spriteId == pieceSprite.GetSpriteIdByName("BigZombiePiece05") ||
					pieceSprite.spriteId == pieceSprite.GetSpriteIdByName("BigZombiePiece06"))
				{
					roll = UnityEngine.Random.value;
					if(!(roll >= 0.33f))
					{
						pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("BigZombieMeat01");
					}
					else if(!(roll < 0.33f) && !(roll >= 0.66f))
					{
						pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("BigZombieMeat02");
					}
					else
					{
						pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("BigZombieMeat03");	
					}
				}
				else if(pieceSprite.spriteId == pieceSprite.GetSpriteIdByName("BigZombiePiece11") ||
					pieceSprite.spriteId == pieceSprite.GetSpriteIdByName("BigZombiePiece12") ||
						pieceSprite.spriteId == pieceSprite.GetSpriteIdByName("BigZombiePiece14"))
				{
					roll = UnityEngine.Random.value;
					if(!(roll >= 0.33f))
					{
						pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("BigZombieMeat04");
					}
					else if(!(roll < 0.33f) && !(roll >= 0.66f))
					{
						pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("BigZombieMeat05");
					}
					else
					{
						pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("BigZombieMeat06");	
					}
				}
				else if(pieceSprite.spriteId == pieceSprite.GetSpriteIdByName("BigZombiePiece13"))
				{
						pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("BigZombieMeat04");	
				}
				// Settled piece: upright, no horizontal motion, and randomly mirrored with a width
				// of 0.95–1.05.
				Vector3 angles = pieceTrans.eulerAngles;
				angles.z = 0;
				pieceTrans.eulerAngles = angles;
				fallX = 0;
				fallSpeedz = 0;
				int flip = UnityEngine.Random.Range(1, 3);
				if(flip == 1)
				{
					float scaleX = UnityEngine.Random.Range(0.95f, 1.05f);
					Vector3 scale = thisTrans.localScale;
					scale.x = scaleX;
					thisTrans.localScale = scale;
				}
				else
				{
					float scaleX = -UnityEngine.Random.Range(0.95f, 1.05f);
					Vector3 scale = thisTrans.localScale;
					scale.x = scaleX;
					thisTrans.localScale = scale;
				}

				StartCoroutine(Fade());
				// After one frame the piece is pinned to groundHeight, since gravity no longer
				// runs once canFall is false.
				yield return null;
				Vector3 groundPos = thisTrans.position;
				groundPos.y = groundHeight;
				thisTrans.position = groundPos;
			}
			else
			{
				fallCounting = true;
				jump = true;
			}
		}
		// Landing with either of these counts ends the tumble by returning the piece to the pool.
		if(isGround && fallCount == 3)
		{
			PathologicalGames.PoolManager.Pools["GamePool"].Despawn(thisTrans);
			fallDead = false;
		}
		if(isGround && fallCount == 0 )
		{
			PathologicalGames.PoolManager.Pools["GamePool"].Despawn(thisTrans);
			fallDead = false;
		}
		// Moves by this frame's velocity; it still runs on the frame the piece is despawned.
		thisTrans.Translate(new Vector3(fallX, verticalSpeed, fallSpeedz) * Time.deltaTime);
	}

	public virtual IEnumerator Fade()
	{
		// The integer Range excludes its maximum, so this delay is always 4 seconds.
		yield return new WaitForSeconds(UnityEngine.Random.Range(4, 5));
		fade = true;
	}

	/// <summary>
	/// Picks the launch speed for the tumble's first jump; a fallCount outside 2–5 leaves jumpSpeed
	/// unchanged.
	/// </summary>
	public virtual void FirstJumpSpeed()
	{
		if(fallCount == 5)
			jumpSpeed = UnityEngine.Random.Range(0.5f, 1.9f);
		if(fallCount == 4)
			jumpSpeed = UnityEngine.Random.Range(1.2f, 1.3f);
		if(fallCount == 3)
			jumpSpeed = UnityEngine.Random.Range(1.5f, 1.6f);
		if(fallCount == 2)
			jumpSpeed = UnityEngine.Random.Range(1.5f, 1.6f);
	}

	/// <summary>
	/// Picks the speed for each later bounce after fallCount has been decremented; at 0 jumpSpeed
	/// is left as it was.
	/// </summary>
	public virtual void SecondJumpSpeed()
	{
		if(fallCount == 5)
			jumpSpeed = UnityEngine.Random.Range(1.1f, 1.2f);
		if(fallCount == 4)
			jumpSpeed = UnityEngine.Random.Range(0.7f, 0.9f);
		if(fallCount == 3)
			jumpSpeed = UnityEngine.Random.Range(1.3f, 1.4f);
		if(fallCount == 2)
			jumpSpeed = UnityEngine.Random.Range(1.1f, 1.2f);
		if(fallCount == 1)
			jumpSpeed = UnityEngine.Random.Range(1.0f, 1.1f);
	}

	/// <summary>
	/// Snaps pieceTrans to fixed resting angles chosen by mirror sign and travel direction, acting
	/// only when scale.x is exactly 1 or -1. Example: scale 1, fallX positive, z of 120 sets z to
	/// 94.5, and the next test then skips because 94.5 is not below 94.5.
	/// </summary>
	public virtual void Rot()
	{
		if(((thisTrans.localScale.x) == 1))
		{
			if(!(fallX <= 0))
			{
				if(!((pieceTrans.eulerAngles.z <= 94.5f) || (pieceTrans.eulerAngles.z >= 270)))
				{
					Vector3 angles = pieceTrans.eulerAngles;
					angles.z = 94.5f;
					pieceTrans.eulerAngles = angles;
				}
				if(!((pieceTrans.eulerAngles.z <= 0) || (pieceTrans.eulerAngles.z >= 94.5f)))
				{
					Vector3 angles = pieceTrans.eulerAngles;
					angles.z = 0;
					pieceTrans.eulerAngles = angles;	
				}
				if(!((pieceTrans.eulerAngles.z <= 270) || (pieceTrans.eulerAngles.z >= 360)))
				{
					Vector3 angles = pieceTrans.eulerAngles;
					angles.z = 270;
					pieceTrans.eulerAngles = angles;
				}
			}
			if(!(fallX >= 0))
			{
				if(!((pieceTrans.eulerAngles.z <= 94.5f) || (pieceTrans.eulerAngles.z >= 267)))
				{
					Vector3 angles = pieceTrans.eulerAngles;
					angles.z = 267;
					pieceTrans.eulerAngles = angles;
				}
				if(!((pieceTrans.eulerAngles.z <= 0) || (pieceTrans.eulerAngles.z >= 94)))
				{
					Vector3 angles = pieceTrans.eulerAngles;
					angles.z = 94;
					pieceTrans.eulerAngles = angles;	
				}
				if(!((pieceTrans.eulerAngles.z <= 270) || (pieceTrans.eulerAngles.z >= 360)))
				{
					Vector3 angles = pieceTrans.eulerAngles;
					angles.z = 0;
					pieceTrans.eulerAngles = angles;
				}
			}
		}
		if(((thisTrans.localScale.x) == -1))
		{
			if(!(fallX <= 0))
			{
				if(!((pieceTrans.eulerAngles.z <= 91.5f) || (pieceTrans.eulerAngles.z >= 270)))
				{
					Vector3 angles = pieceTrans.eulerAngles;
					angles.z = 91.5f;
					pieceTrans.eulerAngles = angles;
				}
				if(!((pieceTrans.eulerAngles.z <= 0) || (pieceTrans.eulerAngles.z >= 91.5f)))
				{
					Vector3 angles = pieceTrans.eulerAngles;
					angles.z = 0;
					pieceTrans.eulerAngles = angles;	
				}
				if(!((pieceTrans.eulerAngles.z <= 270) || (pieceTrans.eulerAngles.z >= 360)))
				{
					Vector3 angles = pieceTrans.eulerAngles;
					angles.z = 270;
					pieceTrans.eulerAngles = angles;
				}
			}
			if(!(fallX >= 0))
			{
				if(!((pieceTrans.eulerAngles.z <= 91.5f) || (pieceTrans.eulerAngles.z >= 265)))
				{
					Vector3 angles = pieceTrans.eulerAngles;
					angles.z = 265;
					pieceTrans.eulerAngles = angles;
				}
				if(!((pieceTrans.eulerAngles.z <= 0) || (pieceTrans.eulerAngles.z >= 91.5f)))
				{
					Vector3 angles = pieceTrans.eulerAngles;
					angles.z = 91.5f;
					pieceTrans.eulerAngles = angles;	
				}
				if(!((pieceTrans.eulerAngles.z <= 265) || (pieceTrans.eulerAngles.z >= 360)))
				{
					Vector3 angles = pieceTrans.eulerAngles;
					angles.z = 0;
					pieceTrans.eulerAngles = angles;
				}
			}	
		}
	}

	/// <summary>
	/// PoolManager invokes this on each spawn, so it resets what a previous life changed: scale,
	/// alpha, gravity and vertical speed.
	/// </summary>
	public virtual void OnSpawned()
	{
		if(gameLogic == null)
			gameLogic = (GameLogic)GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic));
		Vector3 scale = thisTrans.localScale;
		scale.x = 1;
		thisTrans.localScale = scale;
		scale = thisTrans.localScale;
		scale.y = 1;
		thisTrans.localScale = scale;
		canFall = true;
		Color color = pieceSprite.color;
		color.a = 1;
		pieceSprite.color = color;
		int startAngle = UnityEngine.Random.Range(0, 360);
		Vector3 angles = pieceTrans.eulerAngles;
		angles.z = startAngle;
		pieceTrans.eulerAngles = angles;
		verticalSpeed = 0;
		ApplyDamageFallDead();
		// Rotation is zeroed after the tumble parameters are drawn, so the piece starts upright.
		angles = pieceTrans.eulerAngles;
		angles.z = 0;
		pieceTrans.eulerAngles = angles;
		// Setting both flags launches the piece on the next Update whether or not it is grounded.
		jump = true;
		jumpAir = true;
	}

	/// <summary>
	/// These setters choose the starting frame; in FallDead only Piece01, 05, 06 and 11–14 turn
	/// into meat on landing.
	/// </summary>
	public virtual void Sprite01()
	{
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("BigZombiePiece01");
	}

	public virtual void Sprite02()
	{
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("BigZombiePiece02");
	}

	public virtual void Sprite03()
	{
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("BigZombiePiece03");
	}

	public virtual void Sprite04()
	{
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("BigZombiePiece04");
	}

	public virtual void Sprite05()
	{
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("BigZombiePiece05");
	}

	public virtual void Sprite06()
	{
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("BigZombiePiece06");
	}

	public virtual void Sprite07()
	{
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("BigZombiePiece07");
	}

	public virtual void Sprite08()
	{
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("BigZombiePiece08");
	}

	public virtual void Sprite09()
	{
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("BigZombiePiece09");
	}

	public virtual void Sprite10()
	{
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("BigZombiePiece10");
	}

	public virtual void Sprite11()
	{
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("BigZombiePiece11");
	}

	public virtual void Sprite12()
	{
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("BigZombiePiece12");
	}

	public virtual void Sprite13()
	{
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("BigZombiePiece13");
	}

	public virtual void Sprite14()
	{
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("BigZombiePiece14");
	}

	/// <summary>
	/// These setters choose a gravity band, which sets how quickly each bounce peaks and comes
	/// down.
	/// </summary>
	public virtual void Gravity01()
	{
		gravity = UnityEngine.Random.Range(4.6f, 4.7f);
	}

	public virtual void Gravity02()
	{
		gravity = UnityEngine.Random.Range(4.8f, 5);
	}

	public virtual void Gravity03()
	{
		gravity = UnityEngine.Random.Range(5.4f, 5.5f);
	}
}

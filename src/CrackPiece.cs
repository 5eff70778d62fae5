/*
 * Animates a pooled debris sprite that is thrown out when spawned, spins while bouncing on a fixed
 * ground height, and then returns itself to the "GamePool" pool. OnSpawned resets scale, alpha and
 * rotation. ApplyDamageFallDead then picks a random horizontal speed, a direction and a first
 * launch speed, and sets fallDead. Each frame, Update applies gravity and ground snapping and
 * turns the jump flags into vertical speed. While fallDead is set it calls FallDead, which spins
 * the child pieceTrans, arms the next bounce and moves the root transform. A separate fade path
 * lowers the sprite alpha once Fade has raised its flag.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class CrackPiece : MonoBehaviour {
	
	public float minX;
	public float maxX;
	
	public float jumpSpeed;
	
	public Transform pieceTrans;
	/// <summary>
	/// Overwritten in Awake, so any value set in the inspector is replaced.
	/// </summary>
	public float groundHeight;
	
	tk2dSprite pieceSprite;

	private Transform targetTrans;
	private Transform thisTrans;
	private GameObject playerObj;

	private float fallSpeedx;
	private float fallSpeedz;
	
	public float fallX;
	public float gravity;
	
	bool isGround;
	public bool fallDead = false;
	
	/// <summary>
	/// Set while fallDead and airborne. Together with fallCounting it shows that a bounce really
	/// left the ground, so each landing is counted once.
	/// </summary>
	bool jumped;
	/// <summary>
	/// Bounces left before despawn. ApplyDamageFallDead sets it to 5, and each counted landing
	/// lowers it by one.
	/// </summary>
	public int fallCount;
	
	/// <summary>
	/// jump fires only on a grounded frame, while jumpAir fires on the next frame wherever the
	/// piece is. Both load jumpSpeed into verticalSpeed and then clear themselves.
	/// </summary>
	bool jump = false;
	bool jumpAir = false;
	/// <summary>
	/// Raised by FallDead when the piece is grounded with bounces left, and cleared when the next
	/// landing is counted.
	/// </summary>
	bool fallCounting = false;

	public float verticalSpeed;
	
	private Renderer headRender;
	private Vector3 movement;

	private Transform shadowPrefab;	
	private Transform shadowInstance;
	
	private GameLogic gameLogic;

	public void  Awake (){
		gameLogic = (GameLogic)GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic));
		thisTrans = (Transform)this.GetComponent(typeof(Transform));		
		headRender = (Renderer)pieceTrans.gameObject.GetComponent(typeof(Renderer));
		pieceSprite = (tk2dSprite)pieceTrans.gameObject.GetComponent(typeof(tk2dSprite));
		
		groundHeight = 0.1981766f;
	}
	
	// Use this for initialization
	public void Start (){
	}
	
	// Update is called once per frame
	public void Update (){
		if(canFall){
			// The 0.005 margin lets a piece at or just above the ground count as landed. It is
			// then snapped exactly to groundHeight.
			if(thisTrans.position.y <= groundHeight + 0.005f){
				isGround = true;
				verticalSpeed = 0;
				var pos = thisTrans.position;
				pos.y = groundHeight;
				thisTrans.position = pos;
			}
			// Gravity is subtracted even on a landing frame, but the grounded block below zeroes
			// verticalSpeed before any jump speed is applied.
			verticalSpeed -= gravity * Time.deltaTime;
		}
		if(thisTrans.position.y > groundHeight){
			isGround = false;
		}
		
		if(fallDead == true && isGround == false){
			jumped = true;
		}
		if(isGround == true){
			verticalSpeed = 0;
			// Landing after a bounce: count it once, then pick the speed of the next bounce for
			// the new count. Example: 5 becomes 4, and SecondJumpSpeed picks from 0.7 to 0.9.
			if(jumped == true && fallCounting == true){
				fallCount --;
				jumped = false;
				SecondJumpSpeed();
				fallCounting = false;
			}
			if(jump == true){
				verticalSpeed = jumpSpeed;
				jump = false;
			}
		}
		if(jumpAir == true){
			verticalSpeed = jumpSpeed;
			jumpAir = false;
		}
		if(fallDead == true){
			FallDead();
		}
		if(fade == true){
			// Alpha drops by one per second, so from the 1 set in OnSpawned the sprite is
			// invisible and despawned after about a second.
			var c = pieceSprite.color.a - Time.deltaTime;
			var co = pieceSprite.color;
			co.a = c;
			pieceSprite.color = co;
			if(pieceSprite.color.a <= 0){
				PoolManager.Pools["GamePool"].Despawn(thisTrans);
				fade = false;
			}
		}
	}
	
	/// <summary>
	/// Every branch below sets fallCount to 5, whatever fall rolls and whether or not the piece is
	/// grounded, so FirstJumpSpeed always picks from 0.5 to 1.9.
	/// </summary>
	public void ApplyDamageFallDead (){
		fallCount = 0;
		fallDead = true;
		fallSpeedx = Random.Range(minX, maxX);
		fallSpeedz = Random.Range(-0.1f, 0.1f);
		var fall = Random.Range(0,3);
		
		if(isGround){
			if(fall == 0){
				fallCount = 5;
			}
			if(fall == 1){
				fallCount = 5;
			}
			if(fall == 2){
				fallCount = 5;
			}
		}
		if(!isGround){
			if(fall == 0){
				fallCount = 5;
			}
			if(fall == 1){
				fallCount = 5;
			}
			if(fall == 2){
				fallCount = 5;
			}
		}
		
		
		FirstJumpSpeed();
			
		if(isGround == false){
			jumpAir = true;
		}
		
		// Integer Random.Range excludes its maximum, so a is 1 or 2, an even chance of moving
		// right or left.
		var a = Random.Range(1,3);
		if(a == 1){
			fallX = fallSpeedx;
		}
		else{
			fallX = -fallSpeedx;
		}
	}
	
	public void FallDead (){
		// The child spins at 600 degrees per second about z, opposite in sign to fallX. With fallX
		// exactly 0 it does not spin.
		if(fallX > 0){
			pieceTrans.Rotate(new Vector3(0,0,-600) * Time.deltaTime);
		}
		if(fallX < 0){
			pieceTrans.Rotate(new Vector3(0,0,600) * Time.deltaTime);
		}		
		// Grounded with bounces left: arm a jump for the next grounded frame and mark the coming
		// landing to be counted. Sideways z drift stops at the first touch.
		if(isGround && fallCount > 0){
			fallSpeedz = 0;
			fallCounting = true;
			jump = true;
		}
		// Trace from 5: the first landing after launch counts 5 to 4 and bounces. The next landing
		// counts 4 to 3, and this check despawns the piece on that same frame.
		if(isGround && fallCount == 3){
			PoolManager.Pools["GamePool"].Despawn(thisTrans);
			fallDead = false;
		}
		if(isGround && fallCount == 0){
			PoolManager.Pools["GamePool"].Despawn(thisTrans);
			fallDead = false;
		}
		// Translate works in the root's local space, so the root's rotation turns the movement
		// direction.
		thisTrans.Translate(new Vector3(fallX, verticalSpeed, fallSpeedz) *Time.deltaTime);
	}
	
	public IEnumerator Fade (){
		// Integer Random.Range(4,5) returns 4, so fading starts four seconds after the coroutine
		// begins.
		yield return new WaitForSeconds(Random.Range(4,5));
		fade = true;
	}
	
	
	/// <summary>
	/// Sets the launch speed for the current fallCount. Counts outside 2 to 5 keep the previous
	/// jumpSpeed.
	/// </summary>
	public void FirstJumpSpeed (){
		if(fallCount == 5){
			jumpSpeed = Random.Range(0.5f, 1.9f);
		}
		if(fallCount == 4){
			jumpSpeed = Random.Range(1.2f, 1.3f);
		}
		if(fallCount == 3){
			jumpSpeed = Random.Range(1.5f, 1.6f);
		}
		if(fallCount == 2){
			jumpSpeed = Random.Range(1.5f, 1.6f);
		}
	}
	/// <summary>
	/// Called right after a landing is counted, so it sets the speed of the bounce that follows.
	/// Counts outside 1 to 5 keep the old speed.
	/// </summary>
	public void SecondJumpSpeed (){
		if(fallCount == 5){
			jumpSpeed = Random.Range(1.1f, 1.2f);
		}
		if(fallCount == 4){
			jumpSpeed = Random.Range(0.7f, 0.9f);
		}
		if(fallCount == 3){
			jumpSpeed = Random.Range(1.3f, 1.4f);
		}
		if(fallCount == 2){
			jumpSpeed = Random.Range(1.1f, 1.2f);
		}
		if(fallCount == 1){
			jumpSpeed = Random.Range(1.0f, 1.1f);
		}
	}
		
	
	/// <summary>
	/// Turns on gravity and ground snapping. Set by OnSpawned.
	/// </summary>
	private bool canFall;
	private bool fade;
	
	/// <summary>
	/// Clamps the child's z angle into fixed bands, chosen by mirroring (localScale.x of exactly 1
	/// or -1) and by the sign of fallX. Example with scale 1 and fallX above 0: 120 becomes 94.5,
	/// 40 becomes 0 and 300 becomes 270. The checks run in order, but no value written by one lies
	/// inside a later open interval, and angles exactly on a bound stay as they are.
	/// </summary>
	public void Rot (){
		if(thisTrans.localScale.x == 1){
			if(fallX > 0){
				if(pieceTrans.eulerAngles.z > 94.5f && pieceTrans.eulerAngles.z < 270){
					var roz = 94.5f;
					var angles = pieceTrans.eulerAngles;
					angles.z = roz;
					pieceTrans.eulerAngles = angles;
				}
				if(pieceTrans.eulerAngles.z > 0 && pieceTrans.eulerAngles.z < 94.5f){
					var ro = 0;
					var angles = pieceTrans.eulerAngles;
					angles.z = ro;
					pieceTrans.eulerAngles = angles;
				}
				if(pieceTrans.eulerAngles.z > 270 && pieceTrans.eulerAngles.z < 360){
					var r = 270;
					var angles = pieceTrans.eulerAngles;
					angles.z = r;
					pieceTrans.eulerAngles = angles;
				}
			}
			if(fallX < 0){
				if(pieceTrans.eulerAngles.z > 94.5f && pieceTrans.eulerAngles.z < 267){
					var r = 267;
					var angles = pieceTrans.eulerAngles;
					angles.z = r;
					pieceTrans.eulerAngles = angles;
				}
				if(pieceTrans.eulerAngles.z > 0 && pieceTrans.eulerAngles.z < 94){
					var ro = 94;
					var angles = pieceTrans.eulerAngles;
					angles.z = ro;
					pieceTrans.eulerAngles = angles;
				}
				if(pieceTrans.eulerAngles.z > 270 && pieceTrans.eulerAngles.z < 360){
					var roz = 0;
					var angles = pieceTrans.eulerAngles;
					angles.z = roz;
					pieceTrans.eulerAngles = angles;
				}
			}
		}
		if(thisTrans.localScale.x == -1){
			if(fallX > 0){
				if(pieceTrans.eulerAngles.z > 91.5f && pieceTrans.eulerAngles.z < 270){
					var roz = 91.5f;
					var angles = pieceTrans.eulerAngles;
					angles.z = roz;
					pieceTrans.eulerAngles = angles;
				}
				if(pieceTrans.eulerAngles.z > 0 && pieceTrans.eulerAngles.z < 91.5f){
					var ro = 0;
					var angles = pieceTrans.eulerAngles;
					angles.z = ro;
					pieceTrans.eulerAngles = angles;
				}
				if(pieceTrans.eulerAngles.z > 270 && pieceTrans.eulerAngles.z < 360){
					var r = 270;
					var angles = pieceTrans.eulerAngles;
					angles.z = r;
					pieceTrans.eulerAngles = angles;
				}
			}
			if(fallX < 0){
				if(pieceTrans.eulerAngles.z > 91.5f && pieceTrans.eulerAngles.z < 265){
					var r = 265;
					var angles = pieceTrans.eulerAngles;
					angles.z = r;
					pieceTrans.eulerAngles = angles;
				}
				if(pieceTrans.eulerAngles.z > 0 && pieceTrans.eulerAngles.z < 91.5f){
					var ro = 91.5f;
					var angles = pieceTrans.eulerAngles;
					angles.z = ro;
					pieceTrans.eulerAngles = angles;
				}
				if(pieceTrans.eulerAngles.z > 265 && pieceTrans.eulerAngles.z < 360){
					var roz = 0;
					var angles = pieceTrans.eulerAngles;
					angles.z = roz;
					pieceTrans.eulerAngles = angles;
				}
			}
		}
		
		
	}
	
	/// <summary>
	/// Runs each time the pool hands out this instance. It restores the state a previous life
	/// changed: scale, ground handling and full alpha.
	/// </summary>
	public void OnSpawned (){
		if(gameLogic == null){
			gameLogic = (GameLogic)GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic));
		}
		
		var scale = thisTrans.localScale;
		scale.x = 1;
		thisTrans.localScale = scale;
		scale = thisTrans.localScale;
		scale.y = 1;
		thisTrans.localScale = scale;
		
		canFall = true;
		
		var co = pieceSprite.color;
		co.a = 1;
		pieceSprite.color = co;
		
		var r = Random.Range(0, 360);
		var angles = pieceTrans.eulerAngles;
		angles.z = r;
		pieceTrans.eulerAngles = angles;
		verticalSpeed = 0;
		ApplyDamageFallDead();
		
		// ApplyDamageFallDead does not read the angle, so the random angle set above is replaced
		// and each piece starts at z = 0.
		var rot = 0;
		angles = pieceTrans.eulerAngles;
		angles.z = rot;
		pieceTrans.eulerAngles = angles;
		
		// Setting both flags launches the piece on its first frame, whether or not it starts on
		// the ground.
		jump = true;
		jumpAir = true;
		
	}
	
	public void Sprite01 (){
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("CrackPiece01");
	}
	
	public void Sprite02 (){
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("CrackPiece02");
	}
	
	public void Sprite03 (){
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("CrackPiece03");
	}
	
	/// <summary>
	/// The three variants give slightly different fall rates. Until one is called, gravity keeps
	/// its inspector value, and at zero a launched piece never comes back down.
	/// </summary>
	public void Gravity01 (){
		gravity = Random.Range(5, 5.1f);
	}
	public void Gravity02 (){
		gravity = Random.Range( 5.1f, 5.2f);
	}
	public void Gravity03 (){
		gravity = Random.Range( 6, 6.2f);
	}
}

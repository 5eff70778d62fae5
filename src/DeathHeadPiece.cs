/*
 * Throws a pooled head-fragment sprite outward on spawn, bounces it a few times while it spins,
 * and despawns it back into "GamePool". OnSpawned resets scale, alpha and angle, and calls
 * ApplyDamageFallDead to roll the sideways speed, its sign and the first upward speed. Update runs
 * gravity, snaps the piece to groundHeight, converts the jump and jumpAir requests into
 * verticalSpeed and, while fallDead holds, hands over to FallDead. FallDead rotates pieceTrans,
 * arms the next bounce, despawns on the final landing and translates the root. An independent
 * alpha fade, triggered through Fade, can also despawn the piece.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class DeathHeadPiece : MonoBehaviour {
	
	public float minX;
	public float maxX;
	
	public float jumpSpeed;
	
	public Transform pieceTrans;
	/// <summary>
	/// Awake assigns a fixed value here, so an inspector setting does not survive.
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
	/// True once a dying piece is off the ground. A landing is only counted when this and
	/// fallCounting are both set.
	/// </summary>
	bool jumped;
	/// <summary>
	/// Remaining bounces. It starts at 5 after ApplyDamageFallDead and drops by one per counted
	/// landing.
	/// </summary>
	public int fallCount;
	
	/// <summary>
	/// jump is consumed only on a grounded frame, while jumpAir is consumed on the next frame
	/// regardless of height. Each copies jumpSpeed into verticalSpeed and resets itself.
	/// </summary>
	bool jump = false;
	bool jumpAir = false;
	/// <summary>
	/// Armed by FallDead while grounded with bounces left, and reset once the next landing has been
	/// counted.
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
	public void  Start (){
	}
	
	// Update is called once per frame
	public void Update (){
		if(canFall){
			// Anything within 0.005 above the ground, or below it, is treated as landed and placed
			// exactly on groundHeight.
			if(thisTrans.position.y <= groundHeight + 0.005f){
				isGround = true;
				verticalSpeed = 0;
				var pos = thisTrans.position;
				pos.y = groundHeight;
				thisTrans.position = pos;
			}
			// Gravity also applies on the landing frame, but the grounded branch resets
			// verticalSpeed to 0 before a jump can set it.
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
			// Counts this landing and rolls the speed for the next bounce. Example: the count goes
			// 4 to 3 and SecondJumpSpeed rolls 1.3 to 1.4.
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
			// Subtracting deltaTime removes one unit of alpha per second. Starting from 1 the
			// piece disappears in roughly a second and goes back to the pool.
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
	/// fallCount ends at 5 for any roll of fall and either ground state, so the first launch speed
	/// always comes from the 0.5 to 1.9 range.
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
		
		// The integer overload never returns its upper bound, so a is 1 or 2, which sends the
		// piece right or left with equal odds.
		var a = Random.Range(1,3);
		if(a == 1){
			fallX = fallSpeedx;
		}
		else{
			fallX = -fallSpeedx;
		}
	}
	
	public void FallDead (){
		// Spin rate is 600 degrees per second, its sign opposite to fallX. No spin is applied when
		// fallX is 0.
		if(fallX > 0){
			pieceTrans.Rotate(new Vector3(0,0,-600) * Time.deltaTime);
		}
		if(fallX < 0){
			pieceTrans.Rotate(new Vector3(0,0,600) * Time.deltaTime);
		}		
		// On the ground with bounces remaining: request a jump, flag the next landing for
		// counting, and stop the z drift.
		if(isGround && fallCount > 0){
			fallSpeedz = 0;
			fallCounting = true;
			jump = true;
		}
		// Starting at 5, one landing takes the count to 4 and the piece bounces. The following
		// landing takes it to 3, and the piece is despawned in that frame.
		if(isGround && fallCount == 3){
			PoolManager.Pools["GamePool"].Despawn(thisTrans);
			fallDead = false;
		}
		if(isGround && fallCount == 0){
			PoolManager.Pools["GamePool"].Despawn(thisTrans);
			fallDead = false;
		}
		// Movement is in the root's own space, so its rotation changes the world direction of
		// travel.
		thisTrans.Translate(new Vector3(fallX, verticalSpeed, fallSpeedz) *Time.deltaTime);
	}
	
	public IEnumerator Fade (){
		// With integer arguments Random.Range(4,5) yields 4, so the fade waits four seconds.
		yield return new WaitForSeconds(Random.Range(4,5));
		fade = true;
	}
	
	
	/// <summary>
	/// Launch speed by count. For any count other than 2 to 5 the prior jumpSpeed is kept.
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
	/// Runs just after fallCount is lowered, choosing the next bounce speed. Counts outside 1 to 5
	/// leave jumpSpeed unchanged.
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
	/// Gates gravity and ground snapping. Switched on in OnSpawned.
	/// </summary>
	private bool canFall;
	private bool fade;
	
	/// <summary>
	/// Snaps the child's z angle into bands that depend on localScale.x being exactly 1 or -1 and
	/// on the direction of fallX. Example with scale -1 and fallX below 0: 200 becomes 265, 50
	/// becomes 91.5 and 300 becomes 0. No written value falls inside a later open interval, so the
	/// checks never chain, and angles exactly on a bound are left alone.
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
	/// Called by the pool on every spawn. It undoes changes from the previous use: scale back to 1,
	/// ground handling on and alpha back to 1.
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
		
		// The angle chosen above is not read by ApplyDamageFallDead, so this reset means every
		// spawn starts at z = 0.
		var rot = 0;
		angles = pieceTrans.eulerAngles;
		angles.z = rot;
		pieceTrans.eulerAngles = angles;
		
		// With both flags set, the first frame launches the piece whether it spawns on the ground
		// or in the air.
		jump = true;
		jumpAir = true;
		
	}
	
	public void Sprite01 (){
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("DeathHeadPiece01");
	}
	
	public void Sprite02 (){
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("DeathHeadPiece02");
	}
	
	public void Sprite03 (){
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("DeathHeadPiece03");
	}
	
	public void Sprite04 (){
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("DeathHeadPiece04");
	}
	
	public void Sprite05 (){
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("DeathHeadPiece05");
	}
	
	/// <summary>
	/// Each variant sets a slightly different gravity. Without a call, the inspector value stays,
	/// and a zero gravity would leave a launched piece rising forever.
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

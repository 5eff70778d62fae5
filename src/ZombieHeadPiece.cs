/*
 * Animates a pooled head fragment: it launches on spawn, falls under its own gravity and bounces a
 * counted number of times. It then either returns to "GamePool" or lies on the ground as a meat
 * sprite that fades out. OnSpawned resets the piece and calls ApplyDamageFallDead to set the
 * bounce count, launch speed and drift. Update applies gravity, ground snapping and queued jumps,
 * and while fallDead is set it starts FallDead every frame to spin, move and end the piece. The
 * public sprite and gravity setters choose the look, the Meat04 variant and the fall rate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class ZombieHeadPiece : MonoBehaviour {

	public float minX;
	public float maxX;
	public float jumpSpeed;
	public Transform pieceTrans;
	
	private tk2dSprite pieceSprite;
	
	/// <summary>
	/// Ground level in world y; Awake overwrites any inspector value.
	/// </summary>
	public float groundHeight;
	
	private Transform targetTrans;
	private Transform thisTrans;
	private GameObject playerObj;
	
	private float fallSpeedx;
	private float fallSpeedz;
	
	/// <summary>
	/// Signed horizontal speed used by FallDead; its sign also sets the spin direction.
	/// </summary>
	public float fallX;
	
	public float gravity;
	
	private bool isGround;
	
	public bool fallDead;
	private bool jumped;
	
	/// <summary>
	/// Bounces left: set to 5 on damage and lowered on each counted landing. It also selects the
	/// next jumpSpeed.
	/// </summary>
	public int fallCount;
	
	/// <summary>
	/// jump is applied only on a grounded frame, jumpAir on any frame, and each is cleared once
	/// applied.
	/// </summary>
	private bool jump;
	private bool jumpAir;
	
	/// <summary>
	/// Set by FallDead on a grounded frame so that the next grounded Update counts a bounce.
	/// </summary>
	private bool fallCounting;
	
	public float verticalSpeed;
	
	private Renderer headRender;
	
	private Vector3 movement;
	
	private Transform shadowPrefab;
	private Transform shadowInstance;
	
	private bool canFall;
	private bool fade;
	/// <summary>
	/// 1, 2 or 3, set by the sprite setters; it picks the Meat04 variant.
	/// </summary>
	private int type;
	
	
	//=============================================================================== Awake
	public virtual void Awake () {
		thisTrans = (Transform)GetComponent(typeof(Transform));
		headRender=(Renderer)pieceTrans.gameObject.GetComponent(typeof(Renderer));
		pieceSprite = (tk2dSprite)pieceTrans.gameObject.GetComponent(typeof(tk2dSprite));
		
		groundHeight = 0.1981766f;
	}
	
	//=============================================================================== Start
	public virtual void Start () {
		
	}
	
	//=============================================================================== Update
	public virtual void Update () {
		if (canFall){
			// At or within 0.005 of the ground, the piece snaps to groundHeight and counts as
			// grounded. Sitting exactly at groundHeight then keeps isGround true on the next
			// frame.
			if(thisTrans.position.y > groundHeight+0.005f){}else{
				isGround = true;
				verticalSpeed = 0;
				Vector3 tempPosition = thisTrans.position;
				tempPosition.y = groundHeight;
				thisTrans.position = tempPosition;
			}
			
			verticalSpeed -= gravity * Time.deltaTime;	
		}
		
		if (thisTrans.position.y > groundHeight){
			isGround = false;
		}
		
		
		if(fallDead){
			// Any airborne frame after damage marks that a landing is still to be counted.
			if(!isGround) jumped = true;
		}
		
		if(isGround){
			verticalSpeed = 0;
			// A landing counts only when the piece was airborne and FallDead has set fallCounting,
			// so each bounce lowers fallCount once. SecondJumpSpeed then picks the speed for the
			// new count; for example, going from 5 to 4 gives 0.7 to 0.9.
			if(jumped&&fallCounting){
				fallCount--;
				
				jumped = false;
				SecondJumpSpeed();
				fallCounting = false;
			}
			
			if(jump){
				verticalSpeed = jumpSpeed;
				jump = false;
			}
		}
		
		if(jumpAir){
			verticalSpeed = jumpSpeed;
			jumpAir = false;
		}
		
		if (fallDead){		
			// Started every frame while fallDead holds. The work before the coroutine's first
			// yield runs immediately, so it acts as a per-frame step.
			StartCoroutine(FallDead());		
		}
			
		if(fade){
			Color tempColor44 = pieceSprite.color;
			// Alpha drops by one per second, so a fully opaque piece fades out in one second and
			// is then despawned.
			tempColor44.a = pieceSprite.color.a - Time.deltaTime;
			pieceSprite.color = tempColor44;
			
			if(pieceSprite.color.a <= 0){
				PathologicalGames.PoolManager.Pools["GamePool"].Despawn(thisTrans);
				fade = false;
			}
		}
	}
	
	//=============================================================================== ApplyDamage
	public virtual void ApplyDamageFallDead () {
		// Every branch below assigns 5, so fallCount is 5 on exit whatever isGround or the draw
		// is, and FirstJumpSpeed then picks a speed from 0.5 to 1.9.
		fallCount=0;
		
		int random = Random.Range(0,3);
		
		fallDead = true;
		fallSpeedx = Random.Range(minX,maxX);
		fallSpeedz = Random.Range(-0.1f,0.1f);
		
		
		if(isGround){
			if(random == 0){
				fallCount =5;
			}
			if(random == 1){
				fallCount =5;
			}
			if(random == 2){
				fallCount =5;
			}
		}
		if(!isGround){
			if(random == 0){
				fallCount =5;
			}
			if(random == 1){
				fallCount =5;
			}
			if(random == 2){
				fallCount =5;
			}
		}
		
		FirstJumpSpeed();
		
		// An airborne piece gets its launch through jumpAir, since jump only fires on the ground.
		if (!isGround) {
			jumpAir = true;
		}
			
		// Integer range 1..2 gives an even chance of flying right or left.
		int random1 = Random.Range(1,3);
		if(random1==1) fallX = fallSpeedx; else fallX = -fallSpeedx;
	}
	
	//=============================================================================== FallDead
	public virtual IEnumerator FallDead ()	{
		// Spins the sprite at 600 degrees per second, opposite in sign to fallX; at fallX zero it
		// does not spin.
		if(fallX > 0){
			pieceTrans.Rotate(new Vector3(0,0,-600)*Time.deltaTime);
		}
		
		if(fallX < 0){
			pieceTrans.Rotate(new Vector3(0,0,600)*Time.deltaTime);
		}
		
		if (isGround && fallCount>0){
			fallSpeedz = 0;
			// Only these three Zombie01 names, used by the 03 and 05 setters of every type and by
			// Zombie01Sprite01, turn into meat on landing. Any other sprite keeps bouncing.
			if(pieceSprite.spriteId==pieceSprite.GetSpriteIdByName("Zombie01HeadPiece01")||
				pieceSprite.spriteId==pieceSprite.GetSpriteIdByName("Zombie01HeadPiece03")||
				pieceSprite.spriteId==pieceSprite.GetSpriteIdByName("Zombie01HeadPiece05")){
				
				fallDead = false;
				canFall = false;
				
				float randomMeat = Random.value;
				
				// Random.value splits as 35% Meat01, 35% Meat02, 10% Meat03 and 20% the Meat04 for
				// the type. With any other type, the sprite stays a head piece.
				if(randomMeat>=0.0f&&randomMeat<0.35f){
					pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("ZombieMeat01");
				}
				if(randomMeat>=0.35f&&randomMeat<0.7f){
					pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("ZombieMeat02");
				}
				
				if(randomMeat>=0.7f&&randomMeat<0.8f){
					pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("ZombieMeat03");
				}
				
				if(randomMeat>=0.8f){
					if(type == 1){
						pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("ZombieMeat04");
					}else if(type == 2){
						pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("Zombie02Meat04");
					}else if(type == 3){
						pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("Zombie03Meat04");
					}
				}
				
				
				// The meat lies flat, stops moving and gets a random mirrored width of 0.95 to
				// 1.15.
				float eulerZero = 0;
				Vector3 tempVector3 = pieceTrans.eulerAngles;
				tempVector3.z = eulerZero;
				pieceTrans.eulerAngles = tempVector3;
				
				fallX = 0;
				fallSpeedz = 0;

				int random = Random.Range(1,3);
				
				if(random==1){
					Vector3 tempScale = thisTrans.localScale;
					tempScale.x = Random.Range(0.95f,1.15f);
					thisTrans.localScale = tempScale;
				}else{
					Vector3 tempScale2 = thisTrans.localScale;
					tempScale2.x = -Random.Range(0.95f,1.15f);
					thisTrans.localScale = tempScale2;
				}
				
				// Fade waits before the alpha fade begins; after one frame, the piece is snapped
				// back to the ground.
				StartCoroutine(Fade());
				yield return null;
			
				Vector3 tempPosition = thisTrans.position;
				tempPosition.y = groundHeight;
				thisTrans.position = tempPosition;
				
			}else{
				// Other sprites queue a bounce, so the next grounded Update lowers fallCount and
				// relaunches the piece.
				fallCounting = true;
				jump = true;
			}
			
		}
		
		// A piece grounded at count 3 or 0 is despawned. Starting from 5, the landing that lowers
		// the count to 3 already ends it.
		if(isGround&&fallCount == 3){
			PathologicalGames.PoolManager.Pools["GamePool"].Despawn(thisTrans);
			fallDead = false;
		}

		if(isGround&&fallCount == 0){
			PathologicalGames.PoolManager.Pools["GamePool"].Despawn(thisTrans);
			fallDead = false;
		}
		
		thisTrans.Translate(new Vector3(fallX, verticalSpeed, fallSpeedz)*Time.deltaTime);
	}
	//=============================================================================== Fade
	public virtual IEnumerator Fade(){
		// Integer Random.Range excludes its maximum, so this always waits 4 seconds.
		yield return new WaitForSeconds(Random.Range( 4,5));
		fade = true;
	}
	
	
	
	//=============================================================================== JumpSpeed
	public virtual void FirstJumpSpeed()	{
		// Launch speed for the current fallCount; counts outside 2 to 5 leave jumpSpeed unchanged.
		if(fallCount == 5){
			jumpSpeed = Random.Range(0.5f,1.9f);
		}
		if(fallCount == 4){
			jumpSpeed = Random.Range(1.2f,1.3f);
		}
		if(fallCount == 3){
			jumpSpeed = Random.Range(1.5f,1.6f);
		}
		if(fallCount == 2){
			jumpSpeed = Random.Range(1.5f,1.6f);
		}
	}
	
	/// <summary>
	/// Bounce speed for the fallCount just reached; counts outside 1 to 5 leave jumpSpeed
	/// unchanged.
	/// </summary>
	public virtual void SecondJumpSpeed()	{
		
		if(fallCount == 5){
			jumpSpeed = Random.Range(1.1f,1.2f);
		}
		if(fallCount == 4){
			jumpSpeed = Random.Range(0.7f,0.9f);
		}
		if(fallCount == 3){
			jumpSpeed = Random.Range(1.3f,1.4f);
		}
		if(fallCount == 2){
			jumpSpeed = Random.Range(1.1f,1.2f);
		}
		if(fallCount == 1){
			jumpSpeed = Random.Range(1f,1.1f);
		}
	}
	
	//=============================================================================== Rot
	public virtual void Rot(){
		// Snaps the sprite's z angle to fixed values chosen by the mirror sign and the direction
		// of fallX. It acts only when the x scale is exactly 1 or -1. For example, with scale 1
		// and positive fallX, an angle of 120 becomes 94.5.
		if (thisTrans.localScale.x == 1){
			if(fallX>0){
				if(pieceTrans.eulerAngles.z > 94.5f && pieceTrans.eulerAngles.z < 270){
					float eulerOne = 94.5f;
					Vector3 tempVector3 = pieceTrans.eulerAngles;
					tempVector3.z = eulerOne;
					pieceTrans.eulerAngles = tempVector3;
				}
				if(pieceTrans.eulerAngles.z > 0 && pieceTrans.eulerAngles.z < 94.5f){
					float eulerZero = 0;
					Vector3 tempVector33 = pieceTrans.eulerAngles;
					tempVector33.z = eulerZero;
					pieceTrans.eulerAngles = tempVector33;
				}

				if(pieceTrans.eulerAngles.z > 270 && pieceTrans.eulerAngles.z < 360){
					float eulerTwo = 270;
					Vector3 tempVector34 = pieceTrans.eulerAngles;
					tempVector34.z = eulerTwo;
					pieceTrans.eulerAngles = tempVector34;
				}

			}
			
			// The checks run in order on the updated angle: with negative fallX, 120 becomes 267
			// and 50 becomes 94.
			if(fallX<0){
				if(pieceTrans.eulerAngles.z > 94.5f && pieceTrans.eulerAngles.z < 267){
					float eulerOne2 = 267;
					Vector3 tempVector35 = pieceTrans.eulerAngles;
					tempVector35.z = eulerOne2;
					pieceTrans.eulerAngles = tempVector35;
				}
				
				if(pieceTrans.eulerAngles.z > 0 && pieceTrans.eulerAngles.z < 94){
					float eulerZero2 = 94;
					Vector3 tempVector36 = pieceTrans.eulerAngles;
					tempVector36.z = eulerZero2;
					pieceTrans.eulerAngles = tempVector36;
				}

				if(pieceTrans.eulerAngles.z > 270 && pieceTrans.eulerAngles.z < 360){
					float eulerTwo2 = 0;
					Vector3 tempVector37 = pieceTrans.eulerAngles;
					tempVector37.z = eulerTwo2;
					pieceTrans.eulerAngles = tempVector37;
				}
				
			}
			
			
		}
		
		if (thisTrans.localScale.x == -1){
			if(fallX>0){
				if(pieceTrans.eulerAngles.z > 91.5f && pieceTrans.eulerAngles.z < 270){
					float eulerOne3 = 91.5f;
					Vector3 tempVector38 = pieceTrans.eulerAngles;
					tempVector38.z = eulerOne3;
					pieceTrans.eulerAngles = tempVector38;
				}
				if(pieceTrans.eulerAngles.z > 0 && pieceTrans.eulerAngles.z < 91.5f){
					float eulerZero3 = 0;
					Vector3 tempVector39 = pieceTrans.eulerAngles;
					tempVector39.z = eulerZero3;
					pieceTrans.eulerAngles = tempVector39;
				}

				if(pieceTrans.eulerAngles.z > 270 && pieceTrans.eulerAngles.z < 360){
					float eulerTwo3 = 270;
					Vector3 tempVector310 = pieceTrans.eulerAngles;
					tempVector310.z = eulerTwo3;
					pieceTrans.eulerAngles = tempVector310;
				}

			}
			
			if(fallX<0){
				if(pieceTrans.eulerAngles.z > 91.5f && pieceTrans.eulerAngles.z < 265){
					float eulerOne4 = 265;
					Vector3 tempVector311 = pieceTrans.eulerAngles;
					tempVector311.z = eulerOne4;
					pieceTrans.eulerAngles = tempVector311;
				}
				if(pieceTrans.eulerAngles.z > 0 && pieceTrans.eulerAngles.z < 91.5f){
					float eulerZero5 = 91.5f;
					Vector3 tempVector312 = pieceTrans.eulerAngles;
					tempVector312.z = eulerZero5;
					pieceTrans.eulerAngles = tempVector312;
				}

				if(pieceTrans.eulerAngles.z > 265 && pieceTrans.eulerAngles.z < 360){
					float eulerTwo5 = 0;
					Vector3 tempVector313 = pieceTrans.eulerAngles;
					tempVector313.z = eulerTwo5;
					pieceTrans.eulerAngles = tempVector313;
				}

			}
		}
	}
	
	//=============================================================================== OnSpawned
	public virtual void OnSpawned () {
		// Pool spawn hook: restores the unit scale, gravity and full alpha left over from the
		// previous use.
		Vector3 tempScaleX = thisTrans.localScale;
		tempScaleX.x = 1;
		thisTrans.localScale = tempScaleX;
		Vector3 tempScaleY = thisTrans.localScale;
		tempScaleY.y = 1;
		thisTrans.localScale = tempScaleY;
		canFall = true;
		Color tempColor = pieceSprite.color;
		tempColor.a = 1;
		pieceSprite.color = tempColor;
		
		// This random angle is overwritten with 0 after ApplyDamageFallDead, so the piece starts
		// upright.
		int randomRot = Random.Range(0,360);
		
		float eulerN = randomRot;
		Vector3 tempVectorN = pieceTrans.eulerAngles;
		tempVectorN.z = eulerN;
		pieceTrans.eulerAngles = tempVectorN;
		
		verticalSpeed = 0;
		
		ApplyDamageFallDead();
		
		int randomRot2 = 0;
		
		float eulerN2 = randomRot2;
		Vector3 tempVectorN2 = pieceTrans.eulerAngles;
		tempVectorN2.z = eulerN2;
		pieceTrans.eulerAngles = tempVectorN2;
		
		// Both flags are set so that the first Update launches the piece whether or not it starts
		// on the ground.
		jump = true;
		jumpAir = true;
	}
	
	/// <summary>
	/// Each setter records the type used for the Meat04 choice and sets the head-piece sprite by
	/// name.
	/// </summary>
	public virtual void Zombie01Sprite01(){
		type = 1;
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("Zombie01HeadPiece01");
	}
	public virtual void Zombie01Sprite02(){
		type = 1;
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("Zombie01HeadPiece02");
	}
	public virtual void Zombie01Sprite03(){
		type = 1;
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("Zombie01HeadPiece03");
	}
	public virtual void Zombie01Sprite04(){
		type = 1;
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("Zombie01HeadPiece04");
	}
	public virtual void Zombie01Sprite05(){
		type = 1;
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("Zombie01HeadPiece05");
	}

	public virtual void Zombie02Sprite01(){
		type = 2;
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("Zombie02HeadPiece01");
	}
	public virtual void Zombie02Sprite02(){
		type = 2;
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("Zombie02HeadPiece02");
	}
	/// <summary>
	/// The 03 and 05 setters of types 2 and 3 use Zombie01 names, which FallDead turns into meat.
	/// </summary>
	public virtual void Zombie02Sprite03(){
		type = 2;
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("Zombie01HeadPiece03");
	}
	public virtual void Zombie02Sprite04(){
		type = 2;
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("Zombie02HeadPiece04");
	}
	public virtual void Zombie02Sprite05(){
		type = 2;
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("Zombie01HeadPiece05");
	}

	public virtual void Zombie03Sprite01(){
		type = 3;
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("Zombie03HeadPiece01");
	}
	public virtual void Zombie03Sprite02(){
		type = 3;
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("Zombie03HeadPiece02");
	}
	public virtual void Zombie03Sprite03(){
		type = 3;
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("Zombie01HeadPiece03");
	}
	public virtual void Zombie03Sprite04(){
		type = 3;
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("Zombie03HeadPiece04");
	}
	public virtual void Zombie03Sprite05(){
		type = 3;
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName("Zombie01HeadPiece05");
	}


	/// <summary>
	/// Gravity is subtracted from verticalSpeed each second; higher values fall faster and bounce
	/// lower for the same jumpSpeed.
	/// </summary>
	public virtual void Gravity01(){
		gravity = Random.Range(5f,5.1f);
	}
	public virtual void Gravity02(){
		gravity = Random.Range(5.1f,5.2f);
	}
	public virtual void Gravity03(){
		gravity = Random.Range(6f,6.2f);
	}
	
}

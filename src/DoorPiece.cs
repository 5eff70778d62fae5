/*
 * Drives a door fragment that is flung sideways and bounces along a fixed ground height until it
 * goes back to the "GamePool" pool. OnSpawned resets scale, alpha and rotation. It then calls
 * ApplyDamageFallDead, which picks a sideways speed, a bounce budget in fallCount and a launch
 * speed. Each frame Update adds gravity to verticalSpeed, snaps the piece to the ground and
 * relaunches it on landing, while FallDead spins the sprite and moves the transform.
 */
using UnityEngine;

[System.Serializable]
public class DoorPiece : MonoBehaviour
{
	public virtual void  Main (){}
	private tk2dSprite  pieceSprite;
	public  float  minX ;
	public  float  maxX ;
	public  float  jumpSpeed ;
	private Transform  targetTrans ;
	private Transform  thisTrans ;
	private GameObject  playerObj ;
	private float  fallSpeedx ;
	private float  fallSpeedz ;
	public  float  fallX ;
	public  float  gravity ;
	public  Transform  pieceTrans ;
	private bool  isGround ;
	public  bool  fallDead ;
	private bool  jumped ;
	/// <summary>
	/// Bounces left; SecondJumpSpeed lowers jumpSpeed as this drops, and FallDead despawns the
	/// piece when it is grounded at 2.
	/// </summary>
	public  int  fallCount ;
	private bool  jump ;
	private bool  jumpAir ;
	public  float  groundHeight ;
	private bool  fallCounting ;
	private bool  roll ;
	public  float  verticalSpeed ;
	private Vector3  movement ;
	private Transform  shadowPrefab ;
	private Transform  shadowInstance ;
	private GameLogic  gameLogic ;
	
	public virtual void  Awake (){
		gameLogic = (GameLogic)GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic));
		thisTrans = (Transform)GetComponent(typeof(Transform));
		pieceSprite = (tk2dSprite)pieceTrans.gameObject.GetComponent(typeof(tk2dSprite));
		// Overrides any inspector value, so every door piece lands at the same height.
		groundHeight = 0.1981766f;
	}
	
	public virtual void  Start (){

	}
	
	public virtual void  Update (){
		// The 0.005 tolerance catches pieces that dip just past the ground within a frame;
		// snapping them back keeps the strict check below from clearing isGround.
		if(thisTrans.position.y <= groundHeight + 0.005f)
		{
			isGround = true;
			verticalSpeed = 0;
			Vector3 pos = thisTrans.position;
			pos.y = groundHeight;
			thisTrans.position = pos;
		}
		
		verticalSpeed -= gravity * Time.deltaTime;
		
		if(thisTrans.position.y > groundHeight)
			isGround = false;
			
		if(fallDead && !isGround)
			jumped = true;
		
		if(isGround)
		{
			verticalSpeed = 0;
			// Runs on the frame after FallDead arms fallCounting on landing. From a start of 5,
			// the bounces use the speeds for 4 and 3, and the piece is despawned in the same frame
			// the count reaches 2.
			if(jumped && fallCounting)
			{
				fallCount--;
				jumped = false;
				SecondJumpSpeed();
				fallCounting = false;
			}
			
			if(jump)
			{
				verticalSpeed = jumpSpeed;
				jump = false;
			}
		}
		
		// jumpAir relaunches even in mid-air; OnSpawned sets it so a fresh piece is thrown upward
		// at once.
		if(jumpAir)
		{
			verticalSpeed = jumpSpeed;
			jumpAir = false;
		}
		
		if(fallDead)
			FallDead();
	}
	
	/// <summary>
	/// Every branch below sets fallCount to 5, whatever r is and whether the piece is grounded, so
	/// FirstJumpSpeed gives a launch speed between 1.1 and 1.2.
	/// </summary>
	public virtual void  ApplyDamageFallDead (){
		//Need to call this.
		fallCount = 0;
		fallDead = true;
		fallSpeedx = Random.Range (minX, maxX);
		fallSpeedz = Random.Range(-0.05f,0.05f);
		var r = Random.Range(0,3);
		
		if(isGround)
		{
			if(r == 0)fallCount = 5;
			if(r == 1)fallCount = 5;
			if(r == 2)fallCount = 5;
		}
		
		if(!isGround)
		{
			if(r == 0)fallCount = 5;
			if(r == 1)fallCount = 5;
			if(r == 2)fallCount = 5;	
		}
		
		FirstJumpSpeed();
			
		if(!isGround)
			jumpAir = true;
		
		fallX = fallSpeedx;
		// The integer overload excludes its upper bound, so rr is 1 or 2 and each spin direction
		// has an even chance.
		var rr = Random.Range(1,3);
		if(rr == 1)
			roll = true;
		else
			roll = false;
	}
	
	/// <summary>
	/// Called from Update every frame while fallDead is set. Spins at 600 degrees per second in the
	/// direction chosen by roll and moves by fallX, verticalSpeed and fallSpeedz scaled by frame
	/// time.
	/// </summary>
	public virtual void  FallDead (){
		if(roll)
			pieceTrans.Rotate (new Vector3(0,0,-600) * Time.deltaTime);
		else
			pieceTrans.Rotate (new Vector3(0,0,600) * Time.deltaTime);
			
		if(isGround && fallCount > 0)
		{
			// Zeroing fallSpeedz on landing keeps later bounces in a straight line along x.
			fallSpeedz = 0;
			fallCounting = true;
			jump = true;
		}

		if(isGround && fallCount == 2)
		{	
			PathologicalGames.PoolManager.Pools["GamePool"].Despawn(thisTrans);
			fallDead = false;
		}
		
		thisTrans.Translate (new Vector3(fallX, verticalSpeed,fallSpeedz) * Time.deltaTime);
	}
	
	/// <summary>
	/// Launch speed for the current count; other counts leave jumpSpeed unchanged. Ranges written
	/// high to low, such as 1 to 0.9, still return a value between the two.
	/// </summary>
	public virtual void  FirstJumpSpeed (){
		if(fallCount == 5)
			jumpSpeed = Random.Range(1.1f,1.2f);
		if(fallCount == 4)
			jumpSpeed = Random.Range(1f,0.9f);
		if(fallCount == 3)
			jumpSpeed = Random.Range(0.8f,0.7f);
		if(fallCount == 2)
			jumpSpeed = Random.Range(0.7f,0.6f);
	}
	
	/// <summary>
	/// Adds a 0.4 to 0.5 band for count 1, so each lower count gives a weaker rebound.
	/// </summary>
	public virtual void  SecondJumpSpeed (){
		if(fallCount == 5)
			jumpSpeed = Random.Range(1.1f,1.2f);
		if(fallCount == 4)
			jumpSpeed = Random.Range(1f,0.9f);
		if(fallCount == 3)
			jumpSpeed = Random.Range(0.8f,0.7f);
		if(fallCount == 2)
			jumpSpeed = Random.Range(0.7f,0.6f);
		if(fallCount == 1)
			jumpSpeed = Random.Range(0.5f,0.4f);
	}
	
	/// <summary>
	/// Pool callback that readies a reused piece. It restores unit x and y scale and full alpha
	/// before ApplyDamageFallDead rerolls the motion. The random z angle set first is replaced with
	/// 0 afterwards, so the piece starts upright.
	/// </summary>
	public virtual void  OnSpawned (){
		if(gameLogic == null) gameLogic = (GameLogic)GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic));
						
		Vector3 scale = thisTrans.localScale;
		scale.x = 1;
		thisTrans.localScale = scale;
		scale = thisTrans.localScale;
		scale.y = 1;
		thisTrans.localScale = scale;
		Color color = pieceSprite.color;
		color.a = 1;
		pieceSprite.color = color;
		Vector3 angles = pieceTrans.eulerAngles;
		angles.z = Random.Range(0,360);
		pieceTrans.eulerAngles = angles;
		verticalSpeed = 0;
		
		//random fall speed x
		ApplyDamageFallDead();
		
		
		//fix rotate
		angles = pieceTrans.eulerAngles;
		angles.z = 0;
		pieceTrans.eulerAngles = angles;
		
		// Both flags make the piece leave at once, whether or not it spawned on the ground.
		jump = true;
		jumpAir = true;
		
		// The integer overload yields 1, 2 or 3, so each gravity band is equally likely.
		var r = Random.Range(1, 4);//3种等级
		if(r == 1)
			Gravity01();
		else if(r == 2)
			Gravity02();
		else
			Gravity03();
	}

	public virtual void  Sprite01 (){     
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName ("DoorPiece01");
	}
	
	public virtual void  Sprite02 (){     
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName ("DoorPiece02");
	}
	
	public virtual void  Sprite03 (){     
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName ("DoorPiece03");
	}
	
	public virtual void  Sprite04 (){     
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName ("DoorPiece04");
	}
	
	public virtual void  Sprite05 (){     
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName ("DoorPiece05");
	}
	
	public virtual void  Sprite06 (){     
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName ("DoorPiece06");
	}
	
	public virtual void  Gravity01 (){
		gravity = Random.Range (5.0f, 5.1f);
	}
	
	public virtual void  Gravity02 (){
		gravity = Random.Range (5.1f, 5.2f);
	}
	
	public virtual void  Gravity03 (){
		gravity = Random.Range (6f, 6.2f);
	}
	
	/// <summary>
	/// Sets a fixed 35 degree x tilt with the given z angle, replacing any spin FallDead applied.
	/// </summary>
	public virtual void  Rotate ( float r  ){     
		pieceTrans.localRotation = Quaternion.Euler(35,0,r);    
	}
}

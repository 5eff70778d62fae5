/*
 * Drives a flung enemy head fragment through a bounce cycle with two endings. OnSpawned resets
 * scale, alpha and rotation, enables falling and calls ApplyDamageFallDead to roll a direction, a
 * bounce count and a launch speed. Update adds gravity while canFall is set and starts the
 * FallDead coroutine each frame while fallDead holds. On landing, sprites 01, 03 and 05 turn into
 * a still meat sprite that Fade and Update later fade out before returning it to the "GamePool"
 * pool. Other sprites bounce until despawned.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyHeadPiece : MonoBehaviour
{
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
	public  int  fallCount ;
	private bool  jump ;
	private bool  jumpAir ;
	public  float  groundHeight ;
	private bool  fallCounting ;
	public  float  verticalSpeed ;
	private Renderer  headRender ;
	private Vector3  movement ;
	private Transform  shadowPrefab ;
	private Transform  shadowInstance ;
	/// <summary>
	/// Cleared when a piece turns to meat, which stops gravity and ground snapping in Update;
	/// OnSpawned sets it again.
	/// </summary>
	private bool  canFall ;
	/// <summary>
	/// Set by Fade after its delay; Update then lowers alpha each frame and despawns the piece at
	/// zero.
	/// </summary>
	private bool  fade ;
	
	public virtual void  Awake (){
		thisTrans = (Transform)GetComponent(typeof(Transform));
		headRender = (Renderer)pieceTrans.gameObject.GetComponent(typeof(Renderer));
		pieceSprite = (tk2dSprite)pieceTrans.gameObject.GetComponent(typeof(tk2dSprite));
		groundHeight = 0.1981766f;
	}
	
	public virtual void  Start (){

	}
	
	public virtual void  Update (){
		// Gravity runs only while canFall is set. The isGround checks below still run, so a
		// resting piece keeps verticalSpeed at zero.
		if(canFall)
		{
			if(thisTrans.position.y <= groundHeight + 0.005f)
			{
				isGround = true;
				verticalSpeed = 0;
				Vector3 pos = thisTrans.position;
				pos.y = groundHeight;
				thisTrans.position = pos;
			}
			
			verticalSpeed -= gravity * Time.deltaTime;
		}
		
		if(thisTrans.position.y > groundHeight)
			isGround = false;
			
		if(fallDead && !isGround)
			jumped = true;
		
		if(isGround)
		{
			verticalSpeed = 0;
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
		
		if(jumpAir)
		{
			verticalSpeed = jumpSpeed;
			jumpAir = false;
		}
		
		if(fallDead)
			StartCoroutine(FallDead());
			
		if(fade)
		{
			Color color = pieceSprite.color;
			// Alpha drops by one per second, so an opaque piece is despawned about one second
			// after fade starts.
			color.a -= Time.deltaTime;
			pieceSprite.color = color;
			if(pieceSprite.color.a <= 0)
			{
				PathologicalGames.PoolManager.Pools["GamePool"].Despawn(thisTrans);
				fade = false;
			}
		}
			
	}
	
	/// <summary>
	/// fallCount becomes 5 in every branch, so FirstJumpSpeed gives a launch speed between 0.5 and
	/// 1.9. The last roll flips fallX, sending the piece left or right with equal chance.
	/// </summary>
	public virtual void  ApplyDamageFallDead (){
		//Need to call this.
		fallCount = 0;
		fallDead = true;
		fallSpeedx = Random.Range (minX, maxX);
		fallSpeedz = Random.Range(-0.1f,0.1f);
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

		var rr = Random.Range(1, 3);
		if(rr == 1)
			fallX = fallSpeedx;
		else
			fallX = -fallSpeedx;
	}
	
	/// <summary>
	/// Spin follows the sign of fallX; a zero fallX gives no spin.
	/// </summary>
	public virtual IEnumerator  FallDead (){
		if(fallX > 0)
			pieceTrans.Rotate (new Vector3(0,0,-600)* Time.deltaTime);
		
		if(fallX < 0)
			pieceTrans.Rotate (new Vector3(0,0,600)* Time.deltaTime);
			
		if(isGround && fallCount > 0)
		{
			fallSpeedz = 0;
			
			// Sprite ids are looked up by name on each call and compared with the current one;
			// these three head sprites take the meat path.
			if(pieceSprite.spriteId == pieceSprite.GetSpriteIdByName("EnemyHeadPiece01") ||
				pieceSprite.spriteId == pieceSprite.GetSpriteIdByName("EnemyHeadPiece03") ||
				pieceSprite.spriteId == pieceSprite.GetSpriteIdByName("EnemyHeadPiece05"))
			{
				fallDead = false;
				canFall = false;
				// Random.value lies in 0 to 1, so the four meat sprites appear about 35%, 35%, 10%
				// and 20% of the time; r = 0.75 picks EnemyMeat03.
				var r = Random.value;
				
				if(r < 0.35f)
					pieceSprite.spriteId = pieceSprite.GetSpriteIdByName ("EnemyMeat01");
					
				if(r >= 0.35f && r < 0.7f)
					pieceSprite.spriteId = pieceSprite.GetSpriteIdByName ("EnemyMeat02");
					
				if(r >= 0.7f &&  r < 0.8f)
					pieceSprite.spriteId = pieceSprite.GetSpriteIdByName ("EnemyMeat03");
					
				if(r >= 0.8f)
					pieceSprite.spriteId = pieceSprite.GetSpriteIdByName ("EnemyMeat04");
				
				var trans = 0;
				Vector3 angles = pieceTrans.eulerAngles;
				angles.z = trans;
				pieceTrans.eulerAngles = angles;
				fallX = 0;
				fallSpeedz = 0;
				// r2 is 1 or 2, so half the time the meat is mirrored, at a random width from 0.95
				// to 1.15.
				var r2 = Random.Range(1,3);
			
				Vector3 scale = thisTrans.localScale;
				if(r2 == 1)
					scale.x = Random.Range(0.95f,1.15f);	
				else
					scale.x = -Random.Range(0.95f,1.15f);
				thisTrans.localScale = scale;
				
				StartCoroutine(Fade());
				
				// Waits one frame before pinning the meat to groundHeight. After resuming, the
				// coroutine goes on to the despawn checks and Translate below.
				yield return null;
				Vector3 pos = thisTrans.position;
				pos.y = groundHeight;
				thisTrans.position = pos;
				
			}
			else
			{
				// Other sprites arm a bounce that a later Update consumes, lowering fallCount and
				// choosing the next speed.
				fallCounting = true;
				jump = true;
			}
		}
		
		// Starting from 5, a bouncing piece relaunches once with the count-4 speed and is
		// despawned in the frame the count drops to 3.
		if(isGround && fallCount == 3)
		{	
			PathologicalGames.PoolManager.Pools["GamePool"].Despawn(thisTrans);
			fallDead = false;
		}
		
		if(isGround && fallCount == 0)
		{	
			PathologicalGames.PoolManager.Pools["GamePool"].Despawn(thisTrans);
			fallDead = false;
		}
		
		thisTrans.Translate (new Vector3(fallX, verticalSpeed, fallSpeedz) * Time.deltaTime);
	}
	
	public virtual IEnumerator  Fade (){
		// The integer overload of Random.Range excludes 5, so this waits four seconds before the
		// fade begins.
		yield return new WaitForSeconds (Random.Range (4, 5));
		fade = true;
	}
	
	/// <summary>
	/// ApplyDamageFallDead calls this with count 5, which gives the wide 0.5 to 1.9 range.
	/// </summary>
	public virtual void  FirstJumpSpeed (){
		if(fallCount == 5)
			jumpSpeed = Random.Range(0.5f,1.9f);
		if(fallCount == 4)
			jumpSpeed = Random.Range(1.2f,1.3f);
		if(fallCount == 3)
			jumpSpeed = Random.Range(1.5f,1.6f);
		if(fallCount == 2)
			jumpSpeed = Random.Range(1.5f,1.6f);
	}
	
	/// <summary>
	/// Rebound speed for the count just reached; counts outside 1 to 5 leave jumpSpeed as it was.
	/// </summary>
	public virtual void  SecondJumpSpeed (){
		if(fallCount == 5)
			jumpSpeed = Random.Range(1.1f,1.2f);
		if(fallCount == 4)
			jumpSpeed = Random.Range(0.7f,0.9f);
		if(fallCount == 3)
			jumpSpeed = Random.Range(1.3f,1.4f);
		if(fallCount == 2)
			jumpSpeed = Random.Range(1.1f,1.2f);	
		if(fallCount == 1)
			jumpSpeed = Random.Range(1f,1.1f);
	}
				
	/// <summary>
	/// Snaps the z angle to a resting angle chosen by facing and the sign of fallX. Only an x scale
	/// of exactly 1 or -1 matches, so other scales, such as the randomized meat widths, leave the
	/// angle alone. Example: with scale 1 and fallX &gt; 0, an angle of 120 becomes 94.5 and 300
	/// becomes 270.
	/// </summary>
	public virtual void  Rot (){
			  if(thisTrans.localScale.x == 1)
			  {
				
			  		if(fallX > 0)
					{
			  			if(pieceTrans.eulerAngles.z > 94.5f && pieceTrans.eulerAngles.z < 270)
							{
								var x = 94.5f;
								Vector3 angles = pieceTrans.eulerAngles;
								angles.z = x;
								pieceTrans.eulerAngles = angles;
							}
							
			  			if(pieceTrans.eulerAngles.z > 0 && pieceTrans.eulerAngles.z < 94.5f)
							{
								var y = 0;
								Vector3 angles = pieceTrans.eulerAngles;
								angles.z = y;
								pieceTrans.eulerAngles = angles;
							}
							
			  			if(pieceTrans.eulerAngles.z > 270 && pieceTrans.eulerAngles.z < 360)
							{
								var z = 270;
								Vector3 angles = pieceTrans.eulerAngles;
								angles.z = z;
								pieceTrans.eulerAngles = angles;
							}
					}
		  
		  			if(fallX < 0)
			  		{
			  			if(pieceTrans.eulerAngles.z > 94.5f && pieceTrans.eulerAngles.z < 267)
							{
								var x = 267;
								Vector3 angles = pieceTrans.eulerAngles;
								angles.z = x;
								pieceTrans.eulerAngles = angles;
							}
							
			  			if(pieceTrans.eulerAngles.z > 0 && pieceTrans.eulerAngles.z < 94)
							{
								var y = 94;
								Vector3 angles = pieceTrans.eulerAngles;
								angles.z = y;
								pieceTrans.eulerAngles = angles;
							}
							
			  			if(pieceTrans.eulerAngles.z > 270 && pieceTrans.eulerAngles.z < 360)
							{
								var z = 0;
								Vector3 angles = pieceTrans.eulerAngles;
								angles.z = z;
								pieceTrans.eulerAngles = angles;
							}
					}
					
			  }
			  
			  // Mirrored pieces use the limits 91.5 and 265 instead of 94.5, 94 and 267.
			  if(thisTrans.localScale.x == -1)
			  {
			  		if(fallX > 0)
					{
			  			if(pieceTrans.eulerAngles.z > 91.5f && pieceTrans.eulerAngles.z < 270)
							{
								var x = 91.5f;
								Vector3 angles = pieceTrans.eulerAngles;
								angles.z = x;
								pieceTrans.eulerAngles = angles;
							}
							
			  			if(pieceTrans.eulerAngles.z > 0 && pieceTrans.eulerAngles.z < 91.5f)
							{
								var y = 0;
								Vector3 angles = pieceTrans.eulerAngles;
								angles.z = y;
								pieceTrans.eulerAngles = angles;
							}
							
			  			if(pieceTrans.eulerAngles.z > 270 && pieceTrans.eulerAngles.z < 360)
							{
								var z = 270;
								Vector3 angles = pieceTrans.eulerAngles;
								angles.z = z;
								pieceTrans.eulerAngles = angles;
							}
					}
			  
			  		if(fallX < 0)
			  		{
			  			if(pieceTrans.eulerAngles.z > 91.5f && pieceTrans.eulerAngles.z < 265)
							{
								var x = 265;
								Vector3 angles = pieceTrans.eulerAngles;
								angles.z = x;
								pieceTrans.eulerAngles = angles;
							}
							
			  			if(pieceTrans.eulerAngles.z > 0 && pieceTrans.eulerAngles.z < 91.5f)
							{
								var y = 91.5f;
								Vector3 angles = pieceTrans.eulerAngles;
								angles.z = y;
								pieceTrans.eulerAngles = angles;
							}
							
			  			if(pieceTrans.eulerAngles.z > 265 && pieceTrans.eulerAngles.z < 360)
							{
								var z = 0;
								Vector3 angles = pieceTrans.eulerAngles;
								angles.z = z;
								pieceTrans.eulerAngles = angles;
							}
					}
			  }
		  }
	
	/// <summary>
	/// Pool callback readying a reused head. It restores unit scale, full alpha and canFall,
	/// rerolls the motion through ApplyDamageFallDead, resets the angle to 0 and queues both launch
	/// flags. The sprite is not reset here, so the current sprite decides whether the piece turns
	/// to meat.
	/// </summary>
	public virtual void  OnSpawned (){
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
		
		jump = true;
		jumpAir = true;
	}
	
	public virtual void  Sprite01 (){     
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName ("EnemyHeadPiece01");
	}
	
	public virtual void  Sprite02 (){     
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName ("EnemyHeadPiece02");
	}
	
	public virtual void  Sprite03 (){     
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName ("EnemyHeadPiece03");
	}
	
	public virtual void  Sprite04 (){     
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName ("EnemyHeadPiece04");
	}
	
	public virtual void  Sprite05 (){     
		pieceSprite.spriteId = pieceSprite.GetSpriteIdByName ("EnemyHeadPiece05");
	}
	
	/// <summary>
	/// OnSpawned here does not call any gravity band, so gravity keeps its current value unless one
	/// of these is called.
	/// </summary>
	public virtual void  Gravity01 (){
		gravity = Random.Range (5.0f, 5.1f);
	}
	
	public virtual void  Gravity02 (){
		gravity = Random.Range (5.1f, 5.2f);
	}
	
	public virtual void  Gravity03 (){
		gravity = Random.Range (6f, 6.2f);
	}
	
	public virtual void  Main (){}
}

/*
 * Keeps one enemy's flanking data relative to its target and the player. Awake picks up whichever
 * of ten enemy controller types sit on the same GameObject. Each frame, Update re-tags the object
 * as a left or right enemy by comparing its x with the player's. It then recomputes four flank
 * points beside each present controller's target. SiegeToR and SiegeToL, when called, raise a
 * controller's siege flags for crossing to the opposite side, choosing the 01 or 02 flag by which
 * z side of the target the enemy stands on. The tags written by L_or_R are what those two methods
 * test, so their results depend on Update having run.
 */
using UnityEngine;

[System.Serializable]
public class SiegeLogic : MonoBehaviour
{
	/// <summary>
	/// Filled in Awake from components on this same GameObject, so any inspector value is
	/// overwritten. A type absent from the object leaves its field null, and its branches in Update
	/// and the siege methods are skipped; the same holds for ai02 to ai10.
	/// </summary>
	public EnemyCtrl ai;

	public BigEnemyCtrl ai02;
	
	public WildEnemyCtrl ai03;
	
	public ShooterEnemyCtrl ai04;
	
	public SlimeEnemyCtrl ai05;
	
	public BombEnemyCtrl ai06;
	
	public MagicEnemyCtrl01 ai07;
	
	public SnowManEnemyCtrl ai08;
	
	public OctopusEnemyCtrl ai09;
	
	public FlyGunEnemyCtrl ai10;


	public int left_Count = 0;
	public int right_Count = 0;
	GameObject[] left_Enemy;                	// 存储左侧的敌人数组
	GameObject[] right_Enemy;                	// 存储右侧的敌人数组
	
	Transform thisTrans;              			// 本物体的Transform控件
	Transform playerTrans;            			// 玩家的Transform控件
	
	/// <summary>
	/// Flank points beside the target, rebuilt every frame in Update. The left pair sit at smaller
	/// x and the right pair at larger x; 01 is 0.1 ahead in z and 02 is 0.1 behind, and y is always
	/// 0.
	/// </summary>
	public Vector3 left01;
	public Vector3 left02;		
	public Vector3 right01;
	public Vector3 right02;

	private float lrTime = 0;
	private float lrTimeInterval;
	
	/// <summary>
	/// When false, L_or_R leaves the tag untouched, so the object keeps whatever side it last had.
	/// </summary>
	public bool l_or_R = true;						//玩家左右区分开关  
	
	public virtual void Awake ()
	{
		// GetComponent returns null when the object lacks that type. Several controllers may be
		// present at once, and Update then lets the last one in the ai to ai10 order decide the
		// flank points.
		ai = (EnemyCtrl)gameObject.GetComponent(typeof(EnemyCtrl));
		ai02 = (BigEnemyCtrl)gameObject.GetComponent(typeof(BigEnemyCtrl));
		ai03 = (WildEnemyCtrl)gameObject.GetComponent(typeof(WildEnemyCtrl));
		ai04 = (ShooterEnemyCtrl)gameObject.GetComponent(typeof(ShooterEnemyCtrl));
		ai05 = (SlimeEnemyCtrl)gameObject.GetComponent(typeof(SlimeEnemyCtrl));
		ai06 = (BombEnemyCtrl)gameObject.GetComponent(typeof(BombEnemyCtrl));
		ai07 = (MagicEnemyCtrl01)gameObject.GetComponent(typeof(MagicEnemyCtrl01));
		ai08 = (SnowManEnemyCtrl)gameObject.GetComponent(typeof(SnowManEnemyCtrl));
		ai09 = (OctopusEnemyCtrl)gameObject.GetComponent(typeof(OctopusEnemyCtrl));
		ai10 = (FlyGunEnemyCtrl)gameObject.GetComponent(typeof(FlyGunEnemyCtrl));
	}
	
	public virtual void Start ()
	{
		// Cached so L_or_R can compare positions every frame without going through the transform
		// property.
		thisTrans = transform;
		// Needs an object tagged Player to exist when Start runs; FindWithTag returns null
		// otherwise and the GetComponent call throws.
		playerTrans = ((Transform)(GameObject.FindWithTag("Player").GetComponent(typeof(Transform))));
		
		// The integer overload of Random.Range excludes its maximum, so this always yields 1.
		lrTimeInterval = Random.Range(1,2);
		
	}
	

	
	public virtual void Update ()
	{
		// Runs before the flank points are rebuilt so the side tag reflects this frame's
		// positions.
		L_or_R();//判断左右随机运动
		
		
		// Each present controller's targetTrans must be assigned or this block throws. The x
		// offsets are redrawn every frame, so the points jitter within a 0.1 band. Example: a
		// target at (2, 0, 5) gives left01 near (1.8, 0, 5.1), left02 near (1.8, 0, 4.9), right01
		// near (2.2, 0, 5.1) and right02 near (2.2, 0, 4.9).
		if(ai != null)
		{
			left01 = new Vector3(ai.targetTrans.position.x + Random.Range(-0.15f,-0.25f), 0, ai.targetTrans.position.z + 0.1f);
			left02 = new Vector3(ai.targetTrans.position.x + Random.Range(-0.15f,-0.25f), 0, ai.targetTrans.position.z - 0.1f);
			right01 = new Vector3(ai.targetTrans.position.x + Random.Range(0.15f,0.25f), 0, ai.targetTrans.position.z + 0.1f);
			right02 = new Vector3(ai.targetTrans.position.x + Random.Range(0.15f,0.25f), 0, ai.targetTrans.position.z - 0.1f);			
		}
		
		// Same computation for the next controller type. If more than one is present, each later
		// block overwrites the points set by the earlier ones.
		if(ai02 != null)
		{
			left01 = new Vector3(ai02.targetTrans.position.x + Random.Range(-0.15f,-0.25f), 0, ai02.targetTrans.position.z + 0.1f);
			left02 = new Vector3(ai02.targetTrans.position.x + Random.Range(-0.15f,-0.25f), 0, ai02.targetTrans.position.z - 0.1f);
			right01 = new Vector3(ai02.targetTrans.position.x + Random.Range(0.15f,0.25f), 0, ai02.targetTrans.position.z + 0.1f);
			right02 = new Vector3(ai02.targetTrans.position.x + Random.Range(0.15f,0.25f), 0, ai02.targetTrans.position.z - 0.1f);			
		}
		
		if(ai03 != null)
		{
			left01 = new Vector3(ai03.targetTrans.position.x + Random.Range(-0.15f,-0.25f), 0, ai03.targetTrans.position.z + 0.1f);
			left02 = new Vector3(ai03.targetTrans.position.x + Random.Range(-0.15f,-0.25f), 0, ai03.targetTrans.position.z - 0.1f);
			right01 = new Vector3(ai03.targetTrans.position.x + Random.Range(0.15f,0.25f), 0, ai03.targetTrans.position.z + 0.1f);
			right02 = new Vector3(ai03.targetTrans.position.x + Random.Range(0.15f,0.25f), 0, ai03.targetTrans.position.z - 0.1f);			
		}
		
		if(ai04 != null)
		{
			left01 = new Vector3(ai04.targetTrans.position.x + Random.Range(-0.15f,-0.25f), 0, ai04.targetTrans.position.z + 0.1f);
			left02 = new Vector3(ai04.targetTrans.position.x + Random.Range(-0.15f,-0.25f), 0, ai04.targetTrans.position.z - 0.1f);
			right01 = new Vector3(ai04.targetTrans.position.x + Random.Range(0.15f,0.25f), 0, ai04.targetTrans.position.z + 0.1f);
			right02 = new Vector3(ai04.targetTrans.position.x + Random.Range(0.15f,0.25f), 0, ai04.targetTrans.position.z - 0.1f);			
		}
		
		if(ai05 != null)
		{
			left01 = new Vector3(ai05.targetTrans.position.x + Random.Range(-0.15f,-0.25f), 0, ai05.targetTrans.position.z + 0.1f);
			left02 = new Vector3(ai05.targetTrans.position.x + Random.Range(-0.15f,-0.25f), 0, ai05.targetTrans.position.z - 0.1f);
			right01 = new Vector3(ai05.targetTrans.position.x + Random.Range(0.15f,0.25f), 0, ai05.targetTrans.position.z + 0.1f);
			right02 = new Vector3(ai05.targetTrans.position.x + Random.Range(0.15f,0.25f), 0, ai05.targetTrans.position.z - 0.1f);			
		}
		
		if(ai06 != null)
		{
			left01 = new Vector3(ai06.targetTrans.position.x + Random.Range(-0.15f,-0.25f), 0, ai06.targetTrans.position.z + 0.1f);
			left02 = new Vector3(ai06.targetTrans.position.x + Random.Range(-0.15f,-0.25f), 0, ai06.targetTrans.position.z - 0.1f);
			right01 = new Vector3(ai06.targetTrans.position.x + Random.Range(0.15f,0.25f), 0, ai06.targetTrans.position.z + 0.1f);
			right02 = new Vector3(ai06.targetTrans.position.x + Random.Range(0.15f,0.25f), 0, ai06.targetTrans.position.z - 0.1f);			
		}
		
		if(ai07 != null)
		{
			left01 = new Vector3(ai07.targetTrans.position.x + Random.Range(-0.15f,-0.25f), 0, ai07.targetTrans.position.z + 0.1f);
			left02 = new Vector3(ai07.targetTrans.position.x + Random.Range(-0.15f,-0.25f), 0, ai07.targetTrans.position.z - 0.1f);
			right01 = new Vector3(ai07.targetTrans.position.x + Random.Range(0.15f,0.25f), 0, ai07.targetTrans.position.z + 0.1f);
			right02 = new Vector3(ai07.targetTrans.position.x + Random.Range(0.15f,0.25f), 0, ai07.targetTrans.position.z - 0.1f);			
		}
		
		if(ai08 != null)
		{
			left01 = new Vector3(ai08.targetTrans.position.x + Random.Range(-0.15f,-0.25f), 0, ai08.targetTrans.position.z + 0.1f);
			left02 = new Vector3(ai08.targetTrans.position.x + Random.Range(-0.15f,-0.25f), 0, ai08.targetTrans.position.z - 0.1f);
			right01 = new Vector3(ai08.targetTrans.position.x + Random.Range(0.15f,0.25f), 0, ai08.targetTrans.position.z + 0.1f);
			right02 = new Vector3(ai08.targetTrans.position.x + Random.Range(0.15f,0.25f), 0, ai08.targetTrans.position.z - 0.1f);			
		}
		
		if(ai09 != null)
		{
			left01 = new Vector3(ai09.targetTrans.position.x + Random.Range(-0.15f,-0.25f), 0, ai09.targetTrans.position.z + 0.1f);
			left02 = new Vector3(ai09.targetTrans.position.x + Random.Range(-0.15f,-0.25f), 0, ai09.targetTrans.position.z - 0.1f);
			right01 = new Vector3(ai09.targetTrans.position.x + Random.Range(0.15f,0.25f), 0, ai09.targetTrans.position.z + 0.1f);
			right02 = new Vector3(ai09.targetTrans.position.x + Random.Range(0.15f,0.25f), 0, ai09.targetTrans.position.z - 0.1f);			
		}
		
		// Last block, so ai10's target decides the points whenever that controller is present.
		if(ai10 != null)
		{
			left01 = new Vector3(ai10.targetTrans.position.x + Random.Range(-0.15f,-0.25f), 0, ai10.targetTrans.position.z + 0.1f);
			left02 = new Vector3(ai10.targetTrans.position.x + Random.Range(-0.15f,-0.25f), 0, ai10.targetTrans.position.z - 0.1f);
			right01 = new Vector3(ai10.targetTrans.position.x + Random.Range(0.15f,0.25f), 0, ai10.targetTrans.position.z + 0.1f);
			right02 = new Vector3(ai10.targetTrans.position.x + Random.Range(0.15f,0.25f), 0, ai10.targetTrans.position.z - 0.1f);			
		}
	}
	
	/// <summary>
	/// Tags this object by which side of the player it stands on along x. Equal x matches neither
	/// branch and keeps the previous tag. Both tag names must be defined in the project's tag list,
	/// since Unity throws when assigning an unknown tag.
	/// </summary>
	public virtual void L_or_R()
	{
		if(l_or_R)
		{
			if(thisTrans.position.x < playerTrans.position.x)
			{
				// Left means strictly smaller x than the player.
				gameObject.tag = "LeftEnemy";
			}
			else if (thisTrans.position.x > playerTrans.position.x)
			{
				gameObject.tag = "RightEnemy";
			}
		}		
	}
	
	/// <summary>
	/// Only an object currently tagged LeftEnemy, whose controller is targeting the object tagged
	/// Player, takes part. This method only ever sets flags to true; nothing here clears them.
	/// </summary>
	public virtual void SiegeToR(){
		
		//左侧角色走向右侧
		
		if(ai != null && ai.targetTrans.gameObject.tag=="Player" && gameObject.tag == "LeftEnemy")
		{
			// Enemy z above the target's selects siegeRight01, the same z side as the +0.1 of
			// right01; below selects siegeRight02. Equal z sets neither flag. Example: enemy z 5.3
			// against target z 5.0 sets siegeRight01.
			if(ai.thisTransform.position.z > ai.targetTrans.position.z)
			{
				ai.siegeRight01 = true;			
			}
			if(ai.thisTransform.position.z < ai.targetTrans.position.z)
			{
				ai.siegeRight02 = true;
			}			
		}
		
		// Repeats the same test per controller type. Every present controller that passes gets its
		// own flag; the branches don't exclude each other.
		if(ai02 != null && ai02.targetTrans.gameObject.tag=="Player" && gameObject.tag == "LeftEnemy")
		{
			if(ai02.thisTransform.position.z > ai02.targetTrans.position.z)
			{
				ai02.siegeRight01 = true;			
			}
			if(ai02.thisTransform.position.z < ai02.targetTrans.position.z)
			{
				ai02.siegeRight02 = true;
			}			
		}
		
		if(ai03 != null && ai03.targetTrans.gameObject.tag=="Player" && gameObject.tag == "LeftEnemy")
		{
			if(ai03.thisTransform.position.z > ai03.targetTrans.position.z)
			{
				ai03.siegeRight01 = true;			
			}
			if(ai03.thisTransform.position.z < ai03.targetTrans.position.z)
			{
				ai03.siegeRight02 = true;
			}			
		}
		
		if(ai04 != null && ai04.targetTrans.gameObject.tag=="Player" && gameObject.tag == "LeftEnemy")
		{
			if(ai04.thisTransform.position.z > ai04.targetTrans.position.z)
			{
				ai04.siegeRight01 = true;			
			}
			if(ai04.thisTransform.position.z < ai04.targetTrans.position.z)
			{
				ai04.siegeRight02 = true;
			}			
		}		
		
		if(ai05 != null && ai05.targetTrans.gameObject.tag=="Player" && gameObject.tag == "LeftEnemy")
		{
			if(ai05.thisTransform.position.z > ai05.targetTrans.position.z)
			{
				ai05.siegeRight01 = true;			
			}
			if(ai05.thisTransform.position.z < ai05.targetTrans.position.z)
			{
				ai05.siegeRight02 = true;
			}			
		}
		
		if(ai06 != null && ai06.targetTrans.gameObject.tag=="Player" && gameObject.tag == "LeftEnemy")
		{
			if(ai06.thisTransform.position.z > ai06.targetTrans.position.z)
			{
				ai06.siegeRight01 = true;			
			}
			if(ai06.thisTransform.position.z < ai06.targetTrans.position.z)
			{
				ai06.siegeRight02 = true;
			}			
		}
		
		if(ai07 != null && ai07.targetTrans.gameObject.tag=="Player" && gameObject.tag == "LeftEnemy")
		{
			if(ai07.thisTransform.position.z > ai07.targetTrans.position.z)
			{
				ai07.siegeRight01 = true;			
			}
			if(ai07.thisTransform.position.z < ai07.targetTrans.position.z)
			{
				ai07.siegeRight02 = true;
			}			
		}
		
		if(ai08 != null && ai08.targetTrans.gameObject.tag=="Player" && gameObject.tag == "LeftEnemy")
		{
			if(ai08.thisTransform.position.z > ai08.targetTrans.position.z)
			{
				ai08.siegeRight01 = true;			
			}
			if(ai08.thisTransform.position.z < ai08.targetTrans.position.z)
			{
				ai08.siegeRight02 = true;
			}			
		}
		
		if(ai09 != null && ai09.targetTrans.gameObject.tag=="Player" && gameObject.tag == "LeftEnemy")
		{
			if(ai09.thisTransform.position.z > ai09.targetTrans.position.z)
			{
				ai09.siegeRight01 = true;			
			}
			if(ai09.thisTransform.position.z < ai09.targetTrans.position.z)
			{
				ai09.siegeRight02 = true;
			}			
		}
		
		if(ai10 != null && ai10.targetTrans.gameObject.tag=="Player" && gameObject.tag == "LeftEnemy")
		{
			if(ai10.thisTransform.position.z > ai10.targetTrans.position.z)
			{
				ai10.siegeRight01 = true;			
			}
			if(ai10.thisTransform.position.z < ai10.targetTrans.position.z)
			{
				ai10.siegeRight02 = true;
			}			
		}
			
	}
	
	/// <summary>
	/// Mirror of SiegeToR for objects tagged RightEnemy, raising the siegeLeft flags instead and,
	/// again, only ever setting them true.
	/// </summary>
	public virtual void SiegeToL(){
		
		//右侧角色走向左侧
		if(ai != null && ai.targetTrans.gameObject.tag=="Player" && gameObject.tag == "RightEnemy")
		{
			// Higher z than the target picks siegeLeft01, lower picks siegeLeft02, and equal picks
			// neither. For example, enemy z 4.8 against target z 5.0 sets siegeLeft02.
			if(ai.thisTransform.position.z > ai.targetTrans.position.z)
			{
				ai.siegeLeft01 = true;			
			}
			if(ai.thisTransform.position.z < ai.targetTrans.position.z)
			{
				ai.siegeLeft02 = true;
			}			
		}
		
		if(ai02 != null && ai02.targetTrans.gameObject.tag=="Player" && gameObject.tag == "RightEnemy")
		{
			if(ai02.thisTransform.position.z > ai02.targetTrans.position.z)
			{
				ai02.siegeLeft01 = true;			
			}
			if(ai02.thisTransform.position.z < ai02.targetTrans.position.z)
			{
				ai02.siegeLeft02 = true;
			}			
		}
		
		if(ai03 != null && ai03.targetTrans.gameObject.tag=="Player" && gameObject.tag == "RightEnemy")
		{
			if(ai03.thisTransform.position.z > ai03.targetTrans.position.z)
			{
				ai03.siegeLeft01 = true;			
			}
			if(ai03.thisTransform.position.z < ai03.targetTrans.position.z)
			{
				ai03.siegeLeft02 = true;
			}			
		}
		
		if(ai04 != null && ai04.targetTrans.gameObject.tag=="Player" && gameObject.tag == "RightEnemy")
		{
			if(ai04.thisTransform.position.z > ai04.targetTrans.position.z)
			{
				ai04.siegeLeft01 = true;			
			}
			if(ai04.thisTransform.position.z < ai04.targetTrans.position.z)
			{
				ai04.siegeLeft02 = true;
			}			
		}
		
		if(ai05 != null && ai05.targetTrans.gameObject.tag=="Player" && gameObject.tag == "RightEnemy")
		{
			if(ai05.thisTransform.position.z > ai05.targetTrans.position.z)
			{
				ai05.siegeLeft01 = true;			
			}
			if(ai05.thisTransform.position.z < ai05.targetTrans.position.z)
			{
				ai05.siegeLeft02 = true;
			}			
		}
		
		if(ai06 != null && ai06.targetTrans.gameObject.tag=="Player" && gameObject.tag == "RightEnemy")
		{
			if(ai06.thisTransform.position.z > ai06.targetTrans.position.z)
			{
				ai06.siegeLeft01 = true;			
			}
			if(ai06.thisTransform.position.z < ai06.targetTrans.position.z)
			{
				ai06.siegeLeft02 = true;
			}			
		}		
		
		if(ai07 != null && ai07.targetTrans.gameObject.tag=="Player" && gameObject.tag == "RightEnemy")
		{
			if(ai07.thisTransform.position.z > ai07.targetTrans.position.z)
			{
				ai07.siegeLeft01 = true;			
			}
			if(ai07.thisTransform.position.z < ai07.targetTrans.position.z)
			{
				ai07.siegeLeft02 = true;
			}			
		}
		
		if(ai08 != null && ai08.targetTrans.gameObject.tag=="Player" && gameObject.tag == "RightEnemy")
		{
			if(ai08.thisTransform.position.z > ai08.targetTrans.position.z)
			{
				ai08.siegeLeft01 = true;			
			}
			if(ai08.thisTransform.position.z < ai08.targetTrans.position.z)
			{
				ai08.siegeLeft02 = true;
			}			
		}
		
		if(ai09 != null && ai09.targetTrans.gameObject.tag=="Player" && gameObject.tag == "RightEnemy")
		{
			if(ai09.thisTransform.position.z > ai09.targetTrans.position.z)
			{
				ai09.siegeLeft01 = true;			
			}
			if(ai09.thisTransform.position.z < ai09.targetTrans.position.z)
			{
				ai09.siegeLeft02 = true;
			}			
		}
		
		// Final controller check. Here ai10 is handled exactly like the others, whereas in Update
		// its position in the order decides which target wins.
		if(ai10 != null && ai10.targetTrans.gameObject.tag=="Player" && gameObject.tag == "RightEnemy")
		{
			if(ai10.thisTransform.position.z > ai10.targetTrans.position.z)
			{
				ai10.siegeLeft01 = true;			
			}
			if(ai10.thisTransform.position.z < ai10.targetTrans.position.z)
			{
				ai10.siegeLeft02 = true;
			}			
		}
	}	
}

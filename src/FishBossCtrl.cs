/*
 * Runs a water boss fight. BossStart brings the boss up and turns on ai, after which Update calls
 * AI every frame to start one of four attack coroutines at random intervals and to move the body
 * while jump or rush animations play. Attacks damage whatever lies in hitMask by sending messages
 * from sphere casts. Incoming damage arrives as ProcessHp* messages, which roll crits, spawn
 * pooled number, flash and blood effects, lower hp and feed the two-layer health bar. The
 * attacking flag holds AI back until the running group clears it, and groups recheck hp between
 * steps, so a kill during a jump or rush still ends in ComeOutWaterDead. Facing is carried by the
 * sign of thisAnimTrans.localScale.x: zero or negative means the boss moves toward +x.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
[System.Serializable]
public class FishBossCtrl:MonoBehaviour
{
	private Transform thisTrans;

	private Animation moveAnim;

	public  SmoothMoves.BoneAnimation thisAnim;
	/// <summary>
	/// The sign of this transform's localScale.x is the boss's facing. Jump, RushGroup, JumpOrRush,
	/// ComeOutWater and ComeOutWaterDead write it as ±0.0007343279, and AI, JumpCast's splash and
	/// RushCast read it to choose move direction, splash mirroring and cast direction.
	/// </summary>
	public  Transform thisAnimTrans;
	
	private Transform moveCtrl;

	private CameraCtrl cameraCtrl;
	private GameLogic gl;

	private Transform playerTrans;

	public  float cutSlowMotionTime;

	private Transform bigWaterEfx01Prefab;
	private Transform bigWaterEfx01Instance;
	
	private Transform bigWaterEfx02Prefab;
	private Transform bigWaterEfx02Instance;

	private Transform bigWaterEfx03Prefab;
	private Transform bigWaterEfx03Instance;

	private Transform marvelPrefab;
	private Transform marvelInstance;

	private Transform callEfxPrefab;
	private Transform callEfxInstance;

	/// <summary>
	/// hp is set in the inspector as the starting health, and Start copies it into maxHp. oldHp
	/// lets HpBarCtrl recompute the front bar only on frames where hp changed.
	/// </summary>
	public  int hp;
	public  int maxHp;
	public  int oldHp;
	
	/// <summary>
	/// Both death coroutines clear this, so the ProcessHp* handlers start Dead at most once.
	/// </summary>
	private bool firstDead=true;

	/// <summary>
	/// Set only at the end of BossStart and cleared by both death paths. While it is false, Update
	/// only animates the health bars.
	/// </summary>
	private bool ai;
	/// <summary>
	/// True while a group or Call coroutine runs. AI counts atkTime only while it is false, so
	/// attacks never overlap through AI.
	/// </summary>
	private bool attacking;
	
	private float atkTime;
	/// <summary>
	/// Starts at 0, so the first AI frame after BossStart picks an attack at once.
	/// </summary>
	private float atkTimeInterval;
	
	/// <summary>
	/// Both timers grow only while the Rush animation plays, and each fires its action every 0.12
	/// s.
	/// </summary>
	private float rushShakeTime;
	private float rushEfxTime;
	
	/// <summary>
	/// Counts toward callEfxTimeInterval while the Call animation plays. Call presets it to the
	/// interval.
	/// </summary>
	private float callEfxTime;
	public  Transform callEfxPos;
	public  float callEfxTimeInterval;
	
	public  float callDurTime;

	public  float jumpMoveSpeed;

	public  float rushMoveSpeed;

	public  LayerMask hitMask=-1;
	public  float atkRange;

	/// <summary>
	/// True only during Jump's 0.7 s airborne window. AI slides the boss at jumpMoveSpeed while it
	/// is set.
	/// </summary>
	private bool jumpping;

	private AudioController publicAudio;
	private AudioController thisAudio;

	public  tk2dUIProgressBar hpBar01;
	public  tk2dUIProgressBar hpBar02;
	/// <summary>
	/// YieldHp clears this for 0.35 s, which pauses the trailing bar so the lost chunk stays
	/// visible briefly.
	/// </summary>
	private bool canHp02=true;

	/// <summary>
	/// Kept from Call so Dead and ComeOutWaterDead can stop the singing clip.
	/// </summary>
	private AudioObject singSfx;

	/// <summary>
	/// Reused for every JumpCast and RushCast. The arrays are replaced on each cast.
	/// </summary>
	private RaycastHit[] hits;
	private RaycastHit hit;

	private RaycastHit[] hits02;
	private RaycastHit hit02;
	
	private Transform bombExpPrefab;
	private Transform bombExpInstance;
	
	private Transform magicGlowPrefab;
	private Transform magicGlowInstance;
	
	/// <summary>
	/// Crit multiplier. For example, damage 7 becomes (int)(7*2) = 14.
	/// </summary>
	private float criBuffer=2f;
	private float cri;
	private int dmg;
	
   	private Transform damagePrefab;
   	private Transform damageInstance;

   	private Transform flashPrefab;
	private Transform flashInstance;
   	
	private Transform flashPrefabNew;
	private Transform flashInstanceNew;

   	private tk2dTextMesh textMesh;
   	/// <summary>
   	/// p and p2 are the jitter picked by DamageText or DamageTextCri. DamageBlood01 reads them
   	/// later, so blood lands near the number. DamageBlood02 reads them again after delays, so a
   	/// newer hit moves the later drops.
   	/// </summary>
   	private float p;
   	private float p2;
   	
   	private Transform bloodPrefab;
	private Transform bloodInstance;

	/// <summary>
	/// The front bar jumps to hp/maxHp (hp 75 of 100 gives 0.75), while the back bar eases down
	/// toward it each frame unless canHp02 is false.
	/// </summary>
	public virtual void HpBarCtrl ()
	{
		if(hp!=oldHp)
		{
			hpBar01.Value=hp*1.0f/maxHp;
			oldHp=hp;
		}
		
		if(hpBar02.Value>hpBar01.Value)
		{
		if(canHp02)
		{
			// The target sits 0.003 below the front bar, so the lerp actually crosses it and the >
			// test ends the easing. At 60 fps, each frame closes about 9% of the gap (5.5/60).
			hpBar02.Value=Mathf.Lerp(hpBar02.Value,hpBar01.Value-0.003f,Time.deltaTime*5.5f);
		}
		}
	}

	/// <summary>
	/// DamageText and DamageTextCri stop and restart this by name, so a stream of hits keeps the
	/// back bar frozen until 0.35 s after the last one.
	/// </summary>
	public virtual IEnumerator YieldHp ()	
	{
		canHp02=false;
		yield return new WaitForSeconds(0.35f);
		canHp02=true;
	}

	/// <summary>
	/// Caches this object's components and the scene controllers. Objects tagged CameraRoot,
	/// GameLogic, PublicAudio and Audio must exist when this loads, because FindWithTag returns
	/// null otherwise and the GetComponent call then throws.
	/// </summary>
	public virtual void Awake ()
	{
		thisTrans=(Transform)GetComponent(typeof(Transform));
		moveAnim=(Animation)GetComponent(typeof(Animation));
		
		moveCtrl=transform.Find("BossAnim/Root/MoveCtrl");
		
		cameraCtrl = (CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
		gl= (GameLogic)GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic));
		
		publicAudio = (AudioController)GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController));
		thisAudio = (AudioController)GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
	}

	/// <summary>
	/// Looks up effect prefabs by name in the PublicPool and GamePool pools, so those pools must
	/// already be registered with PoolManager.
	/// </summary>
	public virtual void Start()
	{
		damagePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["DamageText"];
		flashPrefab= PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlash"];
		flashPrefabNew= PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
		bloodPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["BloodAnim"];
		
		bigWaterEfx01Prefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BigWaterEfx01"];
		bigWaterEfx02Prefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BigWaterEfx02"];
		bigWaterEfx03Prefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BigWaterEfx03"];
		marvelPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["EaterFishMarvel"];
		callEfxPrefab=PathologicalGames.PoolManager.Pools["GamePool"].prefabs["CallEfx"];
		
		bombExpPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BombExp"];		
		magicGlowPrefab= PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["MagicGlow"];
		
		playerTrans=(Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));

		// maxHp takes the inspector hp. It must be positive, because HpBarCtrl divides by it.
		maxHp=hp;
	}

	public virtual void Update()
	{
		HpBarCtrl();
		
		if(ai){AI();}
	}

	/// <summary>
	/// A scripted jump from a fixed x. The two waits add up to 0.7 s, matching Jump's landing
	/// splash timing. SlowMotionCut reaches the player after cutSlowMotionTime; for example, 0.3 s
	/// leaves a second wait of 0.4 s.
	/// </summary>
	public virtual IEnumerator CutJump ()	
	{
		thisTrans.position=new Vector3(1.152223f,thisTrans.position.y,thisTrans.position.z);
		
		moveAnim.Play("CutJump");
		thisAnim.Play("Jump");
		
		AudioController.Play("WaterBigJump");
		AudioController.Play("BossCall");

		cameraCtrl.Shake04();

		gl.gameObject.SendMessage("BoatShake01",SendMessageOptions.DontRequireReceiver);
		
		bigWaterEfx01Instance=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bigWaterEfx01Prefab,new Vector3(thisTrans.position.x,0.371f,-0.636f),Quaternion.Euler(35,0,0));
		// The int overload returns 1 or 2, so the splash is mirrored half the time.
		int r = Random.Range(1, 3);
          if (r == 1) {  bigWaterEfx01Instance.localScale=Vector3.Scale(bigWaterEfx01Instance.localScale,new Vector3(-1,1,1));       }

		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(bigWaterEfx01Instance,0.8f);
		
		bigWaterEfx02Instance=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bigWaterEfx02Prefab,new Vector3(thisTrans.position.x,0.371f,-0.636f),Quaternion.Euler(35,0,0));
		// Here the second splash always gets a negative x scale, whereas Jump picks the sign from
		// facing.
		bigWaterEfx02Instance.localScale=new Vector3(-0.2539572f,bigWaterEfx02Instance.localScale.y,bigWaterEfx02Instance.localScale.z);
		
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(bigWaterEfx02Instance,0.93f);
		
		// This pause sets when the player's slow-motion cut begins after takeoff.
		yield return new WaitForSeconds(cutSlowMotionTime);

		playerTrans.gameObject.SendMessage("SlowMotionCut", SendMessageOptions.DontRequireReceiver);

		yield return new WaitForSeconds(0.7f-cutSlowMotionTime);	

		bigWaterEfx01Instance=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bigWaterEfx01Prefab,new Vector3(thisTrans.position.x,0.371f,-0.636f),Quaternion.Euler(35,0,0));
		r = Random.Range(1, 3);
          if (r == 1) {  bigWaterEfx01Instance.localScale=Vector3.Scale(bigWaterEfx01Instance.localScale,new Vector3(-1,1,1));       }

		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(bigWaterEfx01Instance,0.8f);

		cameraCtrl.Shake04();
		
		gl.gameObject.SendMessage("BoatShake02",SendMessageOptions.DontRequireReceiver);
		
		AudioController.Play("WaterBigJump");
	}

	/// <summary>
	/// The intro. After 0.6 s the boss surfaces at x = 0.768 with shake, splash and ComeOutWater,
	/// then idles for 0.6 s before ai turns on.
	/// </summary>
	public virtual IEnumerator BossStart ()
	{
		AudioController.Play("WaterOut");
		
		yield return new WaitForSeconds(0.6f);
		
		thisTrans.position=new Vector3(0.768f,thisTrans.position.y,thisTrans.position.z);

		cameraCtrl.Shake04();
		gl.gameObject.SendMessage("BoatShake01",SendMessageOptions.DontRequireReceiver);
		
		bigWaterEfx01Instance=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bigWaterEfx01Prefab,new Vector3(thisTrans.position.x,0.371f,-0.636f),Quaternion.Euler(35,0,0));
		int r = Random.Range(1, 3);
          if (r == 1) {  bigWaterEfx01Instance.localScale=Vector3.Scale(bigWaterEfx01Instance.localScale,new Vector3(-1,1,1));       }

		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(bigWaterEfx01Instance,0.8f);
		
		thisAnim.Play("ComeOutWater");
		
		yield return new WaitForSeconds(0.6f);
		
		thisAnim.Play("Idle");
		thisAnim.Play("IdleShake");
		
		ai=true;
	}
	
	/// <summary>
	/// Turns to face the player before jumping. A boss at or left of the player gets a negative
	/// scale, which AI turns into movement toward +x, toward the player.
	/// </summary>
	public virtual IEnumerator Jump()
	{
		if(thisTrans.position.x<=playerTrans.position.x)
		{thisAnimTrans.localScale=new Vector3(-0.0007343279f,thisAnimTrans.localScale.y,thisAnimTrans.localScale.z);}
		else
		{thisAnimTrans.localScale=new Vector3(0.0007343279f,thisAnimTrans.localScale.y,thisAnimTrans.localScale.z);}
		
		thisAnim.Stop();
		thisAnim.Play("Jump");
		
		AudioController.Play("WaterBigJump");
		AudioController.Play("BossAttack");
		
		// For the airborne window the boss moves via AI and sits on layer 9. The end of this
		// coroutine restores layer 14 and clears jumpping.
		jumpping=true;	
		gameObject.layer=9;
			
		cameraCtrl.Shake04();
		gl.gameObject.SendMessage("BoatShake01",SendMessageOptions.DontRequireReceiver);
		
		bigWaterEfx01Instance=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bigWaterEfx01Prefab,new Vector3(thisTrans.position.x,0.371f,-0.636f),Quaternion.Euler(35,0,0));
		int r = Random.Range(1, 3);
          if (r == 1) {  bigWaterEfx01Instance.localScale=Vector3.Scale(bigWaterEfx01Instance.localScale,new Vector3(-1,1,1));       }			
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(bigWaterEfx01Instance,0.8f);
		
   		bigWaterEfx02Instance=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bigWaterEfx02Prefab,new Vector3(thisTrans.position.x,0.371f,-0.636f),Quaternion.Euler(35,0,0));
   		// The second splash is mirrored to match the current facing.
   		if(thisAnimTrans.localScale.x<=0)
   		{bigWaterEfx02Instance.localScale=new Vector3(0.2539572f,bigWaterEfx02Instance.localScale.y,bigWaterEfx02Instance.localScale.z);}
   		else
   		{bigWaterEfx02Instance.localScale=new Vector3(-0.2539572f,bigWaterEfx02Instance.localScale.y,bigWaterEfx02Instance.localScale.z);}
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(bigWaterEfx02Instance,0.93f);	
		
		// Damage is cast once at takeoff, both ways. The landing does not cast.
		JumpCast();
		
		yield return new WaitForSeconds(0.7f);
		
   		bigWaterEfx01Instance=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bigWaterEfx01Prefab,new Vector3(thisTrans.position.x,0.371f,-0.636f),Quaternion.Euler(35,0,0));
		r = Random.Range(1, 3);
          if (r == 1) {  bigWaterEfx01Instance.localScale=Vector3.Scale(bigWaterEfx01Instance.localScale,new Vector3(-1,1,1));       }	

		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(bigWaterEfx01Instance,0.8f);
		
		cameraCtrl.Shake04();
		
		gl.gameObject.SendMessage("BoatShake02",SendMessageOptions.DontRequireReceiver);
		
		AudioController.Play("WaterBigJump");

		jumpping=false;	
		
		gameObject.layer=14;
	}

	/// <summary>
	/// Called each frame from Update once ai is on. It picks attacks, moves the boss during jump
	/// and rush animations, and spawns rush and call effects on timers.
	/// </summary>
	public virtual void AI()
	{		
		if(!attacking)
		{
			atkTime+=Time.deltaTime;
			if(atkTime>=atkTimeInterval)
			{					
				// A single roll r picks the attack. Below 0.25 gives JumpGroup, 0.25 to 0.5 gives
				// RushGroup, 0.5 to 0.7 gives JumpRushGroup, and the remaining 30% gives Call. For
				// example, r = 0.6 starts JumpRushGroup.
				float r=Random.value;
				if(r<0.7f)
				{
					float r2=Random.value;
					if(r<0.25f)
					{				
					// Groups are started by string name so Dead and ComeOutWaterDead can stop them
					// by the same name.
					StartCoroutine("JumpGroup");
					}
					else if((r>=0.25f)&&(r<0.5f))
					{
					StartCoroutine("RushGroup");
					}
					else 
					{
					StartCoroutine("JumpRushGroup");
					}
				}
				else
				{
				StartCoroutine("Call");
				}				
				atkTime=0;
				// The int overload yields 4 or 5. Counting resumes only after the group clears
				// attacking, so the gap runs from the end of the last attack.
				atkTimeInterval=Random.Range(4,6);
			}
		}
		
		if(jumpping)
		{
			if(thisAnimTrans.localScale.x<=0)
			{thisTrans.Translate(new Vector3(1,0,0)*Time.deltaTime*jumpMoveSpeed);}
			else
			{thisTrans.Translate(new Vector3(-1,0,0)*Time.deltaTime*jumpMoveSpeed);}
		}
		
		// During the RushR wind-up, speed comes from the animated MoveCtrl x scale times 0.3;
		// MoveCtrl x = 2 gives 0.6 units/s. With a positive MoveCtrl scale, the drift runs
		// opposite to the coming rush direction.
		if(thisAnim.IsPlaying("RushR"))
		{
			float c;
			if(thisAnimTrans.localScale.x<=0)
			{c=-(moveCtrl.localScale.x*0.3f);}
			else
			{c=moveCtrl.localScale.x*0.3f;}
			
			thisTrans.Translate(new Vector3(c,0,0)*Time.deltaTime);
		}
		
		if(thisAnim.IsPlaying("Rush"))
		{
			if(thisAnimTrans.localScale.x<=0)
			{thisTrans.Translate(new Vector3(1,0,0)*Time.deltaTime*rushMoveSpeed);}
			else
			{thisTrans.Translate(new Vector3(-1,0,0)*Time.deltaTime*rushMoveSpeed);}	
			
			rushShakeTime+=Time.deltaTime;
			if(rushShakeTime>=0.12f)
			{
				// The camera shakes only while the boss is inside -0.6 < x < 1.6, so it stays
				// still near the edges where rushes restart.
				if((thisTrans.position.x>-0.6f)&&(thisTrans.position.x<1.6f))
				{
				cameraCtrl.Shake();
				}
				rushShakeTime=0;
			}
			rushEfxTime+=Time.deltaTime;
			if(rushEfxTime>=0.12f)
			{
				// The trailing splash spawns 0.13 behind the boss, opposite to its move direction,
				// and is mirrored to match.
				if(thisAnimTrans.localScale.x<=0)
				{
				bigWaterEfx03Instance=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bigWaterEfx03Prefab,new Vector3(thisTrans.position.x-0.13f,0.258f,-0.475f),Quaternion.Euler(35,0,0));
				bigWaterEfx03Instance.localScale=new Vector3(0.2539572f,bigWaterEfx03Instance.localScale.y,bigWaterEfx03Instance.localScale.z);
				}
				else
				{
				bigWaterEfx03Instance=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bigWaterEfx03Prefab,new Vector3(thisTrans.position.x+0.13f,0.258f,-0.475f),Quaternion.Euler(35,0,0));
				bigWaterEfx03Instance.localScale=new Vector3(-0.2539572f,bigWaterEfx03Instance.localScale.y,bigWaterEfx03Instance.localScale.z);
				}
				// The rush casts every 0.12 s, so anything in its path can be hit several times
				// during one pass.
				RushCast();
				rushEfxTime=0;
				PathologicalGames.PoolManager.Pools["GamePool"].Despawn(bigWaterEfx03Instance,0.55f);
			}
		}
		
		if(thisAnim.IsPlaying("Call"))
		{
			callEfxTime+=Time.deltaTime;
			// A new call effect spawns each time the timer reaches the interval. Call presets the
			// timer, so the first effect spawns on the first frame.
			if(callEfxTime>=callEfxTimeInterval)
			{
				callEfxTime=0;
				callEfxInstance=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(callEfxPrefab,callEfxPos.position,Quaternion.Euler(35,0,0));
			}
		}
		
	}

	/// <summary>
	/// Timeline: 1 s wind-up, a jump, 2 s, then three rounds of warning, teleport and jump, each
	/// taking 1 s plus 2 s. That makes 12 s before attacking clears and the boss resurfaces.
	/// </summary>
	public virtual IEnumerator JumpGroup()	
	{
		attacking=true;
			thisAnim.Stop();
			thisAnim.Play("JumpR");
			AudioController.Play("BossAttackR");
			AudioController.Play("WaterBigJumpR");
			yield return new WaitForSeconds(1);
			StartCoroutine(Jump());
			yield return new WaitForSeconds(2);
			// ProcessHp* will not start Dead while Jump or Rush plays, so hp at or below zero is
			// caught here. ComeOutWaterDead then also stops this group by name.
			if(hp>0)
			{
			// sp is the player's x plus an offset within ±0.25, picked once per round. The three
			// markers at sp−0.1, sp and sp+0.1 and the teleport after the 1 s warning all use it.
			float sp=playerTrans.position.x+Random.Range(0.25f,-0.25f);
			marvelInstance=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(marvelPrefab,new Vector3(sp-0.1f,0.266f,-0.455f),Quaternion.Euler(35,0,0));
			marvelInstance=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(marvelPrefab,new Vector3(sp,0.266f,-0.455f),Quaternion.Euler(35,0,0));
			marvelInstance=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(marvelPrefab,new Vector3(sp+0.1f,0.266f,-0.455f),Quaternion.Euler(35,0,0));
			AudioController.Play("WaterBigJumpR");
			yield return new WaitForSeconds(1);
			thisTrans.position=new Vector3(sp,thisTrans.position.y,thisTrans.position.z);
			StartCoroutine(Jump());
			}
			else
			{StartCoroutine(ComeOutWaterDead());}
			yield return new WaitForSeconds(2);
			if(hp>0)
			{
			float sp=playerTrans.position.x+Random.Range(0.25f,-0.25f);
			marvelInstance=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(marvelPrefab,new Vector3(sp-0.1f,0.266f,-0.455f),Quaternion.Euler(35,0,0));
			marvelInstance=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(marvelPrefab,new Vector3(sp,0.266f,-0.455f),Quaternion.Euler(35,0,0));
			marvelInstance=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(marvelPrefab,new Vector3(sp+0.1f,0.266f,-0.455f),Quaternion.Euler(35,0,0));
			AudioController.Play("WaterBigJumpR");
			yield return new WaitForSeconds(1);
			thisTrans.position=new Vector3(sp,thisTrans.position.y,thisTrans.position.z);
			StartCoroutine(Jump());
			}
			else
			{StartCoroutine(ComeOutWaterDead());}
			yield return new WaitForSeconds(2);
			if(hp>0)
			{
			float sp=playerTrans.position.x+Random.Range(0.25f,-0.25f);
			marvelInstance=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(marvelPrefab,new Vector3(sp-0.1f,0.266f,-0.455f),Quaternion.Euler(35,0,0));
			marvelInstance=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(marvelPrefab,new Vector3(sp,0.266f,-0.455f),Quaternion.Euler(35,0,0));
			marvelInstance=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(marvelPrefab,new Vector3(sp+0.1f,0.266f,-0.455f),Quaternion.Euler(35,0,0));
			AudioController.Play("WaterBigJumpR");
			yield return new WaitForSeconds(1);
			thisTrans.position=new Vector3(sp,thisTrans.position.y,thisTrans.position.z);
			StartCoroutine(Jump());
			}
			else
			{StartCoroutine(ComeOutWaterDead());}
			yield return new WaitForSeconds(2);
		// attacking is cleared before the boss resurfaces, so AI's 4 to 5 s countdown overlaps
		// ComeOutWater.
		attacking=false;
		if(hp>0)
		{StartCoroutine(ComeOutWater());}
		else
		{StartCoroutine(ComeOutWaterDead());}
	}

	/// <summary>
	/// Timeline: layer 9, 1 s RushR wind-up, then Rush. Three times at 2.3 s intervals the boss
	/// reappears at the far edge facing back, then 3 s pass, for 10.9 s in total.
	/// </summary>
	public virtual IEnumerator RushGroup()	
	{
		attacking=true;
		
		gameObject.layer=9;
			thisAnim.Stop();
			thisAnim.Play("IdleShake");
			thisAnim.Play("RushR");
			AudioController.Play("BossAttackR");
			AudioController.Play("WaterBigJumpR");
			yield return new WaitForSeconds(1);
			thisAnim.Stop();
			thisAnim.Play("Rush");
			AudioController.Play("BossCall");
			AudioController.Play("WaterRush");
			yield return new WaitForSeconds(2.3f);
			if(hp>0)
			{
			// A boss that was moving +x (scale ≤ 0) is flipped positive and placed at x = 1.78 to
			// run toward −x. Otherwise it is placed at x = −0.77 facing +x. Rush keeps playing, so
			// AI keeps it moving.
			if(thisAnimTrans.localScale.x<=0)
			{
			thisAnimTrans.localScale=new Vector3(0.0007343279f,thisAnimTrans.localScale.y,thisAnimTrans.localScale.z);
			thisTrans.position=new Vector3(1.78f,thisTrans.position.y,thisTrans.position.z);
			}
			else
			{
			thisAnimTrans.localScale=new Vector3(-0.0007343279f,thisAnimTrans.localScale.y,thisAnimTrans.localScale.z);
			thisTrans.position=new Vector3(-0.77f,thisTrans.position.y,thisTrans.position.z);
			}
			AudioController.Play("WaterRush");
			// The extra roar plays on half the passes.
			float sp=Random.value;
			if(sp>=0.5f)
			{
			AudioController.Play("BossCall");
			}
			}
			else
			{StartCoroutine(ComeOutWaterDead());}
			yield return new WaitForSeconds(2.3f);
			if(hp>0)
			{
			if(thisAnimTrans.localScale.x<=0)
			{
			thisAnimTrans.localScale=new Vector3(0.0007343279f,thisAnimTrans.localScale.y,thisAnimTrans.localScale.z);
			thisTrans.position=new Vector3(1.78f,thisTrans.position.y,thisTrans.position.z);
			}
			else
			{
			thisAnimTrans.localScale=new Vector3(-0.0007343279f,thisAnimTrans.localScale.y,thisAnimTrans.localScale.z);
			thisTrans.position=new Vector3(-0.77f,thisTrans.position.y,thisTrans.position.z);
			}
			AudioController.Play("WaterRush");
			float sp=Random.value;
			if(sp>=0.5f)
			{
			AudioController.Play("BossCall");
			}
			}
			else
			{StartCoroutine(ComeOutWaterDead());}
			yield return new WaitForSeconds(2.3f);
			if(hp>0)
			{
			if(thisAnimTrans.localScale.x<=0)
			{
			thisAnimTrans.localScale=new Vector3(0.0007343279f,thisAnimTrans.localScale.y,thisAnimTrans.localScale.z);
			thisTrans.position=new Vector3(1.78f,thisTrans.position.y,thisTrans.position.z);
			}
			else
			{
			thisAnimTrans.localScale=new Vector3(-0.0007343279f,thisAnimTrans.localScale.y,thisAnimTrans.localScale.z);
			thisTrans.position=new Vector3(-0.77f,thisTrans.position.y,thisTrans.position.z);
			}
			AudioController.Play("WaterRush");
			float sp=Random.value;
			if(sp>=0.5f)
			{
			AudioController.Play("BossCall");
			}
			}
			else
			{StartCoroutine(ComeOutWaterDead());}
			yield return new WaitForSeconds(3);
		attacking=false;
		if(hp>0)
		{StartCoroutine(ComeOutWater());}
		else
		{StartCoroutine(ComeOutWaterDead());}
	}	

	/// <summary>
	/// Timeline: 1 s wind-up, one jump, then four JumpOrRush steps 2.5 s apart and a final 3 s, for
	/// 14 s in total.
	/// </summary>
	public virtual IEnumerator JumpRushGroup()	
	{
		attacking=true;
			thisAnim.Stop();
			thisAnim.Play("JumpR");
			AudioController.Play("BossAttackR");
			AudioController.Play("WaterBigJumpR");
			yield return new WaitForSeconds(1);
			StartCoroutine(Jump());
			yield return new WaitForSeconds(2.5f);
			StartCoroutine(JumpOrRush());
			yield return new WaitForSeconds(2.5f);
			StartCoroutine(JumpOrRush());
			yield return new WaitForSeconds(2.5f);
			StartCoroutine(JumpOrRush());
			yield return new WaitForSeconds(2.5f);
			StartCoroutine(JumpOrRush());
			yield return new WaitForSeconds(3);
		attacking=false;
		if(hp>0)
		{StartCoroutine(ComeOutWater());}
		else
		{StartCoroutine(ComeOutWaterDead());}
	}

	/// <summary>
	/// Each step is a coin flip. One branch does a warned jump round like JumpGroup's, and the
	/// other restarts a rush from the far edge without the RushR wind-up. This step is started from
	/// an enumerator, not by name, so it relies on its own hp checks to divert a dead boss to
	/// ComeOutWaterDead.
	/// </summary>
	public virtual IEnumerator JumpOrRush()	
	{
		float r=Random.value;
		if(r<0.5f)
		{
			if(hp>0)
			{
			float sp=playerTrans.position.x+Random.Range(0.25f,-0.25f);
			marvelInstance=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(marvelPrefab,new Vector3(sp-0.1f,0.266f,-0.455f),Quaternion.Euler(35,0,0));
			marvelInstance=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(marvelPrefab,new Vector3(sp,0.266f,-0.455f),Quaternion.Euler(35,0,0));
			marvelInstance=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(marvelPrefab,new Vector3(sp+0.1f,0.266f,-0.455f),Quaternion.Euler(35,0,0));
			AudioController.Play("WaterBigJumpR");
			yield return new WaitForSeconds(1);
			thisTrans.position=new Vector3(sp,thisTrans.position.y,thisTrans.position.z);
			StartCoroutine(Jump());
			}
			else
			{StartCoroutine(ComeOutWaterDead());}
		}
		else
		{
			if(hp>0)
			{
			// In the rush branch the flip and edge placement match RushGroup's passes. Stop()
			// clears the previous animation before Rush starts.
			gameObject.layer=9;
				if(thisAnimTrans.localScale.x<=0)
				{
				thisAnimTrans.localScale=new Vector3(0.0007343279f,thisAnimTrans.localScale.y,thisAnimTrans.localScale.z);
				thisTrans.position=new Vector3(1.78f,thisTrans.position.y,thisTrans.position.z);
				}
				else
				{
				thisAnimTrans.localScale=new Vector3(-0.0007343279f,thisAnimTrans.localScale.y,thisAnimTrans.localScale.z);
				thisTrans.position=new Vector3(-0.77f,thisTrans.position.y,thisTrans.position.z);
				}
			thisAnim.Stop();
			thisAnim.Play("Rush");
			AudioController.Play("WaterRush");
			float sp=Random.value;
			if(sp>=0.5f)
			{
			AudioController.Play("BossCall");
			}
			}
			else
			{StartCoroutine(ComeOutWaterDead());}
		}
	}

	/// <summary>
	/// Holds attacking for callDurTime with the Call animation on layer 9. The BossCallTrue and
	/// BossCallFalse messages to GameLogic bracket the call, while AI spawns the effects.
	/// </summary>
	public virtual IEnumerator Call()	
	{
		attacking=true;
			gameObject.layer=9;
			// Presetting the timer to the interval makes the first call effect spawn on the next
			// AI frame.
			callEfxTime=callEfxTimeInterval;
			thisAnim.Play("Call");
			gl.gameObject.SendMessage("BossCallTrue", SendMessageOptions.DontRequireReceiver);
			AudioController.Play("BossCall");
			singSfx=AudioController.Play("BossSing");
			yield return new WaitForSeconds(callDurTime);
			gl.gameObject.SendMessage("BossCallFalse", SendMessageOptions.DontRequireReceiver);
			thisAnim.Stop();
			thisAnim.Play("Idle");
			thisAnim.Play("IdleShake");
		attacking=false;		
	}

	/// <summary>
	/// Two sphere casts of radius 0.2 start at the boss's x and z at a fixed height and reach
	/// atkRange each way. Colliders hit toward +x get ProcessHpOnceL, and those toward −x get
	/// ProcessHpOnceR, each with 6 or 7 (the int overload excludes 8).
	/// </summary>
	public virtual void JumpCast()	
	{
		hits = Physics.SphereCastAll(
		new Vector3(thisTrans.position.x,
		0.2981766f,
		thisTrans.position.z),
		0.2f,
		new Vector3(1,0,0),
		atkRange,
		hitMask.value);
		
		// Drawn for 1 s and visible only in the editor's Scene view.
		Debug.DrawLine (new Vector3(thisTrans.position.x,0.2981766f,thisTrans.position.z),
		new Vector3(thisTrans.position.x,0.2981766f,thisTrans.position.z)+new Vector3(atkRange,0,0),
		Color.green,1);
		
		for (int i=0;i<hits.Length;i++)
    	{
    	hit = hits[i];
    	hit.collider.SendMessage("ProcessHpOnceL", Random.Range(6,8),SendMessageOptions.DontRequireReceiver);
    	}
    	
		hits02 = Physics.SphereCastAll(
		new Vector3(thisTrans.position.x,
		0.2981766f,
		thisTrans.position.z),
		0.2f,
		new Vector3(-1,0,0),
		atkRange,
		hitMask.value);
		
		Debug.DrawLine (new Vector3(thisTrans.position.x,0.2981766f,thisTrans.position.z),
		new Vector3(thisTrans.position.x,0.2981766f,thisTrans.position.z)+new Vector3(-atkRange,0,0),
		Color.green,1);
		
		for (int i=0;i<hits02.Length;i++)
    	{
    	hit02 = hits02[i];
    	hit02.collider.SendMessage("ProcessHpOnceR", Random.Range(6,8),SendMessageOptions.DontRequireReceiver);
    	}
	}

	/// <summary>
	/// One narrower cast in the facing direction, radius 0.11 and 60% of atkRange; for example,
	/// atkRange 1 reaches 0.6. A negative scale casts toward +x with ProcessHpCutterL, otherwise
	/// toward −x with ProcessHpCutterR.
	/// </summary>
	public virtual void RushCast()	
	{
		if(thisAnimTrans.localScale.x<0)		
		{
		hits = Physics.SphereCastAll(
		new Vector3(thisTrans.position.x,
		0.2981766f,
		thisTrans.position.z),
		0.11f,
		new Vector3(1,0,0),
		atkRange*0.6f,
		hitMask.value);
		
		Debug.DrawLine (new Vector3(thisTrans.position.x,0.2981766f,thisTrans.position.z),
		new Vector3(thisTrans.position.x,0.2981766f,thisTrans.position.z)+new Vector3(atkRange,0,0),
		Color.green,1);
		
		for (int i=0;i<hits.Length;i++)
    	{
    	hit = hits[i];
    	hit.collider.SendMessage("ProcessHpCutterL", Random.Range(6,8),SendMessageOptions.DontRequireReceiver);
    	}
    	}
    	else
    	{
    	hits = Physics.SphereCastAll(
		new Vector3(thisTrans.position.x,
		0.2981766f,
		thisTrans.position.z),
		0.11f,
		new Vector3(-1,0,0),
		atkRange*0.6f,
		hitMask.value);
		
		Debug.DrawLine (new Vector3(thisTrans.position.x,0.2981766f,thisTrans.position.z),
		new Vector3(thisTrans.position.x,0.2981766f,thisTrans.position.z)+new Vector3(-atkRange,0,0),
		Color.green,1);
		
		for (int i=0;i<hits.Length;i++)
    	{
    	hit = hits[i];
    	hit.collider.SendMessage("ProcessHpCutterR", Random.Range(6,8),SendMessageOptions.DontRequireReceiver);
    	}
    	}
	}
	/// <summary>
	/// Run after each group. Half the time the boss surfaces at x = 0.104 facing +x, otherwise at
	/// 0.768 facing −x. It is left on layer 9 and idles after 0.6 s.
	/// </summary>
	public virtual IEnumerator ComeOutWater()
	{
		AudioController.Play("WaterOut");
		
		yield return new WaitForSeconds(0.6f);
		
		float sp=Random.value;
		if(sp<=0.5f)
		{thisTrans.position=new Vector3(0.104f,thisTrans.position.y,thisTrans.position.z);thisAnimTrans.localScale=new Vector3(-0.0007343279f,thisAnimTrans.localScale.y,thisAnimTrans.localScale.z);}
		else
		{thisTrans.position=new Vector3(0.768f,thisTrans.position.y,thisTrans.position.z);thisAnimTrans.localScale=new Vector3(0.0007343279f,thisAnimTrans.localScale.y,thisAnimTrans.localScale.z);}

		cameraCtrl.Shake04();
		gl.gameObject.SendMessage("BoatShake01",SendMessageOptions.DontRequireReceiver);
		
		bigWaterEfx01Instance=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bigWaterEfx01Prefab,new Vector3(thisTrans.position.x,0.371f,-0.636f),Quaternion.Euler(35,0,0));
		int r = Random.Range(1, 3);
          if (r == 1) {  bigWaterEfx01Instance.localScale=Vector3.Scale(bigWaterEfx01Instance.localScale,new Vector3(-1,1,1));       }
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(bigWaterEfx01Instance,0.8f);
		
		thisAnim.Play("ComeOutWater");
		gameObject.layer=9;
		yield return new WaitForSeconds(0.6f);
		
		thisAnim.Play("Idle");
		thisAnim.Play("IdleShake");

	}

	/// <summary>
	/// Death in place. It stops the named groups (not Jump, JumpOrRush or ComeOutWater), saves
	/// progress, ends any call, plays the death animations, stops the singing clip and starts the
	/// explosion sequence. After 7.13 s it moves the boss to x = 2 and sends BossBarOut.
	/// </summary>
	public virtual IEnumerator Dead()
	{
		ai=false;
		firstDead=false;
		
		StopCoroutine("JumpGroup");
		StopCoroutine("RushGroup");
		StopCoroutine("JumpRushGroup");
		StopCoroutine("Call");
		
		gameObject.layer=14;
		
		gl.gameObject.SendMessage("SaveStageProgress", SendMessageOptions.DontRequireReceiver);
		gl.gameObject.SendMessage("BossCallFalse", SendMessageOptions.DontRequireReceiver);
		
		thisAnim.Stop();
		thisAnim.Play("Dead");
		moveAnim.Play("DeadDown");
		
		if(singSfx!=null){singSfx.Stop();}
		
		StartCoroutine(DeadBombExp());
		
		yield return new WaitForSeconds(7.13f);
		
		thisTrans.position=new Vector3(2,thisTrans.position.y,thisTrans.position.z);

		gl.gameObject.SendMessage("BossBarOut", SendMessageOptions.DontRequireReceiver);
		
	}
	/// <summary>
	/// The same death as Dead, but the boss first resurfaces at one of ComeOutWater's two spots and
	/// plays DeadOutWater for 0.4 s. The group coroutines start it when hp ran out during a jump or
	/// rush.
	/// </summary>
	public virtual IEnumerator ComeOutWaterDead()	
	{
		ai=false;
		firstDead=false;
		
		StopCoroutine("JumpGroup");
		StopCoroutine("RushGroup");
		StopCoroutine("JumpRushGroup");
		StopCoroutine("Call");
		
		gameObject.layer=14;
		
		gl.gameObject.SendMessage("SaveStageProgress", SendMessageOptions.DontRequireReceiver);
		gl.gameObject.SendMessage("BossCallFalse", SendMessageOptions.DontRequireReceiver);
		
		AudioController.Play("WaterOut");
		
		yield return new WaitForSeconds(0.6f);
		
		float sp=Random.value;
		if(sp<=0.5f)
		{thisTrans.position=new Vector3(0.104f,thisTrans.position.y,thisTrans.position.z);thisAnimTrans.localScale=new Vector3(-0.0007343279f,thisAnimTrans.localScale.y,thisAnimTrans.localScale.z);}
		else
		{thisTrans.position=new Vector3(0.768f,thisTrans.position.y,thisTrans.position.z);thisAnimTrans.localScale=new Vector3(0.0007343279f,thisAnimTrans.localScale.y,thisAnimTrans.localScale.z);}

		cameraCtrl.Shake04();
		gl.gameObject.SendMessage("BoatShake01",SendMessageOptions.DontRequireReceiver);
		
		bigWaterEfx01Instance=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bigWaterEfx01Prefab,new Vector3(thisTrans.position.x,0.371f,-0.636f),Quaternion.Euler(35,0,0));
		int r = Random.Range(1, 3);
          if (r == 1) {  bigWaterEfx01Instance.localScale=Vector3.Scale(bigWaterEfx01Instance.localScale,new Vector3(-1,1,1));       }
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(bigWaterEfx01Instance,0.8f);
		
		thisAnim.Stop();
		thisAnim.Play("DeadOutWater");
		
		yield return new WaitForSeconds(0.4f);
		
		thisAnim.Stop();
		thisAnim.Play("Dead");
		moveAnim.Play("DeadDown");
		
		if(singSfx!=null){singSfx.Stop();}
		
		StartCoroutine(DeadBombExp());
	
		yield return new WaitForSeconds(7.13f);

		gl.gameObject.SendMessage("BossBarOut", SendMessageOptions.DontRequireReceiver);
		thisTrans.position=new Vector3(2,thisTrans.position.y,thisTrans.position.z);
	}

	/// <summary>
	/// Runs 1.5 s into the death sequence and does nothing if gl.usedProps is set. A missing save
	/// key counts as 0. Saving 1 means trophy hint 37 is shown only the first time.
	/// </summary>
	public virtual IEnumerator BossTrophy ()	
	{
		yield	 return new WaitForSeconds(1.5f);
		
		if(!gl.usedProps)
		{	
		int bossTrophy;
		if(ES2.Exists("FishBossTrophy")){bossTrophy=ES2.Load<int>("FishBossTrophy");}
		else{bossTrophy=0;}
		if(bossTrophy!=1)
		{
		ES2.Save(1,"FishBossTrophy");
		gl.ShowTrophyHint(37);
		}	
		}
	}

	/// <summary>
	/// Disables control and UI, targets the camera on the boss and starts scoring. It then sets off
	/// 18 explosions: three 0.3 s apart, then 0.2 s apart, with ScreenFlash04 in between. The last
	/// one comes with BossBarOut and ScreenFlash03 at 3.7 s, and ScoreStart follows at 5.2 s, while
	/// the calling death coroutine waits its 7.13 s.
	/// </summary>
	public virtual IEnumerator DeadBombExp ()	
	{
		gl.gameObject.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);
		gl.gameObject.SendMessage("UIOut", SendMessageOptions.DontRequireReceiver);
		gl.gameObject.SendMessage("ChangeCameraTargetBoss", SendMessageOptions.DontRequireReceiver);
		gl.gameObject.SendMessage("Score", SendMessageOptions.DontRequireReceiver);
		gl.gameObject.SendMessage("KOBG", SendMessageOptions.DontRequireReceiver);
		AudioController.Play("KO");
		StartCoroutine(BossTrophy());
		AudioController.Play("BossDead1");
		BombExp();
		yield return new WaitForSeconds(0.3f);
		BombExp();
		yield return new WaitForSeconds(0.3f);
		BombExp();
		yield return new WaitForSeconds(0.3f);
		gl.ScreenFlash04();
		BombExp();
		yield return new WaitForSeconds(0.2f);
		BombExp();
		yield return new WaitForSeconds(0.2f);
		BombExp();
		yield return new WaitForSeconds(0.2f);
		gl.ScreenFlash04();
		BombExp();
		yield return new WaitForSeconds(0.2f);
		BombExp();
		yield return new WaitForSeconds(0.2f);
		BombExp();
		yield return new WaitForSeconds(0.2f);
		BombExp();
		yield return new WaitForSeconds(0.2f);
		gl.ScreenFlash04();
		BombExp();
		yield return new WaitForSeconds(0.2f);
		BombExp();
		yield return new WaitForSeconds(0.2f);
		BombExp();
		yield return new WaitForSeconds(0.2f);
		gl.ScreenFlash04();
		BombExp();
		yield return new WaitForSeconds(0.2f);
		BombExp();
		yield return new WaitForSeconds(0.2f);
		BombExp();
		yield return new WaitForSeconds(0.2f);
		BombExp();
		yield return new WaitForSeconds(0.2f);
		gl.gameObject.SendMessage("BossBarOut", SendMessageOptions.DontRequireReceiver);
		gl.ScreenFlash03();
		BombExp();
		AudioController.Play("BossDead2");
		yield return new WaitForSeconds(1.5f);
		gl.gameObject.SendMessage("ScoreStart", SendMessageOptions.DontRequireReceiver);		
	}

	/// <summary>
	/// The blast is centred on the animated body with a random x offset of ±0.2 and a y offset of
	/// −0.2 to +0.1. The glow sits 0.14 higher and slightly nearer the camera, and each blast
	/// shakes the camera.
	/// </summary>
	public virtual void BombExp ()	
	{
		float randomResultX=thisAnimTrans.position.x+Random.Range(-0.2f,0.2f);
		float randomResultY=thisAnimTrans.position.y+Random.Range(-0.2f,0.1f);
		float randomResultZ=thisAnimTrans.position.z;
		AudioController.Play("BombExp");
		bombExpInstance=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bombExpPrefab,
			new Vector3(randomResultX,
			randomResultY-0.015f,
			randomResultZ+0.09f),Quaternion.Euler(0,0,0));
			
		magicGlowInstance=PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab,
			new Vector3(randomResultX,
			randomResultY+0.14f,
			randomResultZ-0.05f),Quaternion.Euler(35,0,0));
		magicGlowInstance.SendMessage("FireColor", SendMessageOptions.DontRequireReceiver);
		
		// Returns 0 or 1, so half the blasts are mirrored.
		int r = Random.Range(0, 2);
		if(r==0)
		{
		bombExpInstance.localScale=new Vector3(1,bombExpInstance.localScale.y,bombExpInstance.localScale.z);
		}
		else
		{
		bombExpInstance.localScale=new Vector3(-1,bombExpInstance.localScale.y,bombExpInstance.localScale.z);
		}
			
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(bombExpInstance,1.111111f);
		
		cameraCtrl.Shake04();
        }

	/// <summary>
	/// The ProcessHpAir and ProcessHpFall variants below are identical to this one. Each hit
	/// restarts GameLogic's HitIncrease by name, rolls a crit, shows the number, lowers hp and may
	/// start Dead.
	/// </summary>
	public virtual void ProcessHp(int damage)	
	{		
		gl.StopCoroutine("HitIncrease");
	gl.StartCoroutine("HitIncrease", 1);
	
		cri = Random.value;
		// The hit is a crit when the roll is under gl.criRate; a criRate of 0.1 crits about one
		// hit in ten.
		if(cri < gl.criRate)
        {    
        	dmg = (int)(damage * criBuffer);	
        	DamageTextCri(dmg);
        }
		else
        {	
        	dmg = damage;
        	DamageText(dmg);
        }

		// hp is subtracted only while positive, so one hit can push it below zero but later hits
		// leave it there. For example, hp 5 hit for 14 becomes −9.
		if(hp>0){hp-=dmg;}
        	           
		if(hp>0)
		{
		StopCoroutine("ApplyDamage");
		// The value passed is the raw damage, before the crit multiplier.
		StartCoroutine("ApplyDamage", damage);
		}

		// Death waits while Jump or Rush plays. In that case the group coroutines' hp checks start
		// ComeOutWaterDead later, and firstDead keeps Dead from starting twice.
		if(firstDead&&(hp<=0)&&(!thisAnim.IsPlaying("Jump"))&&(!thisAnim.IsPlaying("Rush")))
		{StartCoroutine(Dead());}
		
		SoundFX();
	}

	public virtual void ProcessHpAir(int damage)	
	{		
		gl.StopCoroutine("HitIncrease");
	gl.StartCoroutine("HitIncrease", 1);
	
		cri = Random.value;
		if(cri < gl.criRate)
        {    
        	dmg = (int)(damage * criBuffer);	
        	DamageTextCri(dmg);
        }
		else
        {	
        	dmg = damage;
        	DamageText(dmg);
        }

		if(hp>0){hp-=dmg;}
        	           
		if(hp>0)
		{
		StopCoroutine("ApplyDamage");
		StartCoroutine("ApplyDamage", damage);
		}

		if(firstDead&&(hp<=0)&&(!thisAnim.IsPlaying("Jump"))&&(!thisAnim.IsPlaying("Rush")))
		{StartCoroutine(Dead());}
		
		SoundFX();
	}

	public virtual void ProcessHpFall(int damage)	
	{		
		gl.StopCoroutine("HitIncrease");
	gl.StartCoroutine("HitIncrease", 1);
	
		cri = Random.value;
		if(cri < gl.criRate)
        {    
        	dmg = (int)(damage * criBuffer);	
        	DamageTextCri(dmg);
        }
		else
        {	
        	dmg = damage;
        	DamageText(dmg);
        }

		if(hp>0){hp-=dmg;}
        	           
		if(hp>0)
		{
		StopCoroutine("ApplyDamage");
		StartCoroutine("ApplyDamage", damage);
		}

		if(firstDead&&(hp<=0)&&(!thisAnim.IsPlaying("Jump"))&&(!thisAnim.IsPlaying("Rush")))
		{StartCoroutine(Dead());}
		
		SoundFX();
	}

	/// <summary>
	/// No crit roll and no hit sound. The damage is shown and subtracted as given.
	/// </summary>
	public virtual void ProcessHpAdd(int damage)	
	{		
		gl.StopCoroutine("HitIncrease");
		gl.StartCoroutine("HitIncrease", 1);
	
		DamageText(damage);

		if(hp>0){hp-=damage;}
		
		if(firstDead&&(hp<=0)&&(!thisAnim.IsPlaying("Jump"))&&(!thisAnim.IsPlaying("Rush")))
		{StartCoroutine(Dead());}
	}	

	/// <summary>
	/// No crit roll, but the hit sound plays. IceHurt routes here.
	/// </summary>
	public virtual void ProcessHpFreeze(int damage)	
	{		
		gl.StopCoroutine("HitIncrease");
	gl.StartCoroutine("HitIncrease", 1);
	
		DamageText(damage);

		if(hp>0){hp-=damage;}
	
		if(firstDead&&(hp<=0)&&(!thisAnim.IsPlaying("Jump"))&&(!thisAnim.IsPlaying("Rush")))
		{StartCoroutine(Dead());}
		
		SoundFX();
	}	

	/// <summary>
	/// No crit roll and no hit sound. Electric routes here.
	/// </summary>
	public virtual void ProcessHpElectric(int damage)	
	{		
		gl.StopCoroutine("HitIncrease");
	gl.StartCoroutine("HitIncrease", 1);
	
		DamageText(damage);

		if(hp>0){hp-=damage;}
		
		if(firstDead&&(hp<=0)&&(!thisAnim.IsPlaying("Jump"))&&(!thisAnim.IsPlaying("Rush")))
		{StartCoroutine(Dead());}
	}

	public virtual void Electric(int damage){ProcessHpElectric(damage);}

	public virtual void IceHurt(int damage){ProcessHpFreeze(damage);}

	/// <summary>
	/// These three bodies are empty, so the messages are accepted and nothing happens.
	/// </summary>
	public virtual void ApplyDamage (float damage)	
	{
		
	}

	public virtual void ApplyDamageFall (float damage)	
	{
		
	}
	
	public virtual void ApplyDamageFallDead (float damage)	
	{
		
	}
	
	/// <summary>
	/// Spawns the number at the jittered point, raised along the body's rotation, and despawns it
	/// after 0.7 s. It restarts YieldHp, spawns two flashes that despawn after 0.4166667 s and 0.16
	/// s, and gives blood a 40% chance.
	/// </summary>
	public virtual void DamageText(int damage)
	{
		// The argument order does not matter; the jitter lands within ±0.07 in x and ±0.02 in y.
		p=Random.Range(0.07f,-0.07f);	
        p2=Random.Range(0.02f,-0.02f);
        damageInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(damagePrefab, thisTrans.position+new Vector3(p,p2,-0.263f)+(thisAnimTrans.rotation*new Vector3(0,0.2f,-0.01f)), thisAnimTrans.rotation);
		if(damageInstance != null)
	    {
	    	gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
      		textMesh = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
      		textMesh.text = damage.ToString();
      		textMesh.Commit();
      		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(damageInstance, 0.7f);
      	}
      	
      	StopCoroutine("YieldHp");
		StartCoroutine("YieldHp");
		
		flashInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefab, thisTrans.position+new Vector3(p,p2,-0.263f)+new Vector3(0,0.1f,0), Quaternion.Euler(0,0,0));
        flashInstanceNew = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, thisTrans.position+new Vector3(p,p2,-0.263f)+new Vector3(0,0.1f,0), Quaternion.Euler(0,0,0));
        if(flashInstance != null)
                        {
                            PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstance, 0.4166667f);
                        }
        if(flashInstanceNew != null)
                        {
                            PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 0.16f);
                        }
		// Clearing the fields stops them from pointing at instances the pool has reclaimed.
		flashInstance=null;
		flashInstanceNew=null;
		
		DamageBlood();
	}
	
	/// <summary>
	/// Same as DamageText, except the number gets a Cri message and stays 2.2 s, CoolFlash goes to
	/// the animated body, and blood always appears.
	/// </summary>
	public virtual void DamageTextCri(int damage)
	{
		p=Random.Range(0.07f,-0.07f);	
        p2=Random.Range(0.02f,-0.02f);
        damageInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(damagePrefab, thisTrans.position+new Vector3(p,p2,-0.263f)+(thisAnimTrans.rotation*new Vector3(0,0.2f,-0.01f)), thisAnimTrans.rotation);
		if(damageInstance != null)
	    {
	    	damageInstance.gameObject.SendMessage("Cri", SendMessageOptions.DontRequireReceiver);
	    	thisAnimTrans.gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
      		textMesh = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
      		textMesh.text = damage.ToString();
      		textMesh.Commit();
      		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(damageInstance, 2.2f);
      	}
      	
      	StopCoroutine("YieldHp");
		StartCoroutine("YieldHp");
		
		flashInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefab, thisTrans.position+new Vector3(p,p2,-0.263f)+new Vector3(0,0.1f,0), Quaternion.Euler(0,0,0));
        flashInstanceNew = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, thisTrans.position+new Vector3(p,p2,-0.263f)+new Vector3(0,0.1f,0), Quaternion.Euler(0,0,0));
        if(flashInstance != null)
                        {
                            PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstance, 0.4166667f);
                        }
        if(flashInstanceNew != null)
                        {
                            PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 0.16f);
                        }
		flashInstance=null;
		flashInstanceNew=null;
		
		DamageBloodCri();
	}

	public virtual void DamageBlood ()	
	{
		float r=Random.value;
		// Blood appears only when r is above 0.6, which is 40% of normal hits.
		if(r>0.6f)
		{
		DamageBlood01();
		}
	}

	public virtual void DamageBloodCri ()	
	{
		float r=Random.value;
		// A crit gets one blood splat half the time, otherwise a three-splat burst.
		if(r>0.5f)
		{
		DamageBlood01();
		}else
		{
		StartCoroutine(DamageBlood02());	
		}
	}

	/// <summary>
	/// The splat goes at the last jitter point plus a random lift of 0.038 to 0.12, with a random z
	/// tilt within ±130 degrees. It is mirrored half the time through the scale sign and despawns
	/// after 0.4 s.
	/// </summary>
	public virtual void DamageBlood01 ()	
	{
		
		bloodInstance=PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(bloodPrefab,
			thisTrans.position+new Vector3(p,p2,-0.263f)+new Vector3(0,Random.Range(0.038f,0.12f),0.0167f),
			Quaternion.Euler(35,0,Random.Range(130,-130)));
		if(bloodInstance!=null)
		{
			int r = Random.Range(1, 3);
	          if (r == 1) { bloodInstance.localScale=new Vector3(0.58f,0.58f,0.58f);}
	          else{bloodInstance.localScale=new Vector3(-0.58f,0.58f,0.58f);}
	          
	        if(bloodInstance != null){PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(bloodInstance, 0.4f);}
		}
		bloodInstance=null;
	}

	 public virtual IEnumerator DamageBlood02 ()	
	{
		// The loop runs for i = 0, 1 and 2, so splats appear at 0, 0.1 and 0.2 s, each reading the
		// current p and p2.
		int i=0;
		while(i<=2)
		{
		DamageBlood01();
		yield return new WaitForSeconds(0.1f);
		i+=1;
		}
	}

	/// <summary>
	/// Plays Hit 80% of the time, otherwise HitGround, and plays HitFresh on every call.
	/// </summary>
	public virtual void SoundFX ()	
	{
		float r=Random.value;
		if(r<=0.8f)
		{AudioController.Play("Hit");}
		else
		{AudioController.Play("HitGround");}
		
		AudioController.Play("HitFresh");
	}

	public virtual void Main()
	{
	}
}

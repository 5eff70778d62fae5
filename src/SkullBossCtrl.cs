/*
 * Runs a skull boss fight: an entry show, a timed attack AI, a poison-smoke effect, health bars,
 * and a long death sequence. The three animations and both boundary animations are driven
 * together. Update runs three timers (attack, call, roar); each starts a coroutine that plays
 * matching clips on all three bone animations, moves the boundaries, and starts a Smoke_ helper.
 * That helper later calls AtkCast to damage whatever overlaps a sphere. The flags attacking,
 * calling and roaring keep the timers from starting overlapping moves, and ai stays false until
 * Show finishes and again once death begins. LateUpdate sways the head, fades the poison smoke in
 * or out, and starts Dead when hp reaches zero.
 */
using UnityEngine;
using PathologicalGames;

/// <summary>
/// Needs three children named BossAnim, BossAnimL and BossAnimR, plus scene objects tagged Audio,
/// GameLogic, CameraRoot and Player, and objects named BoundryUp and BoundryDown.
/// </summary>
[System.Serializable]
public class SkullBossCtrl : MonoBehaviour
{
	// Local
	public int				hpSet;
	public int				hp;
	public int				maxHp;
	/// <summary>
	/// Last hp value pushed to the bar. It starts at 0, so the first HpBarCtrl call after Start
	/// always refreshes hpBar01.
	/// </summary>
	public int				oldHp;
	
	/// <summary>
	/// Main animation; its playing clip is what Update and the attack coroutines read to learn the
	/// boss's current pose.
	/// </summary>
	SmoothMoves.BoneAnimation
							thisAnim;
	/// <summary>
	/// Extra bone animations sent the same clip names as thisAnim at every step, so the parts stay
	/// in sync.
	/// </summary>
	SmoothMoves.BoneAnimation
							thisAnimL;
	SmoothMoves.BoneAnimation
							thisAnimR;
	Transform				thisTrans;
	Transform				playerTrans;
	Transform				playerAnimTrans;
	PlayerCtrl_Touch		playerCtrl;
	GameLogic				gameLogic;
	CameraCtrl				cameraCtrl;
	/// <summary>
	/// Scene transforms whose z positions bound the random z range used by SpawnEnemy.
	/// </summary>
	Transform				boundaryUp;
	Transform				boundaryDown;
	
	// Head Rot
	public Transform		headRot01Trans;
	/// <summary>
	/// Time since the last new head target; compared with headRot01TimeInterval in LateUpdate.
	/// </summary>
	float					headRot01Time;
	float					headRot01TimeInterval;
	/// <summary>
	/// Target z angle for the head, in degrees, an integer from -20 to 19 stored as a float.
	/// </summary>
	float					headRot;
	
	// Custom Boundary
	public Transform		boundaryTrans;
	public Transform		boundarySubTrans;
	public Animation		boundaryAnim;
	public Animation		boundarySubAnim;
	
	// Poison
	public SkinnedMeshRenderer				poison01Render;
	public SmoothMoves.BoneAnimation		poison01Anim;
	public SkinnedMeshRenderer				poison02Render;
	public SmoothMoves.BoneAnimation		poison02Anim;
	public SkinnedMeshRenderer				poison03Render;
	public SmoothMoves.BoneAnimation		poison03Anim;
	public SkinnedMeshRenderer				poison04Render;
	public SmoothMoves.BoneAnimation		poison04Anim;
	
	// State
	bool ai;
	
	/// <summary>
	/// Time running toward the next attack. atkTimeInterval starts at 0, so the first attack check
	/// passes on the first AI frame.
	/// </summary>
	float atkTime;
	float atkTimeInterval;
	float callTime;
	float roarTime;
	public float atkTimeIntervalMin;
	public float atkTimeIntervalMax;
	public float callTimeInterval;
	public float roarTimeInterval;
	
	/// <summary>
	/// True while thisAnim plays any attack clip; recomputed every AI frame in Update.
	/// </summary>
	bool isAttack;
	/// <summary>
	/// Set by an attack, call or roar coroutine at its start and cleared at its end; each timer in
	/// Update checks the other flags.
	/// </summary>
	bool attacking;
	bool calling;
	bool roaring;
	
	// Audio
	AudioController			thisAudio;
	
	// HP Bar
	public tk2dUIProgressBar
							hpBar01;
	public tk2dUIProgressBar
							hpBar02;
	/// <summary>
	/// Cleared for 0.35 s by YieldHp so the trailing bar holds still right after a hit.
	/// </summary>
	bool					canHp02 = true;
	
	// Prop
	int						atkPoint;
	int						magicPoint;
	/// <summary>
	/// Health multiplier, kept at 1.0 unless the save counts reach a higher band.
	/// </summary>
	float					hpRate = 1.0f;
	
	// Bone SFX
	float					boneSfxTime;
	/// <summary>
	/// Random gap, 0.6 to 1.0 s, between bone sounds. It starts at 0, so the first sound plays on
	/// the first AI frame.
	/// </summary>
	float					boneSfxTimeItv;
	
	// Poison
	bool					poisonMode;
	bool					smokeChange;
	/// <summary>
	/// Tint shared by the four smoke materials; only its alpha is changed at runtime.
	/// </summary>
	public Color			changeColor;
	float					poisonAtkTime;
	
	// Soul
	Transform				soulPrefab;
	/// <summary>
	/// Handles to the five souls from the last Soul run, kept so Dead can despawn any still active.
	/// </summary>
	Transform				soulInstance;
	Transform				soulInstance02;
	Transform				soulInstance03;
	Transform				soulInstance04;
	Transform				soulInstance05;
	public Transform		soulPos;
	public int				soulNum;
	
	// Spawn Enemy
	Transform				enemyPrefab;
	Transform				enemyInstance;
	
	// Attack
	Collider[]				hitsC;
	Collider				hitC;
	/// <summary>
	/// Radius of the damage sphere in both AtkCast methods. hitMask defaults to -1, all layers.
	/// </summary>
	public float			atkRange;
	public LayerMask		hitMask = -1;
	
	// Smash Smoke
	Transform				smashSmokePrefab;
	Transform				smashSmokeInstance;
	/// <summary>
	/// X step between the three strikes of a wave; the left wave adds it and the right wave
	/// subtracts it.
	/// </summary>
	public float			waveSmokeDist;
	
	// Dead
	bool					dead;
	Transform				bombExpPrefab;
	Transform				bombExpInstance;
	
	Transform				magicGlowPrefab;
	Transform				magicGlowInstance;
	

	// Hp Bar
	public virtual void HpBarCtrl()
	{
		// Integer hp is cast to float before dividing; integer division would give 0 for any hp
		// below maxHp.
		if(hp != oldHp)
		{
			hpBar01.Value = (float)hp / (float)maxHp;
			oldHp = hp;
		}
		if(hpBar02.Value > hpBar01.Value && canHp02 == true)
		{
			hpBar02.Value = Mathf.Lerp(hpBar02.Value, hpBar01.Value - 0.003f, Time.deltaTime * 5.5f);
		}
	}
	
	/// <summary>
	/// Restarts the freeze by name, so a hit during an active freeze extends it to a full 0.35 s
	/// from the new hit rather than stacking coroutines.
	/// </summary>
	public virtual void Damage()
	{
		StopCoroutine("YieldHp");
		StartCoroutine("YieldHp");
	}
	
	public virtual System.Collections.IEnumerator YieldHp()
	{
		canHp02 = false;
		yield return new WaitForSeconds(0.35f);
		canHp02 = true;
	}

	// Use this for initialization
	public virtual void Awake()
	{
		thisAudio = (AudioController)GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
		gameLogic = (GameLogic)GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic));
		boundaryUp = (Transform)GameObject.Find("BoundryUp").GetComponent(typeof(Transform));
		boundaryDown = (Transform)GameObject.Find("BoundryDown").GetComponent(typeof(Transform));
		thisTrans = (Transform)GetComponent(typeof(Transform));
		thisAnim = (SmoothMoves.BoneAnimation)transform.Find("BossAnim").GetComponent(typeof(SmoothMoves.BoneAnimation));
		thisAnimL = (SmoothMoves.BoneAnimation)transform.Find("BossAnimL").GetComponent(typeof(SmoothMoves.BoneAnimation));
		thisAnimR = (SmoothMoves.BoneAnimation)transform.Find("BossAnimR").GetComponent(typeof(SmoothMoves.BoneAnimation));
	}

	/// <summary>
	/// Runs after every Awake, then reads the player, the camera and pool prefabs. The pools
	/// PublicPool, Enemy and GamePool must already contain the named prefabs.
	/// </summary>
	public virtual void Start()
	{
		cameraCtrl = (CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
		playerTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		playerAnimTrans = (Transform)playerTrans.gameObject.transform.Find("HeroAnim").GetComponent(typeof(Transform));
		playerCtrl = (PlayerCtrl_Touch)playerTrans.gameObject.GetComponent(typeof(PlayerCtrl_Touch));
		
		smashSmokePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["FallSmashSmoke"];
		enemyPrefab = PoolManager.Pools["Enemy"].prefabs["MaggotEnemy"];
		bombExpPrefab = PoolManager.Pools["GamePool"].prefabs["BombExp"];
		magicGlowPrefab = PoolManager.Pools["PublicPool"].prefabs["MagicGlow"];
		
		soulPrefab = PoolManager.Pools["GamePool"].prefabs["Soul"];
		
		// The smoke materials get the starting tint and their renderers are hidden until
		// PoisonModeTrue turns them on.
		poison01Render.material.SetColor("_TintColor", changeColor);
		poison02Render.material.SetColor("_TintColor", changeColor);
		poison03Render.material.SetColor("_TintColor", changeColor);
		poison04Render.material.SetColor("_TintColor", changeColor);
		poison01Render.enabled = false;
		poison02Render.enabled = false;
		poison03Render.enabled = false;
		poison04Render.enabled = false;
		
		// hp is set before scaling, so maxHp and hp end up equal. The oldHp check in HpBarCtrl
		// then starts the bar at 1.
		hp = hpSet;
		maxHp = hp;
		
		// A missing save key counts as 0, which leaves hpRate at 1.0.
		if(ES2.Exists("AtkPoint") == true)
		{
			atkPoint = ES2.Load<int>("AtkPoint");
		}
		else
		{
			atkPoint = 0;
		}
		
		if(ES2.Exists("MagicPoint") == true)
		{
			magicPoint = ES2.Load<int>("MagicPoint");				
		}
		else
		{
			magicPoint = 0;
		}

		// 魔王化力增加
		if(atkPoint < 10)
		{
			hpRate = 1.0f;
		}
		else if(atkPoint >= 10 && atkPoint < 15)
		{
			hpRate = 1.0f;
		}
		else if(atkPoint >= 15 && atkPoint < 20)
		{
			hpRate = 1.1f;
		}
		else if(atkPoint >= 20 && atkPoint < 25)
		{
			hpRate = 1.2f;
		}
		else if(atkPoint >= 25 && atkPoint < 30)
		{
			hpRate = 1.3f;
		}
		else if(atkPoint >= 30 && atkPoint <= 35)
		{
			hpRate = 1.4f;
		}
		
		// 屏障力增加
		if(magicPoint >= 10 && magicPoint < 15)
		{
			if(hpRate < 1.0f)
			{
				hpRate = 1.0f;
			}
		}
		else if(magicPoint >= 15 && magicPoint < 20)
		{
			if(hpRate < 1.1f)
			{
				hpRate = 1.1f;
			}
		}
		else if(magicPoint >= 20 && magicPoint < 25)
		{
			if(hpRate < 1.2f)
			{
				hpRate = 1.2f;
			}
		}
		else if(magicPoint >= 25 && magicPoint < 30)
		{
			if(hpRate < 1.3f)
			{
				hpRate = 1.3f;
			}
		}
		else if(magicPoint >= 30 && magicPoint <= 35)
		{
			if(hpRate < 1.4f)
			{
				hpRate = 1.4f;
			}
		}
		
		// The cast truncates: hpSet 1000 at 1.4 becomes 1400, while hpSet 7 at 1.1 gives 7.7 and
		// becomes 7.
		hp = (int)((float)hp * hpRate);
		maxHp = (int)((float)maxHp * hpRate);
	}

	// Update is called once per frame
	public virtual void Update()
	{
		// The bars update every frame, even before the AI starts and after death.
		HpBarCtrl();
		
		if(ai == true)
		{
			// Any of these clips counts as an attack in progress. While one plays, no timer
			// advances, so the next move is timed from when the current one ends.
			if(thisAnim.IsPlaying("Pat01R_L") == true || thisAnim.IsPlaying("Pat02R_L") == true || thisAnim.IsPlaying("Pat01_L") == true || thisAnim.IsPlaying("Pat02_L") == true || thisAnim.IsPlaying("Pat02ToIdle_L") == true
			 || thisAnim.IsPlaying("Pat01R_R") == true || thisAnim.IsPlaying("Pat02R_R") == true || thisAnim.IsPlaying("Pat01_R") == true || thisAnim.IsPlaying("Pat02_R") == true || thisAnim.IsPlaying("Pat02ToIdle_R") == true
			 || thisAnim.IsPlaying("Smash") == true || thisAnim.IsPlaying("Smash02") == true || thisAnim.IsPlaying("Wave01_L") == true || thisAnim.IsPlaying("Wave01_R") == true || thisAnim.IsPlaying("Wave02_L") == true || thisAnim.IsPlaying("Wave02_R") == true
			 || thisAnim.IsPlaying("SpitR") == true || thisAnim.IsPlaying("Spit") == true)
			{
				isAttack = true;
			}
			else
			{
				isAttack = false;
			}
			
			if(isAttack == false)
			{
				// The attack timer runs only while no call or roar is active. When it fires, it
				// resets, rolls a new interval between atkTimeIntervalMin and atkTimeIntervalMax,
				// and names Attack as the routine to start.
				if(calling == false && roaring == false)
				{
					atkTime += Time.deltaTime;
					if(atkTime >= atkTimeInterval)
					{
						atkTime = 0;
						atkTimeInterval = Random.Range(atkTimeIntervalMin, atkTimeIntervalMax);
						StartCoroutine("Attack");
					}
				}
				
				// The call timer is paused while 6 or more enemies are counted by gameLogic. Since
				// SpawnEnemy tops the count up to 10, a call never fires right after a full wave.
				if(attacking == false && roaring == false && gameLogic.enemyCountAdd <= 5)
				{
					callTime += Time.deltaTime;
					if(callTime >= callTimeInterval)
					{
						callTime = 0;
						
						StartCoroutine("Call");
					}
				}
				
				// The roar timer runs while neither an attack nor a call is active; like the
				// others, it starts its coroutine by name.
				if(attacking == false && calling == false)
				{
					roarTime += Time.deltaTime;
					if(roarTime >= roarTimeInterval)
					{
						roarTime = 0;
						
						StartCoroutine("Roar");
					}
				}
			}
			
			// Layer switching for the two boundaries. Super ice puts both on layer 9. Otherwise
			// the one on the player's side, or the one the player faces when between them, goes to
			// layer 14.
			if(playerCtrl.isSuperIce == true)
			{
				if(boundarySubTrans.gameObject.layer != 9)
				{
					boundarySubTrans.gameObject.layer = 9;
				}
				if(boundaryTrans.gameObject.layer != 9)
				{
					boundaryTrans.gameObject.layer = 9;
				}
			}
			else
			{
				// Player at or left of the sub boundary: sub boundary on 9, main on 14. The mirror
				// case follows for a player at or right of the main boundary.
				if(playerTrans.position.x <= boundarySubTrans.position.x)
				{
					if(boundarySubTrans.gameObject.layer != 9)
					{
						boundarySubTrans.gameObject.layer = 9;
					}
					if(boundaryTrans.gameObject.layer != 14)
					{
						boundaryTrans.gameObject.layer = 14;
					}				
				}
				else
				{
					if(playerTrans.position.x >= boundaryTrans.position.x)
					{
						if(boundarySubTrans.gameObject.layer != 14)
						{
							boundarySubTrans.gameObject.layer = 14;
						}
						if(boundaryTrans.gameObject.layer != 9)
						{
							boundaryTrans.gameObject.layer = 9;
						}					
					}
					else
					{
						// Player between the boundaries: a positive x scale on the hero animation
						// picks the same layout as being right of the main boundary; a negative
						// one picks the left layout.
						if(playerAnimTrans.localScale.x > 0)
						{
							if(boundarySubTrans.gameObject.layer != 14)
							{
								boundarySubTrans.gameObject.layer = 14;
							}
							if(boundaryTrans.gameObject.layer != 9)
							{
								boundaryTrans.gameObject.layer = 9;
							}		
						}
						else
						{
							if(boundarySubTrans.gameObject.layer != 9)
							{
								boundarySubTrans.gameObject.layer = 9;
							}
							if(boundaryTrans.gameObject.layer != 14)
							{
								boundaryTrans.gameObject.layer = 14;
							}		
						}
					}
				}				
			}
			
			// Bone sounds play only while the AI is on.
			BoneSfx();
		}
	}
	
	// Bone SFX
	public virtual void BoneSfx()
	{
		boneSfxTime += Time.deltaTime;
		if(boneSfxTime >= boneSfxTimeItv)
		{
			boneSfxTime = 0;
			AudioController.Play("Bone");
			boneSfxTimeItv = Random.Range(0.6f, 1.0f);
		}
	}

	// Late Update
	public virtual void LateUpdate()
	{
		// Head Rot
		headRot01Time += Time.deltaTime;
		// Every 0.3 to 0.8 s the head gets a new random tilt target. The integer overload of
		// Random.Range gives -20 to 19 degrees.
		if(headRot01Time >= headRot01TimeInterval)
		{
			headRot01Time = 0;
			headRot01TimeInterval = Random.Range(0.3f, 0.8f);
			headRot = Random.Range(-20, 20);
		}
		// A factor of delta time times 30 is about 1 at 30 fps, so the head almost snaps to the
		// target. Slerp clamps factors above 1.
		headRot01Trans.rotation = Quaternion.Slerp(headRot01Trans.rotation, Quaternion.Euler(35.0f, 0, headRot), Time.deltaTime * 30);
		
		// Smoke
		if(poisonMode == true && smokeChange == true)
		{
			if(poison01Anim.IsPlaying("Smoke") == true)
			{
				poison01Anim.Stop("Smoke");
			}
			if(poison02Anim.IsPlaying("Smoke") == true)
			{
				poison02Anim.Stop("Smoke");
			}
			if(poison03Anim.IsPlaying("Smoke") == true)
			{
				poison03Anim.Stop("Smoke");
			}
			if(poison04Anim.IsPlaying("Smoke") == true)
			{
				poison04Anim.Stop("Smoke");
			}
			
			// Alpha can overshoot 1 by up to one frame's delta time; the >= 1 test below still
			// ends the fade.
			if(changeColor.a < 1)
			{
				changeColor.a = changeColor.a + Time.deltaTime;
			}
			poison01Render.material.SetColor("_TintColor", changeColor);
			poison02Render.material.SetColor("_TintColor", changeColor);
			poison03Render.material.SetColor("_TintColor", changeColor);
			poison04Render.material.SetColor("_TintColor", changeColor);
			
			if(changeColor.a >= 1)
			{
				smokeChange = false;
				
				poison01Anim.Play("Smoke");
				poison02Anim.Play("Smoke");
				poison03Anim.Play("Smoke");
				poison04Anim.Play("Smoke");
			}
		}
		
		// Smoke Hide
		if(poisonMode == false && smokeChange == true)
		{
			if(poison01Anim.IsPlaying("Smoke") == true)
			{
				poison01Anim.Stop("Smoke");
			}
			if(poison02Anim.IsPlaying("Smoke") == true)
			{
				poison02Anim.Stop("Smoke");
			}
			if(poison03Anim.IsPlaying("Smoke") == true)
			{
				poison03Anim.Stop("Smoke");
			}
			if(poison04Anim.IsPlaying("Smoke") == true)
			{
				poison04Anim.Stop("Smoke");
			}
			
			if(changeColor.a > 0)
			{
				changeColor.a = changeColor.a - Time.deltaTime * 0.8f;
			}
			poison01Render.material.SetColor("_TintColor", changeColor);
			poison02Render.material.SetColor("_TintColor", changeColor);
			poison03Render.material.SetColor("_TintColor", changeColor);
			poison04Render.material.SetColor("_TintColor", changeColor);
			
			if(changeColor.a <= 0)
			{
				smokeChange = false;
				poison01Render.enabled = false;
				poison02Render.enabled = false;
				poison03Render.enabled = false;
				poison04Render.enabled = false;
			}
		}
		
		// Dead
		if(hp <= 0 && dead == false)
		{
			StartCoroutine(Dead());
			dead = true;
			ai = false;
		}
	}

	// Poison
	public virtual System.Collections.IEnumerator Poison()
	{
		PoisonModeTrue();
		yield return new WaitForSeconds(3.0f);
		PoisonModeFalse();
	}
	
	/// <summary>
	/// Setting alpha to 0 first makes the fade-in start from transparent even if a fade-out was
	/// halfway through.
	/// </summary>
	public virtual void PoisonModeTrue()
	{
		changeColor.a = 0;
		poisonMode = true;
		smokeChange = true;
		
		poison01Render.enabled = true;
		poison02Render.enabled = true;
		poison03Render.enabled = true;
		poison04Render.enabled = true;
	}
	
	/// <summary>
	/// Alpha is set to 1 so the fade-out always starts from fully visible; the renderers stay on
	/// until LateUpdate hides them.
	/// </summary>
	public virtual void PoisonModeFalse()
	{
		changeColor.a = 1;
		poisonMode = false;
		smokeChange = true;
	}
	
	/// <summary>
	/// Spawns five souls at soulPos, one per frame, each tilted 35 degrees on x with a random
	/// integer z angle from 30 to 149. Each handle is stored for cleanup in Dead.
	/// </summary>
	public virtual System.Collections.IEnumerator Soul()
	{
		soulInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(soulPrefab, soulPos.position, Quaternion.Euler(35.0f, 0, Random.Range(30, 150)));
		yield return null;
		soulInstance02 = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(soulPrefab, soulPos.position, Quaternion.Euler(35.0f, 0, Random.Range(30, 150)));
		yield return null;
		soulInstance03 = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(soulPrefab, soulPos.position, Quaternion.Euler(35.0f ,0, Random.Range(30, 150)));
		yield return null;
		soulInstance04 = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(soulPrefab, soulPos.position, Quaternion.Euler(35.0f ,0, Random.Range(30, 150)));
		yield return null;
		soulInstance05 = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(soulPrefab, soulPos.position, Quaternion.Euler(35.0f ,0, Random.Range(30, 150)));
	}

	// Show
	public virtual System.Collections.IEnumerator Show()
	{
		yield return new WaitForSeconds(0.7f);
		
		thisAnim.CrossFade("Show");
		thisAnimL.CrossFade("Show");
		thisAnimR.CrossFade("Show");
		boundaryAnim.Play("ShowDown");
		boundarySubAnim.Play("ShowDown");
		AudioController.Play("CutRoar");
		
		yield return new WaitForSeconds(0.23f);
		gameLogic.gameObject.SendMessage("BossBarIn", SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(1.83f);
		thisAnim.Play("Idle");
		thisAnimL.Play("Idle");
		thisAnimR.Play("Idle");
		ai = true;
	}
	
	// Atk
	public virtual void Attack()
	{
		float i;
		
		// A player exactly at the boss's x falls to the right-hand branch.
		if(playerTrans.position.x < thisTrans.position.x)
		{
			if(playerTrans.position.x > thisTrans.position.x - 0.35f)
			{
				i = Random.value;
				if(i < 0.7f)
				{
					StartCoroutine("AttackL");
				}
				else
				{
					StartCoroutine("Smash");
				}
			}
			else
			{
				StartCoroutine("AttackL");
			}
		}
		else
		{
			if(playerTrans.position.x < thisTrans.position.x + 0.35f)
			{
				i = Random.value;
				if(i < 0.7f)
				{
					StartCoroutine("AttackR");
				}
				else
				{
					StartCoroutine("Smash");
				}
			}
			else
			{
				StartCoroutine("AttackR");				
			}
		}
	}

	// L
	public virtual System.Collections.IEnumerator AttackL()
	{
		float i;
		i = Random.value;
		if(i < 0.5f)
		{
			// The pat's opening depends on the current idle. From Idle_L it goes straight into
			// Pat02R_L. From Idle_R it first plays the transition clip for 0.85 s and then
			// Pat01R_L. Otherwise it starts Pat01R_L.
			if(thisAnim.IsPlaying("Idle_L") == true)
			{
				attacking = true;
				thisAnim.CrossFade("Pat02R_L", 0.3f);
				thisAnimL.CrossFade("Pat02R_L", 0.3f);
				thisAnimR.CrossFade("Pat02R_L", 0.3f);
				boundarySubAnim.Play("02Up");
				AudioController.Play("SkullBossMoveR");
			}
			else if(thisAnim.IsPlaying("Idle_R") == true)
			{
				attacking = true;
				thisAnim.CrossFade("Pat02ToIdle_R", 0.3f);
				thisAnimL.CrossFade("Pat02ToIdle_R", 0.3f);
				thisAnimR.CrossFade("Pat02ToIdle_R", 0.3f);
				boundaryAnim.Play("02To01");
				AudioController.Play("SkullBossMoveS");
				
				yield return new WaitForSeconds(0.85f);
				
				thisAnim.Play("Pat01R_L");
				thisAnimL.Play("Pat01R_L");
				thisAnimR.Play("Pat01R_L");
				boundarySubAnim.Play("01Up");
				AudioController.Play("SkullBossMoveR");
			}
			else
			{
				attacking = true;
				thisAnim.CrossFade("Pat01R_L", 0.3f);
				thisAnimL.CrossFade("Pat01R_L", 0.3f);
				thisAnimR.CrossFade("Pat01R_L", 0.3f);
				boundarySubAnim.Play("01Up");
				AudioController.Play("SkullBossMoveR");
			}
			
			// One frame is yielded so IsPlaying reflects the clip just started before choosing the
			// wind-up wait: 2.02 s if the transition clip is still playing, 1.17 s otherwise.
			yield return null;			
			if(thisAnim.IsPlaying("Pat02ToIdle_R") == true)
			{
				yield return new WaitForSeconds(2.02f);
			}
			else
			{
				yield return new WaitForSeconds(1.17f);
			}
			
			// The second step is chosen from where the player is now, not when the move began.
			// Close, the boss lands on Pat01_L and returns to Idle; farther, it uses Pat02_L and
			// stays in Idle_L.
			if(playerTrans.position.x > thisTrans.position.x - 0.35f)
			{
				thisAnim.Play("Pat01_L");
				thisAnimL.Play("Pat01_L");
				thisAnimR.Play("Pat01_L");
				boundarySubAnim.Play("01Down");
				StartCoroutine(Smoke_Pat01L());
				AudioController.Play("SkullBossMove");
				
				yield return new WaitForSeconds(0.83f);
				
				thisAnim.Play("Idle");
				thisAnimL.Play("Idle");
				thisAnimR.Play("Idle");
				attacking = false;
			}
			else
			{
				thisAnim.Play("Pat02_L");
				thisAnimL.Play("Pat02_L");
				thisAnimR.Play("Pat02_L");
				boundarySubAnim.Play("02Down");
				StartCoroutine(Smoke_Pat02L());
				AudioController.Play("SkullBossMove");
				
				yield return new WaitForSeconds(0.83f);
				
				thisAnim.Play("Idle_L");
				thisAnimL.Play("Idle_L");
				thisAnimR.Play("Idle_L");
				attacking = false;
			}
		}
		else
		{
			// Wave branch: Wave02_L if already in Idle_L, else Wave01_L. Smoke_WaveL times its
			// strikes from here, and the move ends 2.4 s later.
			if(thisAnim.IsPlaying("Idle_L") == true)
			{
				attacking = true;
				thisAnim.CrossFade("Wave02_L", 0.3f);
				thisAnimL.CrossFade("Wave02_L", 0.3f);
				thisAnimR.CrossFade("Wave02_L", 0.3f);
				boundarySubAnim.Play("02Up");
				StartCoroutine(Smoke_WaveL());
				AudioController.Play("SkullBossMoveR");
			}
			else
			{
				attacking = true;
				thisAnim.CrossFade("Wave01_L", 0.3f);
				thisAnimL.CrossFade("Wave01_L", 0.3f);
				thisAnimR.CrossFade("Wave01_L", 0.3f);
				boundarySubAnim.Play("01Up");
				StartCoroutine(Smoke_WaveL());
				AudioController.Play("SkullBossMoveR");
			}
			
			yield return new WaitForSeconds(1.27f);
			boundarySubAnim.Play("01Down");
			AudioController.Play("SkullBossMove");
			
			yield return new WaitForSeconds(1.13f);
			thisAnim.Play("Idle");
			thisAnimL.Play("Idle");
			thisAnimR.Play("Idle");
			attacking = false;
		}
	}
	
	// R
	public virtual System.Collections.IEnumerator AttackR()
	{
		float i;
		i = Random.value;
		// Same 50/50 split as AttackL. The wind-up wait is 2.02 s if the Pat02ToIdle_L transition
		// is still playing one frame later, else 1.17 s.
		if(i < 0.5f)
		{
			if(thisAnim.IsPlaying("Idle_R") == true)
			{
				attacking = true;
				thisAnim.CrossFade("Pat02R_R", 0.3f);
				thisAnimL.CrossFade("Pat02R_R", 0.3f);
				thisAnimR.CrossFade("Pat02R_R", 0.3f);
				boundaryAnim.Play("02Up");
				AudioController.Play("SkullBossMoveR");
			}
			else if(thisAnim.IsPlaying("Idle_L") == true)
			{
				attacking = true;
				thisAnim.CrossFade("Pat02ToIdle_L", 0.3f);
				thisAnimL.CrossFade("Pat02ToIdle_L", 0.3f);
				thisAnimR.CrossFade("Pat02ToIdle_L", 0.3f);
				boundarySubAnim.Play("02To01");
				AudioController.Play("SkullBossMoveS");
				
				yield return new WaitForSeconds(0.85f);
				
				thisAnim.Play("Pat01R_R");
				thisAnimL.Play("Pat01R_R");
				thisAnimR.Play("Pat01R_R");
				boundaryAnim.Play("01Up");
				AudioController.Play("SkullBossMoveR");
			}
			else
			{
				attacking = true;
				thisAnim.CrossFade("Pat01R_R", 0.3f);
				thisAnimL.CrossFade("Pat01R_R", 0.3f);
				thisAnimR.CrossFade("Pat01R_R", 0.3f);
				boundaryAnim.Play("01Up");
				AudioController.Play("SkullBossMoveR");
			}
			
			yield return null;			
			if(thisAnim.IsPlaying("Pat02ToIdle_L") == true)
			{
				yield return new WaitForSeconds(2.02f);
			}
			else
			{
				yield return new WaitForSeconds(1.17f);
			}
			
			// Close means the player's x is under the boss's x plus 0.35; then the shorter Pat01_R
			// ends in Idle, otherwise Pat02_R ends in Idle_R.
			if(playerTrans.position.x < thisTrans.position.x + 0.35f)
			{
				thisAnim.Play("Pat01_R");
				thisAnimL.Play("Pat01_R");
				thisAnimR.Play("Pat01_R");
				boundaryAnim.Play("01Down");
				AudioController.Play("SkullBossMove");
				StartCoroutine(Smoke_Pat01R());

				yield return new WaitForSeconds(0.83f);
				
				thisAnim.Play("Idle");
				thisAnimL.Play("Idle");
				thisAnimR.Play("Idle");
				attacking = false;
			}
			else
			{
				thisAnim.Play("Pat02_R");
				thisAnimL.Play("Pat02_R");
				thisAnimR.Play("Pat02_R");
				boundaryAnim.Play("02Down");
				AudioController.Play("SkullBossMove");
				StartCoroutine(Smoke_Pat02R());

				yield return new WaitForSeconds(0.83f);
				
				thisAnim.Play("Idle_R");
				thisAnimL.Play("Idle_R");
				thisAnimR.Play("Idle_R");
				attacking = false;
			}
		}
		else
		{
			// Wave branch for the right: Wave02_R from Idle_R, else Wave01_R, with strikes from
			// Smoke_WaveR.
			if(thisAnim.IsPlaying("Idle_R") == true)
			{
				attacking = true;
				thisAnim.CrossFade("Wave02_R", 0.3f);
				thisAnimL.CrossFade("Wave02_R", 0.3f);
				thisAnimR.CrossFade("Wave02_R", 0.3f);
				boundaryAnim.Play("02Up");
				AudioController.Play("SkullBossMoveR");
				StartCoroutine(Smoke_WaveR());	
			}
			else
			{
				attacking = true;
				thisAnim.CrossFade("Wave01_R", 0.3f);
				thisAnimL.CrossFade("Wave01_R", 0.3f);
				thisAnimR.CrossFade("Wave01_R", 0.3f);
				boundaryAnim.Play("01Up");
				AudioController.Play("SkullBossMoveR");
				StartCoroutine(Smoke_WaveR());
			}
			
			yield return new WaitForSeconds(1.27f);
			boundaryAnim.Play("01Down");
			AudioController.Play("SkullBossMove");
			
			yield return new WaitForSeconds(1.13f);
			thisAnim.Play("Idle");
			thisAnimL.Play("Idle");
			thisAnimR.Play("Idle");
			attacking = false;
		}
	}
	
	// Smash
	public virtual System.Collections.IEnumerator Smash()
	{
		if(thisAnim.IsPlaying("Idle_R") == true)
		{
			attacking = true;
			thisAnim.CrossFade("Pat02ToIdle_R", 0.3f);
			thisAnimL.CrossFade("Pat02ToIdle_R", 0.3f);
			thisAnimR.CrossFade("Pat02ToIdle_R", 0.3f);
			boundaryAnim.Play("02To01");
			AudioController.Play("SkullBossMoveS");
			
			yield return new WaitForSeconds(0.83f);
			
			thisAnim.Play("Smash");
			thisAnimL.Play("Smash");
			thisAnimR.Play("Smash");
			boundarySubAnim.Play("01Up");
			boundaryAnim.Play("01Up");
			// Smoke_Smash waits 1.2 s itself, so its hits land just after the boundaries come
			// down.
			StartCoroutine(Smoke_Smash());
			AudioController.Play("SkullBossMoveR");

			yield return new WaitForSeconds(1.17f);
			boundarySubAnim.Play("01Down");
			boundaryAnim.Play("01Down");
			AudioController.Play("SkullBossMove");
			
			yield return new WaitForSeconds(1.26f);
			thisAnim.Play("Idle");
			thisAnimL.Play("Idle");
			thisAnimR.Play("Idle");
			attacking = false;
		}
		else if(thisAnim.IsPlaying("Idle_L") == true)
		{
			attacking = true;
			thisAnim.CrossFade("Pat02ToIdle_L", 0.3f);
			thisAnimL.CrossFade("Pat02ToIdle_L", 0.3f);
			thisAnimR.CrossFade("Pat02ToIdle_L", 0.3f);
			boundarySubAnim.Play("02To01");
			AudioController.Play("SkullBossMoveS");
			
			yield return new WaitForSeconds(0.83f);
			
			thisAnim.Play("Smash");
			thisAnimL.Play("Smash");
			thisAnimR.Play("Smash");
			boundarySubAnim.Play("01Up");
			boundaryAnim.Play("01Up");
			StartCoroutine(Smoke_Smash());
			AudioController.Play("SkullBossMoveR");
			
			yield return new WaitForSeconds(1.17f);
			boundarySubAnim.Play("01Down");
			boundaryAnim.Play("01Down");
			AudioController.Play("SkullBossMove");
			
			yield return new WaitForSeconds(1.26f);
			thisAnim.Play("Idle");
			thisAnimL.Play("Idle");
			thisAnimR.Play("Idle");
			attacking = false;
		}
		else
		{
			attacking = true;
			thisAnim.CrossFade("Smash", 0.3f);
			thisAnimL.CrossFade("Smash", 0.3f);
			thisAnimR.CrossFade("Smash", 0.3f);
			boundarySubAnim.Play("01Up");
			boundaryAnim.Play("01Up");
			StartCoroutine(Smoke_Smash());
			AudioController.Play("SkullBossMoveR");
			
			yield return new WaitForSeconds(1.17f);
			boundarySubAnim.Play("01Down");
			boundaryAnim.Play("01Down");
			AudioController.Play("SkullBossMove");
			
			yield return new WaitForSeconds(1.26f);
			thisAnim.Play("Idle");
			thisAnimL.Play("Idle");
			thisAnimR.Play("Idle");
			attacking = false;
		}
	}
	
	// Call
	public virtual System.Collections.IEnumerator Call()
	{
		if(thisAnim.IsPlaying("Idle_R") == true)
		{
			calling = true;
			thisAnim.CrossFade("Pat02ToIdle_R", 0.3f);
			thisAnimL.CrossFade("Pat02ToIdle_R", 0.3f);
			thisAnimR.CrossFade("Pat02ToIdle_R", 0.3f);
			boundaryAnim.Play("02To01");
			AudioController.Play("SkullBossMoveS");
			
			yield return new WaitForSeconds(0.83f);
			
			thisAnim.Play("Smash02");
			thisAnimL.Play("Smash02");
			thisAnimR.Play("Smash02");
			boundarySubAnim.Play("01Up");
			boundaryAnim.Play("01Up");
			StartCoroutine(Smoke_Call());
			AudioController.Play("SkullBossMoveR");

			yield return new WaitForSeconds(1.17f);
			
			StartCoroutine(SpawnEnemy());
			boundarySubAnim.Play("01Down");
			boundaryAnim.Play("01Down");
			AudioController.Play("SkullBossMove");
			
			yield return new WaitForSeconds(1.26f);
			thisAnim.Play("Idle");
			thisAnimL.Play("Idle");
			thisAnimR.Play("Idle");
			calling = false;
		}
		else if(thisAnim.IsPlaying("Idle_L") == true)
		{
			calling = true;
			thisAnim.CrossFade("Pat02ToIdle_L", 0.3f);
			thisAnimL.CrossFade("Pat02ToIdle_L", 0.3f);
			thisAnimR.CrossFade("Pat02ToIdle_L", 0.3f);
			boundarySubAnim.Play("02To01");
			AudioController.Play("SkullBossMoveS");
			
			yield return new WaitForSeconds(0.83f);
			
			thisAnim.Play("Smash02");
			thisAnimL.Play("Smash02");
			thisAnimR.Play("Smash02");
			boundarySubAnim.Play("01Up");
			boundaryAnim.Play("01Up");
			StartCoroutine(Smoke_Call());
			AudioController.Play("SkullBossMoveR");
			
			yield return new WaitForSeconds(1.17f);
			
			StartCoroutine(SpawnEnemy());
			boundarySubAnim.Play("01Down");
			boundaryAnim.Play("01Down");
			AudioController.Play("SkullBossMove");
			
			yield return new WaitForSeconds(1.26f);
			thisAnim.Play("Idle");
			thisAnimL.Play("Idle");
			thisAnimR.Play("Idle");
			calling = false;
		}
		else
		{
			calling = true;
			thisAnim.CrossFade("Smash02", 0.3f);
			thisAnimL.CrossFade("Smash02", 0.3f);
			thisAnimR.CrossFade("Smash02", 0.3f);
			boundarySubAnim.Play("01Up");
			boundaryAnim.Play("01Up");
			StartCoroutine(Smoke_Call());
			AudioController.Play("SkullBossMoveR");
			
			yield return new WaitForSeconds(1.17f);
			
			StartCoroutine(SpawnEnemy());
			boundarySubAnim.Play("01Down");
			boundaryAnim.Play("01Down");
			AudioController.Play("SkullBossMove");
			
			yield return new WaitForSeconds(1.26f);
			thisAnim.Play("Idle");
			thisAnimL.Play("Idle");
			thisAnimR.Play("Idle");
			calling = false;
		}
	}
	
	// Roar
	public virtual System.Collections.IEnumerator Roar()
	{
		if(thisAnim.IsPlaying("Idle_R") == true)
		{
			roaring = true;
			thisAnim.CrossFade("Pat02ToIdle_R", 0.3f);
			thisAnimL.CrossFade("Pat02ToIdle_R", 0.3f);
			thisAnimR.CrossFade("Pat02ToIdle_R", 0.3f);
			boundaryAnim.Play("02To01");
			AudioController.Play("SkullBossMoveS");
			
			yield return new WaitForSeconds(0.83f);
			thisAnim.Play("SpitR");
			thisAnimL.Play("SpitR");
			thisAnimR.Play("SpitR");
			boundarySubAnim.Play("01Up");
			AudioController.Play("SkullBossMoveR");
			
			yield return new WaitForSeconds(0.55f);
			boundarySubAnim.Play("03Down");
			yield return new WaitForSeconds(0.05f);
			// The first two slams spawn smoke and shake the camera but call no AtkCast; only the
			// closing twin strike deals damage.
			Vector3 dustPos = thisTrans.position + new Vector3(-0.59f, -0.1064f, -0.04978f);
			Transform smoke01 = PoolManager.Pools["PublicPool"].Spawn(smashSmokePrefab, dustPos, Quaternion.Euler(0, 0, 0));
			smoke01.localScale = new Vector3(1.6f, 1.6f, 1.6f);
			// Each pooled smoke is despawned after 0.6 s, so the local handles are not needed
			// afterward.
			PoolManager.Pools["PublicPool"].Despawn(smoke01, 0.6f);
			
			AudioController.Play("Smash2");
			cameraCtrl.Shake04();
			
			boundaryAnim.Play("01Up");
			yield return new WaitForSeconds(0.55f);
			boundaryAnim.Play("03Down");
			
			yield return new WaitForSeconds(0.05f);
			Vector3 dustPos02 = thisTrans.position + new Vector3(0.57f, -0.1064f, -0.04978f);
			Transform smoke02 = PoolManager.Pools["PublicPool"].Spawn(smashSmokePrefab, dustPos02, Quaternion.Euler(0, 0, 0));
			smoke02.localScale = new Vector3(1.6f, 1.6f, 1.6f);
			PoolManager.Pools["PublicPool"].Despawn(smoke02, 0.6f);
			
			AudioController.Play("Smash2");
			cameraCtrl.Shake04();
			
			yield return new WaitForSeconds(0.03f);
			thisAnim.Play("Spit");
			thisAnimL.Play("Spit");
			thisAnimR.Play("Spit");
			AudioController.Play("SkullBossMoveS");
			
			yield return new WaitForSeconds(0.87f);
			
			cameraCtrl.ShakeMonsterCall02();
			StartCoroutine(Poison());
			StartCoroutine(Soul());
			AudioController.Play("SkullBossRoar");
			
			yield return new WaitForSeconds(2.4f);
			boundarySubAnim.Play("03Up");
			boundaryAnim.Play("03Up");
			AudioController.Play("SkullBossMoveR");
			
			yield return new WaitForSeconds(0.96f);
			AudioController.Play("SkullBossMove");
			dustPos = thisTrans.position + new Vector3(-0.2745f, -0.1064f, -0.04978f);
			cameraCtrl.Shake04();
			AtkCast(dustPos + new Vector3(0, 0.3045766f, -0.21222f));
			smoke01 = PoolManager.Pools["PublicPool"].Spawn(smashSmokePrefab, dustPos, Quaternion.Euler(0, 0, 0));
			smoke01.localScale = new Vector3(1.6f, 1.6f, 1.6f);
			PoolManager.Pools["PublicPool"].Despawn(smoke01, 0.6f);
			
			dustPos02 = thisTrans.position + new Vector3(0.256f, -0.1064f, -0.04978f);
			AtkCast(dustPos02 + new Vector3(0, 0.3045766f, -0.21222f));
			smoke02 = PoolManager.Pools["PublicPool"].Spawn(smashSmokePrefab, dustPos02, Quaternion.Euler(0, 0, 0));
			smoke02.localScale = new Vector3(1.6f, 1.6f, 1.6f);
			PoolManager.Pools["PublicPool"].Despawn(smoke02, 0.6f);
			
			AudioController.Play("Smash");
			boundarySubAnim.Play("01Down");
			boundaryAnim.Play("01Down");
			
			yield return new WaitForSeconds(1.17f);
			thisAnim.Play("Idle");
			thisAnimL.Play("Idle");
			thisAnimR.Play("Idle");
			roaring = false;
		}
		else if(thisAnim.IsPlaying("Idle_L") == true)
		{
			roaring = true;
			thisAnim.CrossFade("Pat02ToIdle_L", 0.3f);
			thisAnimL.CrossFade("Pat02ToIdle_L", 0.3f);
			thisAnimR.CrossFade("Pat02ToIdle_L", 0.3f);
			boundarySubAnim.Play("02To01");
			AudioController.Play("SkullBossMoveS");
			
			yield return new WaitForSeconds(0.83f);
			thisAnim.Play("SpitR");
			thisAnimL.Play("SpitR");
			thisAnimR.Play("SpitR");
			boundarySubAnim.Play("01Up");
			AudioController.Play("SkullBossMoveR");
			
			yield return new WaitForSeconds(0.55f);
			boundarySubAnim.Play("03Down");
			yield return new WaitForSeconds(0.05f);
			Vector3 dustPos = thisTrans.position + new Vector3(-0.59f, -0.1064f, -0.04978f);
			Transform smoke01 = PoolManager.Pools["PublicPool"].Spawn(smashSmokePrefab, dustPos, Quaternion.Euler(0, 0, 0));
			smoke01.localScale = new Vector3(1.6f, 1.6f, 1.6f);
			PoolManager.Pools["PublicPool"].Despawn(smoke01, 0.6f);
			
			AudioController.Play("Smash2");
			cameraCtrl.Shake04();
			
			boundaryAnim.Play("01Up");
			yield return new WaitForSeconds(0.55f);
			boundaryAnim.Play("03Down");
			
			yield return new WaitForSeconds(0.05f);
			Vector3 dustPos02 = thisTrans.position + new Vector3(0.57f, -0.1064f, -0.04978f);
			Transform smoke02 = PoolManager.Pools["PublicPool"].Spawn(smashSmokePrefab, dustPos02, Quaternion.Euler(0, 0, 0));
			smoke02.localScale = new Vector3(1.6f, 1.6f, 1.6f);
			PoolManager.Pools["PublicPool"].Despawn(smoke02, 0.6f);
			
			AudioController.Play("Smash2");
			cameraCtrl.Shake04();
			
			yield return new WaitForSeconds(0.03f);
			thisAnim.Play("Spit");
			thisAnimL.Play("Spit");
			thisAnimR.Play("Spit");
			AudioController.Play("SkullBossMoveS");
			
			yield return new WaitForSeconds(0.87f);
			
			cameraCtrl.ShakeMonsterCall02();
			StartCoroutine(Poison());
			StartCoroutine(Soul());
			AudioController.Play("SkullBossRoar");
			
			yield return new WaitForSeconds(2.4f);
			boundarySubAnim.Play("03Up");
			boundaryAnim.Play("03Up");
			AudioController.Play("SkullBossMoveR");
			
			yield return new WaitForSeconds(0.96f);
			AudioController.Play("SkullBossMove");
			dustPos = thisTrans.position + new Vector3(-0.2745f, -0.1064f, -0.04978f);
			cameraCtrl.Shake04();
			AtkCast(dustPos + new Vector3(0, 0.3045766f, -0.21222f));
			smoke01 = PoolManager.Pools["PublicPool"].Spawn(smashSmokePrefab, dustPos, Quaternion.Euler(0, 0, 0));
			smoke01.localScale = new Vector3(1.6f, 1.6f, 1.6f);
			PoolManager.Pools["PublicPool"].Despawn(smoke01, 0.6f);
			
			dustPos02 = thisTrans.position + new Vector3(0.256f, -0.1064f, -0.04978f);
			AtkCast(dustPos02 + new Vector3(0, 0.3045766f, -0.21222f));
			smoke02 = PoolManager.Pools["PublicPool"].Spawn(smashSmokePrefab, dustPos02, Quaternion.Euler(0, 0, 0));
			smoke02.localScale = new Vector3(1.6f, 1.6f, 1.6f);
			PoolManager.Pools["PublicPool"].Despawn(smoke02, 0.6f);
			
			AudioController.Play("Smash");
			boundarySubAnim.Play("01Down");
			boundaryAnim.Play("01Down");
			
			yield return new WaitForSeconds(1.17f);
			thisAnim.Play("Idle");
			thisAnimL.Play("Idle");
			thisAnimR.Play("Idle");
			roaring = false;
		}
		else
		{
			roaring = true;
			thisAnim.Play("SpitR");
			thisAnimL.Play("SpitR");
			thisAnimR.Play("SpitR");
			boundarySubAnim.Play("01Up");
			AudioController.Play("SkullBossMoveR");
			
			yield return new WaitForSeconds(0.55f);
			boundarySubAnim.Play("03Down");
			yield return new WaitForSeconds(0.05f);
			Vector3 dustPos = thisTrans.position + new Vector3(-0.59f, -0.1064f, -0.04978f);
			Transform smoke01 = PoolManager.Pools["PublicPool"].Spawn(smashSmokePrefab, dustPos, Quaternion.Euler(0, 0, 0));
			smoke01.localScale = new Vector3(1.6f, 1.6f, 1.6f);
			PoolManager.Pools["PublicPool"].Despawn(smoke01, 0.6f);
			
			AudioController.Play("Smash2");
			cameraCtrl.Shake04();
			
			boundaryAnim.Play("01Up");
			yield return new WaitForSeconds(0.55f);
			boundaryAnim.Play("03Down");
			
			yield return new WaitForSeconds(0.05f);
			Vector3 dustPos02 = thisTrans.position + new Vector3(0.57f, -0.1064f, -0.04978f);
			Transform smoke02 = PoolManager.Pools["PublicPool"].Spawn(smashSmokePrefab, dustPos02, Quaternion.Euler(0, 0, 0));
			smoke02.localScale = new Vector3(1.6f, 1.6f, 1.6f);
			PoolManager.Pools["PublicPool"].Despawn(smoke02, 0.6f);
			
			AudioController.Play("Smash2");
			cameraCtrl.Shake04();
			
			yield return new WaitForSeconds(0.03f);
			thisAnim.Play("Spit");
			thisAnimL.Play("Spit");
			thisAnimR.Play("Spit");
			AudioController.Play("SkullBossMoveS");
			
			yield return new WaitForSeconds(0.87f);
			
			cameraCtrl.ShakeMonsterCall02();
			StartCoroutine(Poison());
			StartCoroutine(Soul());
			AudioController.Play("SkullBossRoar");
			
			yield return new WaitForSeconds(2.4f);
			boundarySubAnim.Play("03Up");
			boundaryAnim.Play("03Up");
			AudioController.Play("SkullBossMoveR");

			yield return new WaitForSeconds(0.96f);
			AudioController.Play("SkullBossMove");
			dustPos = thisTrans.position + new Vector3(-0.2745f, -0.1064f, -0.04978f);
			cameraCtrl.Shake04();
			AtkCast(dustPos + new Vector3(0, 0.3045766f, -0.21222f));
			smoke01 = PoolManager.Pools["PublicPool"].Spawn(smashSmokePrefab, dustPos, Quaternion.Euler(0, 0, 0));
			smoke01.localScale = new Vector3(1.6f, 1.6f, 1.6f);
			PoolManager.Pools["PublicPool"].Despawn(smoke01, 0.6f);
			
			dustPos02 = thisTrans.position + new Vector3(0.256f, -0.1064f, -0.04978f);
			AtkCast(dustPos02 + new Vector3(0, 0.3045766f, -0.21222f));
			smoke02 = PoolManager.Pools["PublicPool"].Spawn(smashSmokePrefab, dustPos02, Quaternion.Euler(0, 0, 0));
			smoke02.localScale = new Vector3(1.6f, 1.6f, 1.6f);
			PoolManager.Pools["PublicPool"].Despawn(smoke02, 0.6f);
			
			AudioController.Play("Smash");
			boundarySubAnim.Play("01Down");
			boundaryAnim.Play("01Down");
			
			yield return new WaitForSeconds(1.17f);
			thisAnim.Play("Idle");
			thisAnimL.Play("Idle");
			thisAnimR.Play("Idle");
			roaring = false;
		}
	}
	
	// Spawn Enemy
	public virtual System.Collections.IEnumerator SpawnEnemy()
	{
		int n;
		n = 10 - gameLogic.enemyCountAdd;
		for(int i = 0; i < n; i++)
		{
			yield return null;
			enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemyPrefab,
															 new Vector3(thisTrans.position.x + Random.Range(-0.3f, 0.3f), 0.1981766f, Random.Range(boundaryUp.position.z, boundaryDown.position.z)),
															 Quaternion.identity);
		}
	}
	
	/// <summary>
	/// Deals damage to every collider that overlaps a sphere of radius atkRange at pos on the
	/// hitMask layers. The L or R message is chosen by whether the player is right of pos, the same
	/// for all hit colliders. The amount is an integer from 8 to 14.
	/// </summary>
	public virtual void AtkCast(Vector3 pos)
	{
		hitsC = Physics.OverlapSphere(pos, atkRange, hitMask.value);
		for(int i = 0; i < hitsC.Length; i++)
		{
			hitC = hitsC[i];
			// The direction test uses the player's position, not the hit collider's, so enemies
			// caught in the sphere get the same side as the player.
			if(playerTrans.position.x > pos.x)
			{
				hitC.GetComponent<Collider>().SendMessage("ProcessHpCutterL", Random.Range(8, 15), SendMessageOptions.DontRequireReceiver);	
			}
			else
			{
				hitC.GetComponent<Collider>().SendMessage("ProcessHpCutterR", Random.Range(8, 15), SendMessageOptions.DontRequireReceiver);	
			}
		}
	}
	
	/// <summary>
	/// Same as AtkCast but with damage of 8 or 9; used only by the wave strikes.
	/// </summary>
	public virtual void AtkCast02(Vector3 pos)
	{
		hitsC = Physics.OverlapSphere(pos, atkRange, hitMask.value);
		for(int i = 0; i < hitsC.Length; i++)
		{
			hitC = hitsC[i];
			if(playerTrans.position.x > pos.x)
			{
				hitC.GetComponent<Collider>().SendMessage("ProcessHpCutterL", Random.Range(8, 10), SendMessageOptions.DontRequireReceiver);	
			}
			else
			{
				hitC.GetComponent<Collider>().SendMessage("ProcessHpCutterR", Random.Range(8, 10), SendMessageOptions.DontRequireReceiver);	
			}
		}
	}
	
	// Smash
	public virtual System.Collections.IEnumerator Smoke_Pat01L()
	{
		RoarSfx();
		yield return new WaitForSeconds(0.03f);
		Vector3 dustPos = thisTrans.position + new Vector3(-0.2745f, -0.1064f, -0.04978f);
		cameraCtrl.Shake04();
		AtkCast(dustPos + new Vector3(0, 0.3045766f, -0.21222f));
		smashSmokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(smashSmokePrefab, dustPos, Quaternion.Euler(0, 0, 0));
		smashSmokeInstance.localScale = new Vector3(1.6f, 1.6f, 1.6f);
		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(smashSmokeInstance, 0.6f);
		// The shared smashSmokeInstance field is cleared right after its despawn is scheduled; the
		// pool still despawns the smoke after 0.6 s.
		smashSmokeInstance = null;
		AudioController.Play("Smash");
	}
	
	/// <summary>
	/// Right counterpart of Smoke_Pat01L, striking at x offset 0.256.
	/// </summary>
	public virtual System.Collections.IEnumerator Smoke_Pat01R()
	{
		RoarSfx();
		yield return new WaitForSeconds(0.03f);
		Vector3 dustPos = thisTrans.position + new Vector3(0.256f, -0.1064f, -0.04978f);
		cameraCtrl.Shake04();
		AtkCast(dustPos + new Vector3(0, 0.3045766f, -0.21222f));
		smashSmokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(smashSmokePrefab, dustPos, Quaternion.Euler(0, 0, 0));
		smashSmokeInstance.localScale = new Vector3(1.6f, 1.6f, 1.6f);
		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(smashSmokeInstance, 0.6f);
		smashSmokeInstance = null;
		AudioController.Play("Smash");
	}
	
	/// <summary>
	/// Far-reaching left pat strike, at x offset -0.4657.
	/// </summary>
	public virtual System.Collections.IEnumerator Smoke_Pat02L()
	{
		RoarSfx();
		yield return new WaitForSeconds(0.03f);
		Vector3 dustPos02 = thisTrans.position + new Vector3(-0.4657f, -0.1064f, -0.04978f);
		cameraCtrl.Shake04();
		AtkCast(dustPos02 + new Vector3(0, 0.3045766f, -0.21222f));
		smashSmokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(smashSmokePrefab, dustPos02, Quaternion.Euler(0, 0, 0));
		smashSmokeInstance.localScale = new Vector3(1.6f, 1.6f, 1.6f);
		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(smashSmokeInstance, 0.6f);
		smashSmokeInstance = null;
		AudioController.Play("Smash");
	}
	
	/// <summary>
	/// Far-reaching right pat strike, at x offset 0.441.
	/// </summary>
	public virtual System.Collections.IEnumerator Smoke_Pat02R()
	{
		RoarSfx();
		yield return new WaitForSeconds(0.03f);
		Vector3 dustPos02 = thisTrans.position + new Vector3(0.441f, -0.1064f, -0.04978f);
		cameraCtrl.Shake04();
		AtkCast(dustPos02 + new Vector3(0, 0.3045766f, -0.21222f));
		smashSmokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(smashSmokePrefab, dustPos02, Quaternion.Euler(0, 0, 0));
		smashSmokeInstance.localScale = new Vector3(1.6f, 1.6f, 1.6f);
		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(smashSmokeInstance, 0.6f);
		smashSmokeInstance = null;
		AudioController.Play("Smash");
	}
	
	/// <summary>
	/// Waits 1.2 s, then strikes both sides at once, at offsets -0.2745 and 0.256, with one sound
	/// and one shake. Local handles are used, so the two smokes do not share the field.
	/// </summary>
	public virtual System.Collections.IEnumerator Smoke_Smash()
	{
		yield return new WaitForSeconds(1.2f);
		RoarSfx();
		Vector3 dustPos = thisTrans.position + new Vector3(-0.2745f, -0.1064f, -0.04978f);
		cameraCtrl.Shake04();
		AtkCast(dustPos + new Vector3(0, 0.3045766f, -0.21222f));
		Transform smoke01 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(smashSmokePrefab, dustPos, Quaternion.Euler(0, 0, 0));
		smoke01.localScale = new Vector3(1.6f, 1.6f, 1.6f);
		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(smoke01, 0.6f);
		Vector3 dustPos02 = thisTrans.position + new Vector3(0.256f, -0.1064f, -0.04978f);
		AtkCast(dustPos02 + new Vector3(0, 0.3045766f, -0.21222f));
		Transform smoke02 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(smashSmokePrefab, dustPos02, Quaternion.Euler(0, 0, 0));
		smoke02.localScale = new Vector3(1.6f, 1.6f, 1.6f);
		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(smoke02, 0.6f);
		AudioController.Play("Smash");
	}
	
	/// <summary>
	/// Same twin strike as Smoke_Smash, except that it always plays the roar sound instead of the
	/// random one from RoarSfx.
	/// </summary>
	public virtual System.Collections.IEnumerator Smoke_Call()
	{
		yield return new WaitForSeconds(1.2f);
		AudioController.Play("SkullBossRoar");
		Vector3 dustPos = thisTrans.position + new Vector3(-0.2745f, -0.1064f, -0.04978f);
		cameraCtrl.Shake04();
		AtkCast(dustPos + new Vector3(0, 0.3045766f, -0.21222f));
		Transform smoke01 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(smashSmokePrefab, dustPos, Quaternion.Euler(0, 0, 0));
		smoke01.localScale = new Vector3(1.6f, 1.6f, 1.6f);
		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(smoke01, 0.6f);
		Vector3 dustPos02 = thisTrans.position + new Vector3(0.256f, -0.1064f, -0.04978f);
		AtkCast(dustPos02 + new Vector3(0, 0.3045766f, -0.21222f));
		Transform smoke02 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(smashSmokePrefab, dustPos02, Quaternion.Euler(0, 0, 0));
		smoke02.localScale = new Vector3(1.6f, 1.6f, 1.6f);
		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(smoke02, 0.6f);
		AudioController.Play("Smash");
	}
	
	/// <summary>
	/// After 1.24 s, three weak strikes 0.06 s apart sweep right from x offset -0.486, each step
	/// adding waveSmokeDist. Example: 0.3 puts them at -0.486, -0.186 and 0.114. Only the first
	/// strike shakes the camera.
	/// </summary>
	public virtual System.Collections.IEnumerator Smoke_WaveL()
	{
		yield return new WaitForSeconds(1.24f);
		RoarSfx();
		float dir = -0.486f; 
		Vector3 dustPos = thisTrans.position + new Vector3(dir, -0.1064f, -0.04978f);
		cameraCtrl.Shake04();
		AtkCast02(dustPos + new Vector3(0, 0.3045766f, -0.21222f));
		smashSmokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(smashSmokePrefab, dustPos, Quaternion.Euler(0, 0, 0));
		smashSmokeInstance.localScale = new Vector3(1.6f, 1.6f, 1.6f);
		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(smashSmokeInstance, 0.6f);
		smashSmokeInstance = null;
		yield return new WaitForSeconds(0.06f);
		dir = dir + waveSmokeDist;
		dustPos = thisTrans.position + new Vector3(dir, -0.1064f, -0.04978f);
		AtkCast02(dustPos + new Vector3(0, 0.3045766f, -0.21222f));
		smashSmokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(smashSmokePrefab, dustPos, Quaternion.Euler(0, 0, 0));
		smashSmokeInstance.localScale = new Vector3(1.6f, 1.6f, 1.6f);
		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(smashSmokeInstance, 0.6f);
		smashSmokeInstance = null;
		yield return new WaitForSeconds(0.06f);
		dir = dir + waveSmokeDist;
		dustPos = thisTrans.position + new Vector3(dir, -0.1064f, -0.04978f);
		AtkCast02(dustPos + new Vector3(0, 0.3045766f, -0.21222f));
		smashSmokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(smashSmokePrefab, dustPos, Quaternion.Euler(0, 0, 0));
		smashSmokeInstance.localScale = new Vector3(1.6f, 1.6f, 1.6f);
		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(smashSmokeInstance, 0.6f);
		smashSmokeInstance = null;
	}
	
	/// <summary>
	/// Mirror of Smoke_WaveL: starts at 0.486 and steps left by waveSmokeDist. With 0.3 the strikes
	/// fall at 0.486, 0.186 and -0.114.
	/// </summary>
	public virtual System.Collections.IEnumerator Smoke_WaveR()
	{
		yield return new WaitForSeconds(1.24f);
		RoarSfx();
		float dir = 0.486f; 
		Vector3 dustPos = thisTrans.position + new Vector3(dir, -0.1064f, -0.04978f);
		cameraCtrl.Shake04();
		AtkCast02(dustPos + new Vector3(0, 0.3045766f, -0.21222f));
		smashSmokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(smashSmokePrefab, dustPos, Quaternion.Euler(0, 0, 0));
		smashSmokeInstance.localScale = new Vector3(1.6f, 1.6f, 1.6f);
		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(smashSmokeInstance, 0.6f);
		smashSmokeInstance = null;
		yield return new WaitForSeconds(0.06f);
		dir = dir - waveSmokeDist;
		dustPos = thisTrans.position + new Vector3(dir, -0.1064f, -0.04978f);
		AtkCast02(dustPos + new Vector3(0, 0.3045766f, -0.21222f));
		smashSmokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(smashSmokePrefab, dustPos, Quaternion.Euler(0, 0, 0));
		smashSmokeInstance.localScale = new Vector3(1.6f, 1.6f, 1.6f);
		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(smashSmokeInstance, 0.6f);
		smashSmokeInstance = null;
		yield return new WaitForSeconds(0.06f);
		dir = dir - waveSmokeDist;
		dustPos = thisTrans.position + new Vector3(dir, -0.1064f, -0.04978f);
		AtkCast02(dustPos + new Vector3(0, 0.3045766f, -0.21222f));
		smashSmokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(smashSmokePrefab, dustPos, Quaternion.Euler(0, 0, 0));
		smashSmokeInstance.localScale = new Vector3(1.6f, 1.6f, 1.6f);
		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(smashSmokeInstance, 0.6f);
		smashSmokeInstance = null;
	}
	
	/// <summary>
	/// 70% SkullBossCall, 30% SkullBossRoar. Random.value can return 1.0, which falls into the roar
	/// branch.
	/// </summary>
	public virtual void RoarSfx()
	{
		float i;
		i = Random.value;
		if(i <= 0.7f)
		{
			AudioController.Play("SkullBossCall");
		}
		else
		{
			AudioController.Play("SkullBossRoar");
		}
	}
	
	// Dead
	public virtual System.Collections.IEnumerator Dead()
	{
		gameLogic.gameObject.SendMessage("SaveStageProgress", SendMessageOptions.DontRequireReceiver);
		gameLogic.gameObject.SendMessage("Score", SendMessageOptions.DontRequireReceiver);
		gameLogic.gameObject.SendMessage("ChangeCameraTarget01", SendMessageOptions.DontRequireReceiver);
		gameLogic.gameObject.SendMessage("UIOut", SendMessageOptions.DontRequireReceiver);
		gameLogic.gameObject.SendMessage("CtrlFalse", SendMessageOptions.DontRequireReceiver);
		
		playerTrans.gameObject.layer = 14;
		ai = false;
		calling = false;
		roaring = false;
		attacking = false;
		
		// Coroutines are stopped by name, which only affects those started by name: AttackL,
		// AttackR, Smash, Call and Roar. Routines started from an IEnumerator, such as the Smoke_
		// helpers and Poison, keep running.
		gameObject.layer = 14;
		StopCoroutine("AttackL");
		StopCoroutine("AttackR");
		StopCoroutine("Smash");
		StopCoroutine("Call");
		StopCoroutine("Roar");
		StopCoroutine("Smoke_Pat01L");
		StopCoroutine("Smoke_Pat01R");
		StopCoroutine("Smoke_Pat02L");
		StopCoroutine("Smoke_Pat02R");
		StopCoroutine("Smoke_Smash");
		StopCoroutine("Smoke_WaveL");
		StopCoroutine("Smoke_WaveR");
		
		thisAnim.Stop();
		
		// Only souls still active get the Despawn message; handles from earlier Soul runs that
		// were despawned or reused are skipped by the active check.
		if(soulInstance != null)
		{
			if(soulInstance.gameObject.active == true)
			{
				soulInstance.gameObject.SendMessage("Despawn", SendMessageOptions.DontRequireReceiver);
			}
		}
		if(soulInstance02 != null)
		{
			if(soulInstance02.gameObject.active == true)
			{
				soulInstance02.gameObject.SendMessage("Despawn", SendMessageOptions.DontRequireReceiver);
			}
		}
		if(soulInstance03 != null)
		{
			if(soulInstance03.gameObject.active == true)
			{
				soulInstance03.gameObject.SendMessage("Despawn", SendMessageOptions.DontRequireReceiver);
			}
		}
		if(soulInstance04 != null)
		{
			if(soulInstance04.gameObject.active == true)
			{
				soulInstance04.gameObject.SendMessage("Despawn", SendMessageOptions.DontRequireReceiver);
			}
		}
		if(soulInstance05 != null)
		{
			if(soulInstance05.gameObject.active == true)
			{
				soulInstance05.gameObject.SendMessage("Despawn", SendMessageOptions.DontRequireReceiver);
			}
		}
		
		gameLogic.gameObject.SendMessage("KOBG", SendMessageOptions.DontRequireReceiver);
		AudioController.Play("KO");
		// The trophy check runs in parallel and fires 1.5 s into the explosions.
		StartCoroutine(BossTrophy());
		
		this.BombExp();
		// Stop followed by Play restarts the Dead clip from its beginning on each blast, so it
		// jolts in time with every explosion.
		thisAnim.Stop("Dead");
		thisAnim.Play("Dead");
		AudioController.Play("SkullBossCall");
		yield return new WaitForSeconds(0.3f);
		
		this.BombExp();
		thisAnim.Stop("Dead");
		thisAnim.Play("Dead");
		yield return new WaitForSeconds(0.3f);
		
		this.BombExp();
		thisAnim.Stop("Dead");
		thisAnim.Play("Dead");
		yield return new WaitForSeconds(0.3f);
		
		// The screen flashes on every fourth blast.
		gameLogic.ScreenFlash04();
		this.BombExp();
		thisAnim.Stop("Dead");
		thisAnim.Play("Dead");
		AudioController.Play("SkullBossCall");
		yield return new WaitForSeconds(0.2f);
		
		this.BombExp();
		thisAnim.Stop("Dead");
		thisAnim.Play("Dead");
		yield return new WaitForSeconds(0.2f);
		
		this.BombExp();
		thisAnim.Stop("Dead");
		thisAnim.Play("Dead");
		yield return new WaitForSeconds(0.2f);
		
		gameLogic.ScreenFlash04();
		this.BombExp();
		thisAnim.Stop("Dead");
		thisAnim.Play("Dead");
		yield return new WaitForSeconds(0.2f);
		
		this.BombExp();
		thisAnim.Stop("Dead");
		thisAnim.Play("Dead");
		AudioController.Play("SkullBossCall");
		yield return new WaitForSeconds(0.2f);
		
		this.BombExp();
		thisAnim.Stop("Dead");
		thisAnim.Play("Dead");
		yield return new WaitForSeconds(0.2f);
		
		this.BombExp();
		thisAnim.Stop("Dead");
		thisAnim.Play("Dead");
		yield return new WaitForSeconds(0.2f);
		
		gameLogic.ScreenFlash04();
		this.BombExp();
		thisAnim.Stop("Dead");
		thisAnim.Play("Dead");
		yield return new WaitForSeconds(0.2f);
		
		this.BombExp();
		thisAnim.Stop("Dead");
		thisAnim.Play("Dead");
		AudioController.Play("SkullBossCall");
		yield return new WaitForSeconds(0.2f);
		
		this.BombExp();
		thisAnim.Stop("Dead");
		thisAnim.Play("Dead");
		yield return new WaitForSeconds(0.2f);
		
		this.BombExp();
		thisAnim.Stop("Dead");
		thisAnim.Play("Dead");
		yield return new WaitForSeconds(0.2f);
		
		gameLogic.ScreenFlash04();
		this.BombExp();
		thisAnim.Stop("Dead");
		thisAnim.Play("Dead");
		yield return new WaitForSeconds(0.2f);
		
		this.BombExp();
		thisAnim.Stop("Dead");
		thisAnim.Play("Dead");
		AudioController.Play("SkullBossCall");
		yield return new WaitForSeconds(0.2f);
		
		this.BombExp();
		thisAnim.Stop("Dead");
		thisAnim.Play("Dead");
		yield return new WaitForSeconds(0.2f);
		
		// About 3.7 s in, the boss bar leaves, remaining enemies are cleared, and the camera and
		// stage are restored.
		gameLogic.gameObject.SendMessage("BossBarOut", SendMessageOptions.DontRequireReceiver);
		gameLogic.ScreenFlash03();
		gameLogic.gameObject.SendMessage("ClearEnemySub", SendMessageOptions.DontRequireReceiver);
		gameLogic.gameObject.SendMessage("RecoverCameraTarget", SendMessageOptions.DontRequireReceiver);
		gameLogic.gameObject.SendMessage("DarkStageRecover", SendMessageOptions.DontRequireReceiver);
		
		this.BombExp();
		int xSet;
		Vector3 xSetVec3;
		// The boss is moved to x = -5, keeping y and z; the later explosions spawn around that new
		// position.
		xSet = -5;
		xSetVec3 = thisTrans.position;
		xSetVec3.x = xSet;
		thisTrans.position = xSetVec3;
		AudioController.Play("SkullBossRoar");
		
		yield return new WaitForSeconds(0.2f);
		this.BombExp();
		thisAnim.Stop("Dead");
		thisAnim.Play("Dead");
		yield return new WaitForSeconds(0.2f);
		
		this.BombExp();
		thisAnim.Stop("Dead");
		thisAnim.Play("Dead");
		yield return new WaitForSeconds(0.2f);
		
		this.BombExp();
		thisAnim.Stop("Dead");
		thisAnim.Play("Dead");
		yield return new WaitForSeconds(2.0f);
		
		gameLogic.gameObject.SendMessage("ScoreStart", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// After 1.5 s, if gameLogic reports no props used, writes 1 under the SkullBossTrophy key and
	/// shows the hint. A saved 1 skips both, so the hint appears once per save.
	/// </summary>
	public virtual System.Collections.IEnumerator BossTrophy()
	{
		yield return new WaitForSeconds(1.5f);
		if(gameLogic.usedProps == false)
		{
			int hasTrophy;
			if(ES2.Exists("SkullBossTrophy") == true)
			{
				hasTrophy = ES2.Load<int>("SkullBossTrophy");
			}
			else
			{
				hasTrophy = 0;
			}
			if(hasTrophy != 1)
			{
				ES2.Save(1, "SkullBossTrophy");
				gameLogic.ShowTrophyHint(42);
			}
		}
	}

	/// <summary>
	/// Spawns one explosion and a glow at a random point near the boss: x within 0.2 either way and
	/// y from 0.2 below to 0.1 above. The explosion sits 0.015 lower and the glow 0.14 higher with
	/// a 35 degree tilt.
	/// </summary>
	public virtual void BombExp()
	{
		float xExp;
		float yExp;
		float zExp;
		float sizeExp;
		xExp = thisTrans.position.x + Random.Range(-0.2f, 0.2f);
		yExp = thisTrans.position.y + Random.Range(-0.2f, 0.1f);
		zExp = thisTrans.position.z;
		AudioController.Play("BombExp");
		bombExpInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bombExpPrefab,
																				new Vector3(xExp,
																							yExp - 0.015f,
																							zExp),
																				Quaternion.Euler(0, 0, 0));
		magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab,
																					new Vector3(xExp,
																								yExp + 0.14f,
																								zExp),
																					Quaternion.Euler(35.0f, 0, 0));
		magicGlowInstance.SendMessage("FireColor", SendMessageOptions.DontRequireReceiver);
		int n;
		Vector3 scaleExp;
		// The integer Range gives 0 or 1, so each explosion is mirrored on x half the time,
		// varying the look of repeated blasts.
		n = Random.Range(0, 2);
		if(n == 0)
		{
			sizeExp = 1;
			scaleExp = bombExpInstance.localScale;
			scaleExp.x = sizeExp;
			bombExpInstance.localScale = scaleExp;
		}
		else
		{
			sizeExp = -1;
			scaleExp = bombExpInstance.localScale;
			scaleExp.x = sizeExp;
			bombExpInstance.localScale = scaleExp;
		}

		// Despawn delay of 1 / 0.9, about 1.11 s. The glow is not despawned here.
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(bombExpInstance, 1.0f / 0.9f);
		cameraCtrl.Shake04();
	}

	public virtual void Main(){}
}

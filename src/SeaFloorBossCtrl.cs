/*
 * Runs a sea-floor boss fight. Launch plays an intro and then sets launch, after which Update does
 * three things each frame: it refreshes two HP bars, records whether an attack clip is playing
 * and, while launched, times attacks and checks for hits. ProcessAtk starts the Attack01 bullet
 * routine or one of two summon routines only when neither atkMode nor callMode is set. ProcessHp
 * removes one point per call and plays hit effects, and it starts Dead once hp reaches zero. Dead
 * shuts down hits and attacks, chains explosions and finally asks GameLogic to load the level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using PathologicalGames;
using SmoothMoves;

[System.Serializable]
public class SeaFloorBossCtrl : MonoBehaviour
{
	//HP
	private int hp = 300;
	/// <summary>
	/// Copied from hp's starting 300 in Start and used as the divisor for the bar fraction.
	/// </summary>
	private int maxHp;
	/// <summary>
	/// Last hp written to hpBar01. It starts at 0, so the first frame always writes the bar.
	/// </summary>
	private int oldHp;
	
	private bool canAtk;

	private AudioController thisAudio;
	private Animation thisAnim;
	
	private bool launch;
	
	private GameLogic gl;
	private PlayerSwimCtrl playerSwimCtrl;
	private CameraCtrl cameraCtrl;
	private ScorePanel scorePanel;

	public Transform moveStageTrans;
	public Transform playerTrans;
	public BoneAnimation bossAnim;
	public SkinnedMeshRenderer bossRender;
	public Transform colliderTrans;
	public tk2dUIProgressBar hpBar01;
	public tk2dUIProgressBar hpBar02;
	/// <summary>
	/// YieldHp clears this for 0.35 s after each hit, so the trailing bar pauses before it catches
	/// up.
	/// </summary>
	private bool canHp02 = true;
	
	//元件自己的LayerMask
	public LayerMask hitMask = -1;

	private bool isAttack;

	/// <summary>
	/// Starts at 1, above the 0.4 threshold, so the first launched frame attacks at once.
	/// </summary>
	private float atkTime = 1;
	private float callTime;

	private Transform bulletPrefab;
	private Transform bulletInstance01;
	private Transform bulletInstance02;
	private Transform bulletInstance03;
	
	private bool atkMode;
	private bool callMode;
	
	private Transform flashPrefab;
	private Transform flashInstance;
	
	private Transform flashPrefabNew;
	private Transform flashInstanceNew;
	
	private Transform bombExpPrefab;
	private Transform bombExpInstance;

	private Transform magicGlowPrefab;
	private Transform magicGlowInstance;

	/// <summary>
	/// hpBar01 shows the exact fraction and hpBar02 trails it. For example, at hp 150 of 300
	/// hpBar01 is 0.5, and a hpBar02 at 0.6 eases toward 0.497 by a factor of deltaTime*5.5 each
	/// frame. Aiming 0.003 below means it actually crosses 0.5, where the check stops it.
	/// </summary>
	public void HpBarCtrl()
	{
		if(hp != oldHp)
		{
			hpBar01.Value = (float)hp * 1.0f / (float)maxHp;
			oldHp = hp;
		}
		
		if(!(hpBar02.Value <= hpBar01.Value))
		{
			if(canHp02){
				hpBar02.Value = Mathf.Lerp(hpBar02.Value, hpBar01.Value - 0.003f, Time.deltaTime * 5.5f);
			}
		}
	}

	/// <summary>
	/// ProcessHp stops and restarts this by name on every hit, so the 0.35 s pause counts from the
	/// latest hit.
	/// </summary>
	public IEnumerator YieldHp()
	{
		canHp02 = false;
		yield return new WaitForSeconds(0.35f);	
		canHp02 = true;
	}
	
	public void Awake()
	{
		// Needs objects tagged Audio, GameLogic and ScorePanel to exist when the boss wakes.
		thisAudio = (AudioController)GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
		gl = (GameLogic)GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic));
		scorePanel = (ScorePanel)GameObject.FindWithTag("ScorePanel").GetComponent(typeof(ScorePanel));
		
		thisAnim = (Animation)GetComponent(typeof(Animation));
	}
	
	public void Start()
	{
		playerSwimCtrl = (PlayerSwimCtrl)GameObject.FindWithTag("PlayerSwim").GetComponent(typeof(PlayerSwimCtrl));
		cameraCtrl = (CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
		
		// Prefabs are resolved once here and reused by every Spawn call. The named pools and
		// prefabs must exist.
		flashPrefab = (Transform)PoolManager.Pools["PublicPool"].prefabs["AtkFlash"];
		flashPrefabNew = (Transform)PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
		bombExpPrefab = (Transform)PoolManager.Pools["GamePool"].prefabs["BombExp"];
		magicGlowPrefab = (Transform)PoolManager.Pools["PublicPool"].prefabs["MagicGlow"];
		bulletPrefab = (Transform)PoolManager.Pools["GamePool"].prefabs["SeaFloorBossBullet"];
		
		maxHp = hp;
	}
	
	public void Update(){
		//HP Bar更新
		HpBarCtrl();
		//取得目前動作狀態
		IsAttack();
		
		// Set only by Launch after its intro and cleared by Dead, so attacks and hit checks run
		// only during the live fight.
		if(launch){
			ProcessAtk();
			RayCast();
		}
	}
	
	public IEnumerator Launch()
	{
		thisAnim.Play("Show");
		bossRender.enabled = true;
		AudioController.Play("BossRoar");
		yield return new WaitForSeconds(2.5f);
		thisAnim.Play("BossWave02");
		// Moves the collider to layer 9 only after the 2.5 s intro. Dead moves it to 14.
		colliderTrans.gameObject.layer = 9;
		launch = true;
	}
	
	public void RayCast(){
		//Enemy Hit Ray
		Collider[] enemyHitArray = Physics.OverlapSphere(colliderTrans.position + new Vector3(0,0,0),0.2f,hitMask.value);
		for(int i = 0; i< enemyHitArray.Length; i++){
			enemyHitArray[i].SendMessage("ProcessHp",10, SendMessageOptions.DontRequireReceiver);
			enemyHitArray[i].SendMessage("ProcessPos",new Vector3(colliderTrans.position.x + 10,colliderTrans.position.y,colliderTrans.position.z), SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void IsAttack()
	{
		// Covers the attack and summon clips plus AttackToIdle, so isAttack stays true through the
		// transition back to idle.
		if(bossAnim.IsPlaying("Attack01") 
			|| bossAnim.IsPlaying("Call01")
			|| bossAnim.IsPlaying("Call02")
			|| bossAnim.IsPlaying("AttackToIdle")
			|| bossAnim.IsPlaying("Attack02R")
			|| bossAnim.IsPlaying("Attack02"))
		{
			
			isAttack = true;
		}
		else
		{
			isAttack = false;
		}
	}
	
	public void ProcessAnimation()
	{
		// Falls back to Swim only when IsAttack found no attack clip playing.
		if(!isAttack){
			bossAnim.Play("Swim");
		}
		
	}
	
	public void ProcessAtk()
	{
		// atkTime grows only while no routine runs, so the 0.4 s gap is measured from the end of
		// the last routine. Attack01 lasts about 1.1 s (0.57+0.31+0.22), so volleys repeat roughly
		// every 1.5 s.
		if(!atkMode && !callMode){ atkTime += Time.deltaTime; }
		if(atkTime >= 0.4f && !atkMode && !callMode){
			// Started by name so Dead can stop it with StopCoroutine("Attack01").
			StartCoroutine("Attack01");
			atkTime = 0;
		}
		
		
		
		// callTime keeps growing during Attack01, but a summon waits until atkMode clears. After
		// 10 s, a call therefore fires right after the current attack ends.
		if(!callMode){ callTime += Time.deltaTime; }
		if(callTime >= 10 && !atkMode && !callMode){
			
			float r = UnityEngine.Random.value;
			if(r < 0.5f){
				StartCoroutine("Call01");
			}else{
				StartCoroutine("Call02");
			}
			
			callTime = 0;
		}
		
	}
	
	public IEnumerator Attack01()
	{
		
		atkMode = true;
		
		bossAnim.Stop();
		bossAnim.Play("Attack01");

		yield return new WaitForSeconds(0.57f);
		AudioController.Play("Swish");
		AudioController.Play("Laser");
		
		// Adds the BossAttack voice about half the time.
		float r = UnityEngine.Random.value;
		if(r >= 0.5f){
			AudioController.Play("BossAttack");
		}
		
		Vector3 pos = colliderTrans.position + new Vector3(-0.2f,0.035f,0);
		// The bullet appears 0.57 s into the clip, at an offset of 0.2 left and 0.035 up from the
		// collider, and is sent moving along -x.
		bulletInstance01 = PoolManager.Pools["GamePool"].Spawn(bulletPrefab, pos, Quaternion.Euler(35,0,0));
		bulletInstance01.SendMessage("SetMovement",new Vector3((-0.5f), 0, 0), SendMessageOptions.DontRequireReceiver);

		yield return new WaitForSeconds(0.31f);

		bossAnim.Play("AttackToIdle");
		yield return new WaitForSeconds(0.22f);
		
		bossAnim.Play("Swim");
		
		atkMode = false;
	}
	
	/// <summary>
	/// Keeps callMode set for about 3.19 s and asks GameLogic for LaunchBossWave 0.5 s in.
	/// </summary>
	public IEnumerator Call01()
	{
		
		callMode = true;
		
		bossAnim.Stop();
		bossAnim.Play("Call01");
		
		yield return new WaitForSeconds(0.5f);
		gl.gameObject.SendMessage("LaunchBossWave", SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(0.1f);
		AudioController.Play("BossRoar");

		yield return new WaitForSeconds(2.29f);

		bossAnim.Play("CallToIdle");
		yield return new WaitForSeconds(0.3f);
		
		bossAnim.Play("Swim");
		
		callMode = false;
	}
	
	/// <summary>
	/// Same timeline as Call01, but it requests LaunchBucketWave.
	/// </summary>
	public IEnumerator Call02()
	{
		
		callMode = true;
		
		bossAnim.Stop();
		bossAnim.Play("Call02");
		
		yield return new WaitForSeconds(0.5f);
		gl.gameObject.SendMessage("LaunchBucketWave", SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(0.1f);
		AudioController.Play("BossRoar");

		yield return new WaitForSeconds(2.29f);

		bossAnim.Play("CallToIdle");
		yield return new WaitForSeconds(0.3f);
		
		bossAnim.Play("Swim");
		
		callMode = false;
	}
	
	/// <summary>
	/// Takes no argument, so every call costs exactly one point and a 300 hp boss needs 300 calls.
	/// </summary>
	public void ProcessHp()
	{
		hp --;
		
		
		Shake();

		// Two flashes spawn at the same point and are returned to the pool after 0.41 s and 0.16
		// s.
		flashInstance = PoolManager.Pools["PublicPool"].Spawn(flashPrefab, colliderTrans.position + new Vector3(0,0.035f,0), Quaternion.Euler(0,0,0));
		PoolManager.Pools["PublicPool"].Despawn(flashInstance,0.41f);
		
		flashInstanceNew = PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, colliderTrans.position + new Vector3(0,0.035f,0), Quaternion.Euler(0,0,0));
		PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew,0.16f);
		
		
		bossAnim.gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
		
		AudioController.Play("Stab");
		AudioController.Play("SlimeHurt");
		
		StopCoroutine("YieldHp");
		StartCoroutine("YieldHp");
		
		float r = UnityEngine.Random.value;
		// BossHurt plays on about 15% of hits.
		if(r >= 0.85f){
			AudioController.Play("BossHurt");
		}

		if(hp <= 0){
			StartCoroutine(Dead ());
		}
	}
	
	/// <summary>
	/// About 40% of hits shake the camera (r in [0.3, 0.7)), split evenly between Shake02 and
	/// Shake02_2.
	/// </summary>
	public void Shake()
	{
		float r = UnityEngine.Random.value;
		if(r >= 0.3f && r < 0.7f){
			float r2 = UnityEngine.Random.value;
			if(r2 > 0 && r2 < 0.5f){
				cameraCtrl.Shake02();
			}else{
				cameraCtrl.Shake02_2();
			}
		}
	}
	
	/// <summary>
	/// Stops the routines by the names ProcessAtk used, freezes BossWave02 and moves both the
	/// collider and the player to layer 14. It then tells GameLogic to drop control and UI.
	/// Eighteen explosions follow over about 3.7 s, with four screen flashes and a final DeadFlash.
	/// </summary>
	public IEnumerator Dead()
	{
		
		colliderTrans.gameObject.layer = 14;
		StopCoroutine("Attack01");
		StopCoroutine("Call01");
		StopCoroutine("Call02");
		
		thisAnim["BossWave02"].speed = 0;
		
		launch = false;
		canAtk = false;
		colliderTrans.gameObject.layer = 14;
		playerSwimCtrl.gameObject.layer = 14;
		
		gl.gameObject.SendMessage("CtrlFalse");
		
		gl.gameObject.SendMessage("UIOut");
		gl.gameObject.SendMessage("BossBarOut");
		gl.gameObject.SendMessage("KOBG", SendMessageOptions.DontRequireReceiver);
		
		AudioController.Play("KO");
		
		BombExp();
		RandomDeadAnim();

		yield return new WaitForSeconds(0.3f);
		BombExp();
		RandomDeadAnim();
		
		yield return new WaitForSeconds(0.3f);
		BombExp();
		RandomDeadAnim();
		
		yield return new WaitForSeconds(0.3f);
		gl.ScreenFlash04();
		
		BombExp();
		RandomDeadAnim();
		
		yield return new WaitForSeconds(0.2f);
		BombExp();
		RandomDeadAnim();
		
		yield return new WaitForSeconds(0.2f);
		BombExp();
		RandomDeadAnim();
		
		yield return new WaitForSeconds(0.2f);
		gl.ScreenFlash04();
	
		BombExp();
		RandomDeadAnim();
		
		yield return new WaitForSeconds(0.2f);
		BombExp();
		RandomDeadAnim();
		
		yield return new WaitForSeconds(0.2f);
		BombExp();
		RandomDeadAnim();
		
		yield return new WaitForSeconds(0.2f);
		gl.ScreenFlash04();
		
		BombExp();
		RandomDeadAnim();
		
		yield return new WaitForSeconds(0.2f);
		BombExp();
		RandomDeadAnim();
		
		yield return new WaitForSeconds(0.2f);
		BombExp();
		RandomDeadAnim();
		
		yield return new WaitForSeconds(0.2f);
		BombExp();
		RandomDeadAnim();
		
		yield return new WaitForSeconds(0.2f);
		gl.ScreenFlash04();
		
		BombExp();
		RandomDeadAnim();
		
		yield return new WaitForSeconds(0.2f);
		BombExp();
		RandomDeadAnim();
		
		yield return new WaitForSeconds(0.2f);
		BombExp();
		RandomDeadAnim();
		
		yield return new WaitForSeconds(0.2f);
		BombExp();
		RandomDeadAnim();
		
		yield return new WaitForSeconds(0.2f);
		gl.DeadFlash();
		
		BombExp();
		
		// ShowBrokeShip is sent only while the player still has hp.
		if(playerSwimCtrl.hp > 0){
				gl.gameObject.SendMessage("ShowBrokeShip", SendMessageOptions.DontRequireReceiver);
		}
		
		bossRender.enabled = false;
		AudioController.Play("BossDead");
		// Together with the next wait, LoadLevel comes 6 s after the boss is hidden, about 9.7 s
		// after Dead starts.
		yield return new WaitForSeconds(1);
		yield return new WaitForSeconds(5);
		gl.gameObject.SendMessage("LoadLevel");
		
	}
	
	/// <summary>
	/// Restarts the same Dead clip from the top and plays BossHurt on every call.
	/// </summary>
	public void RandomDeadAnim()
	{
		bossAnim.Stop();
		bossAnim.Play("Dead");
		AudioController.Play("BossHurt");
	}

	public void BombExp()
	{
		// Offsets are random within ±0.2 in x and -0.2 to 0.1 in y, so the blasts scatter around
		// the collider.
		float posX = colliderTrans.position.x + UnityEngine.Random.Range(-0.2f,0.2f);
		float posY = colliderTrans.position.y + UnityEngine.Random.Range(-0.2f,0.1f);
		float posZ = colliderTrans.position.z;
		
		AudioController.Play("BombExp");
			
		bombExpInstance = PoolManager.Pools["GamePool"].Spawn(bombExpPrefab, new Vector3(posX,posY - 0.015f,posZ + 0.09f),Quaternion.Euler(0,0,0));
		
		magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(posX, posY + 0.14f, posZ - 0.05f), Quaternion.Euler(35,0,0));
		magicGlowInstance.SendMessage("FireColor", SendMessageOptions.DontRequireReceiver);
			
		// The integer Range excludes 2, so this gives 0 or 1 and mirrors half the explosions.
		int left_right = UnityEngine.Random.Range(0,2);
		
		Vector3 scale = bombExpInstance.localScale;
		if(left_right == 0){
			scale.x = 1;
		}else{
			scale.x = -1;
		}
		bombExpInstance.localScale = scale;
		
		// 5/4.5 ≈ 1.11 s before the explosion returns to the pool.
		PoolManager.Pools["GamePool"].Despawn(bombExpInstance,(5.0f/4.5f));
		
		cameraCtrl.Shake04();
		
	}
	
	public void Main() {}
}

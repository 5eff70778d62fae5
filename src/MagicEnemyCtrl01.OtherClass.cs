using UnityEngine;
using System.Collections;
using PathologicalGames;

public partial class MagicEnemyCtrl01 : MonoBehaviour 
{
	private IEnumerator _coroutine;
	private AsyncOperation _async;
	
	public string enemyName;
	public int currentLocIndex;
	public int itemsNum;
	public bool isBossEnemy;
	public bool hasPhase;
	public int phaseNum;
	public int phaseIdx;
	public float enemySpeed;
	public float enemyAttackSpeed;
	public float enemyCatchSpeed;
	public int hp;
	public int attack;
	public int hitRecorver;
	public int enemyDefense;
	public int hp2;
	public int attack2;
	public int hitRecorver2;
	public int enemyDefense2;
	public int hp3;
	public int attack3;
	public int hitRecorver3;
	public int enemyDefense3;

	public Transform triggerEnterD;
	public Transform triggerExitD;
	public Transform triggerEnterTextD;
	public Transform enemyOnCollis;
	public Transform burnPoint01;
	public Transform burnPoint02;
	public Transform burnPoint03;

	public bool useGrav;
	public bool dashStart;
	public int demageEfxCountIsOdd;
	public int demageEfxCounter;
	public bool kill;
	public bool burn;
	public bool burn02;
	public bool spawFixNum;
	public string animName;
	public bool idle;
	public bool move;
	public bool jump;
	public bool down;
	public bool roar;
	public bool angry;
	public bool dash;
	public bool immune;
	public bool doBoom;
	
	public Transform[] targetsTransform;
	public Transform targetTrans;
	private Transform bloodTelepoPoint01;
	private Transform bloodTelepoPoint02;
	public Transform[] targetsCatch;
	public Transform[] targetsCatchGrabed;

	public float dist01;
	public float dist02;
	public float dist03;
	public float dist04;
	public float dist05;
	public float dist06;
	public float dist07;
	public float dist08;
	public float dist09;
	public float dist10;
	public float aggroRadius;
	public AnimationCurve attackDHCurve01;
	public AnimationCurve attackPVCurve01;
	public float attackDH;
	public float attackPV;
	public AnimationCurve attackDHCurve02;
	public AnimationCurve attackPVCurve02;
	public float attackDH02;
	public float attackPV02;
	public AnimationCurve dashDHCurve;
	public AnimationCurve dashPVCurve;
	public float dashDH;
	public float dashPV;
	
	public Transform shadowPrefab;
	private Transform shadowInstance;
	public bool spawnShadowNow;
	public bool crashCamera;
	
	public PlayerControl playerControl;
	public GameLogic gameLogic;
	public GameSettings gameSettings;
	public GameData gameData;
	public LevelFunction levelFunction;
	public DoorController doorController;
	public EnemyWeapons enemyWeapons;
	public BigBossDie bossDieReward;
	public ShareAttr shareAttr;
	public ModifyColor modifyColor;
	public DropItems dropItems;
	public HpEfx hpEfx;
	public TimeController timeController;
	public WaveSpawn waveSpawn;
	public AIJoyClickManager aiJoyClickManager;
	
	public Transform thisTransform;
	public Transform thisAnimTrans;
	public Animation thisAnim;
	public Renderer animRender;
	public CharacterController thisController;
	public SmoothMoves.BoneAnimation thisBoneAnim;
	
	public Transform triggerObjInstance;
	public Transform triggerObjInstanceD;
	public Transform triggerObjTextInstance;
	public Transform triggerObjTextInstanceD;
	public Transform triggerObjTextInstanceG;

	public Transform foodPrefab;
	public Transform foodInstance;
	public Transform coinPrefab;
	public Transform coinInstance;
	public Transform bijouPrefab;
	public Transform bijouInstance;
	public Transform weaponsItemPrefab;
	public Transform weaponsItemInstance;

	public Transform flashPrefab;
	public Transform flashInstance;
	public Transform flashPrefabNew;
	public Transform flashInstanceNew;
	public Transform bloodPoint;
	
	public Transform shootShockWavePrefab;
	public Transform shootShockWaveInstance;
	public Transform shootBulletPrefab;
	public Transform shootBulletInstance;
	public Transform shootArrowPrefab;
	public Transform shootArrowInstance;
	public Transform burnPrefab;
	public Transform freeze01Prefab;
	public Transform freeze02Prefab;
	public Transform shockPrefab;
	public Transform iceFreezePrefab;
	public Transform stone01Prefab;
	public Transform stone02Prefab;
	public Transform deadSmokePrefab;
	public Transform deadSmokeInstance;
	public Transform shootHitEfxP01;
	public Transform shootHitEfxP02;
	public Transform shootHitEfxP03;
	public Transform shootHitEfxP04;
	public Transform shootHitEfxP05;
	public Transform shootHitEfxP06;
	public Transform hitEfxP01;
	public Transform hitEfxP02;
	public Transform hitEfxP03;
	public Transform hitEfxP04;
	public Transform hitEfxP05;
	public Transform shootHitEfxInstance01;
	public Transform shootHitEfxInstance02;
	public Transform shootHitEfxInstance03;
	public Transform shootHitEfxInstance04;
	public Transform shootHitEfxInstance05;
	public Transform shootHitEfxInstance06;
	private Transform hurtFilterPrefab;
	private Transform hurtFilterPrefabNew;
	private Transform hurtFilterInstance;
	private Transform hurtFilterInstanceNew;
	public Transform spawnBlood01;
	public Transform spawnBlood02;
	public Transform spawnBlood03;
	public Transform spawnBlood04;
	public Transform spawnBlood05;
	public Transform spawnBlood06;
	
	public Transform flamePrefab01;
	public Transform flamePrefab02;
	public Transform flamePrefab03;
	public Transform flameStormPrefab01;
	public Transform flameStormPrefab02;
	public Transform flameStormPrefab03;
	public Transform flamePrefab01Instance;
	public Transform flamePrefab02Instance;
	public Transform flamePrefab03Instance;
	public Transform flameStormPrefab01Instance;
	public Transform flameStormPrefab02Instance;
	public Transform flameStormPrefab03Instance;
	public Transform iceDartPrefab;
	public Transform iceDartPrefabInstance;
	
	public Transform healthPointBar;
	public Transform healthPoint;
	private Transform hpBarInstance;
	public float nowHP;
	public float HP;
	private exPosition m_exPos;
	
	public Transform attackRangePrefab;
	public Transform attackRangeInstance;
	public Transform throwPrefab;
	public Transform ammoPrefab;
	public Transform portalPrefab;
	public Transform roarCryPrefab;
	public Transform roarCryInstance;
	public Transform angerPrefabR;
	public Transform angerPrefabL;
	public Transform fallAfterPrefab;
	
	public Transform fallDest01;
	public Transform fallDest02;
	public Transform fallDest03;
	public Transform fallDest04;
	public Transform fallDest05;
	public Transform fallDest06;
	public Transform fallDest07;
	public Transform fallDest08;
	public Transform fallDest09;
	public Transform fallDest10;
	public Transform fallDest11;
	public Transform fallDest12;
	
	public Vector3 loc01;
	public Vector3 loc02;
	public Vector3 loc03;
	public Vector3 loc04;
	public Vector3 loc05;
	public Vector3 loc06;
	public Vector3 loc07;
	public Vector3 loc08;
	public Vector3 loc09;
	public Vector3 loc10;
	public Vector3 loc11;
	public Vector3 loc12;
	
	public float moveH;
	public float moveV;
	public float moveHTmp;
	public float moveVTmp;
	private Transform gPad;

#if UNITY_IPHONE || UNITY_ANDROID || UNITY_BLACKBERRY || UNITY_WP8
	public Joystick moveTouchPad;
	public Joystick catchTouchPad;
#endif

	public bool playerDead;

	private Transform killShadowInstance01;
	private Transform killShadowInstance02;
	private Transform iceFreezeInstance01;
	private Transform spawnShadowInstance;
	private magicPortalIn magicPortalIn01;
	public Transform magicPortalInPrefab;
	public Transform magicPortalInInstance;
	public Transform magicPortalOutPrefab;
	public Transform magicPortalOutInstance;
	public Transform skillBoardPrefab;
	public Transform skillBoardInstance;
	public Transform castLinePrefab;
	public Transform castLineInstance;
	public Transform bossDiePrefab;
	public Transform bossDieInstance;
	
	IEnumerator Start ()
	{
		if(!isBossEnemy)
		{
			thisAnim["Appear"].time = 0.6f;
			thisAnim.Play("Appear");
		}
		thisAnim["Attack02"].layer = 1;
		triggerObjInstance = (Transform)PoolManager.Pools["Trigger"].Spawn(triggerEnterD,enemyOnCollis.position,Quaternion.Euler(0,0,0));
		triggerObjInstance.parent = enemyOnCollis;
		triggerObjInstanceD = (Transform)PoolManager.Pools["Trigger"].Spawn(triggerExitD,enemyOnCollis.position,Quaternion.Euler(0,0,0));
		triggerObjInstanceD.parent = enemyOnCollis;
		triggerObjTextInstance = (Transform)PoolManager.Pools["Trigger"].Spawn(triggerEnterTextD,enemyOnCollis.position,Quaternion.Euler(0,0,0));
		triggerObjTextInstance.parent = enemyOnCollis;
		triggerObjTextInstanceD = (Transform)PoolManager.Pools["Trigger"].Spawn(triggerEnterTextD,enemyOnCollis.position,Quaternion.Euler(0,0,0));
		triggerObjTextInstanceD.parent = enemyOnCollis;

		hpBarInstance = (Transform)PoolManager.Pools["PrePool"].Spawn(healthPointBar,thisTransform.position + new Vector3(0, healthPointBar.localPosition.y, 0),Quaternion.Euler(0,0,0));
		hpBarInstance.GetComponent<HpUI>().hud = this;
		hpBarInstance.GetComponent<HpUI>().maxHP = HP;
		hpBarInstance.GetComponent<HpUI>().hpBarParent = hpBarInstance;
		hpBarInstance.GetComponent<HpUI>().hpLabel = healthPoint;
		hpBarInstance.GetComponent<HpUI>().timer = 0;
				
		modifyColor.ColorRecover();
		
		//UseGravity
		if(!isBossEnemy)
		{
			gameObject.AddComponent<Rigidbody>().isKinematic = true;
			gameObject.AddComponent<CharacterController>().slopeLimit = 60;
			thisController = (CharacterController)gameObject.GetComponent(typeof(CharacterController));

			yield return new WaitForSeconds(0.6f);
			useGrav = false;
			gameObject.AddComponent<ShareAttr>();
		}
	}
	
	void Update ()
	{
		if(playerControl == null)
		{
			if(GameObject.FindWithTag("Player") != null)
			targetTrans = GameObject.FindWithTag("Player").transform;
			if(GameObject.Find("PlayerCtrl") != null)
			playerControl = (PlayerControl)GameObject.Find("PlayerCtrl").GetComponent(typeof(PlayerControl));
		}
	}

	float GetMotionDist(float time, float dh_eathTime, AnimationCurve dhCurve, float pv_eathTime, AnimationCurve pvCurve)
	{
		float DH = dhCurve.Evaluate(time/dh_eathTime);
		float PV = pvCurve.Evaluate(time/pv_eathTime);
	
		return Mathf.Max(DH, PV);
	}
	
	public void OnServerInitialized()
	{
		Debug.Log("Server initialized");
	}

	IEnumerator DamageBloodRepeat()
	{
		for(int i = 0; i <= 2; i++)
		{
			DamageBlood01();
			yield return new WaitForSeconds(0.1f);
		}
	}

	IEnumerator FirstFreeze()
	{
		modifyColor.ColorRecover();
		yield return new WaitForSeconds(0.1f);
		modifyColor.ColorFreeze();
		yield return new WaitForSeconds(0.05f);
		modifyColor.ColorRecover();
	}

	IEnumerator Idle()
	{
		yield return new WaitForSeconds(Random.Range(0.5f, 1));
		float rand01 = Random.value;
		
		if(rand01 > 0.7f)
		{
			Angry();
		}
		else
		{
			StartCoroutine("Query");
		}
		
		float rand02 = Random.value;
		
		if(rand02 >= 0.7f)
		{
			yield return new WaitForSeconds(Random.Range(0.5f, 1.5f));
			
			float rand03 = Random.value;
			
			if(rand03 > 0.7f)
			{
				StartCoroutine(Roar());
			}
			else
			{
				Laugh();
			}
		}
	}
	
	IEnumerator Query()
	{
		yield return new WaitForSeconds(0.4f);
		
		float rand01 = Random.value;
		
		if(rand01 > 0.5f)
		{
			Angry();
		}
		else
		{
			StartCoroutine("Query");
		}
	}
	
	IEnumerator Shake()
	{
		if(thisAnimTrans.localScale.x > 0)
		{
			SpawnAngerEfxR();
		}
		else
		{
			if(thisAnimTrans.localScale.x < 0)
			{
				SpawnAngerEfxL();
			}
		}
		
		yield return new WaitForSeconds(0.22f);
		
		if(thisAnimTrans.localScale.x > 0)
		{
			SpawnAngerEfxR();
		}
		else
		{
			if(thisAnimTrans.localScale.x < 0)
			{
				SpawnAngerEfxL();
			}
		}
		
		yield return new WaitForSeconds(0.22f);
		
		if(thisAnimTrans.localScale.x > 0)
		{
			SpawnAngerEfxR();
		}
		else
		{
			if(thisAnimTrans.localScale.x < 0)
			{
				SpawnAngerEfxL();
			}
		}
		
		yield return new WaitForSeconds(0.22f);
		
		if(thisAnimTrans.localScale.x > 0)
		{
			SpawnAngerEfxR();
		}
		else
		{
			if(thisAnimTrans.localScale.x < 0)
			{
				SpawnAngerEfxL();
			}
		}
	}

	IEnumerator FallThrow(int damege)
	{
		StopCoroutine("Attack01");
		StopCoroutine("Attack02");
		StopCoroutine("Attack03");
		StopCoroutine("Magic");
		StopCoroutine("Throw");
		thisAnim.Play("Fall01");
		useGrav = false;
		if(shareAttr.thisAnimTrans.localScale.x < 0)
		{
			thisTransform.position = targetTrans.position + new Vector3(-0.01f, 0.08f, 0);
			float newX= -0.000992f;
			Vector3 tmp = thisAnimTrans.localScale;
			tmp.x = newX;
			thisAnimTrans.localScale = tmp;
			yield return new WaitForSeconds(0.19f);
			useGrav = true;
			float newX02= 0.000992f;
			Vector3 tmp02 = thisAnimTrans.localScale;
			tmp02.x = newX02;
			thisAnimTrans.localScale = tmp02;
			ProcessHpFallThrow(damege);
		}
		else
		{
			thisTransform.position = targetTrans.position + new Vector3(0.01f, 0.08f, 0);
			float newX= 0.000992f;
			Vector3 tmp = thisAnimTrans.localScale;
			tmp.x = newX;
			thisAnimTrans.localScale = tmp;
			yield return new WaitForSeconds(0.19f);
			useGrav = true;
			float newX02= -0.000992f;
			Vector3 tmp02 = thisAnimTrans.localScale;
			tmp02.x = newX02;
			thisAnimTrans.localScale = tmp02;
			ProcessHpFallThrow(damege);
		}
	}
	
	IEnumerator Blink()
	{
		animRender.enabled = false;
		yield return new WaitForSeconds(0.11f);
		animRender.enabled = true;
		yield return new WaitForSeconds(0.093f);
		animRender.enabled = false;
		yield return new WaitForSeconds(0.08f);
		animRender.enabled = true;
		yield return new WaitForSeconds(0.07f);
		animRender.enabled = false;
		yield return new WaitForSeconds(0.06f);
		animRender.enabled = true;
		yield return new WaitForSeconds(0.05f);
		animRender.enabled = false;
		yield return new WaitForSeconds(0.04f);
		animRender.enabled = true;
		yield return new WaitForSeconds(0.03f);
		animRender.enabled = false;
		yield return new WaitForSeconds(0.03f);
		animRender.enabled = true;
		yield return new WaitForSeconds(0.03f);
		animRender.enabled = false;
		yield return new WaitForSeconds(0.03f);
		animRender.enabled = true;
		yield return new WaitForSeconds(0.03f);
		animRender.enabled = false;
		yield return new WaitForSeconds(0.03f);
		animRender.enabled = true;
		yield return new WaitForSeconds(0.03f);
		animRender.enabled = false;
		yield return new WaitForSeconds(0.03f);
		animRender.enabled = true;
		yield return new WaitForSeconds(0.03f);
		animRender.enabled = false;
		yield return new WaitForSeconds(0.03f);
		animRender.enabled = true;
		yield return new WaitForSeconds(0.03f);
		animRender.enabled = false;
		yield return new WaitForSeconds(0.03f);
		animRender.enabled = true;
		yield return new WaitForSeconds(0.03f);
		PoolManager.Pools["Enemy"].Despawn(thisTransform);
		spawnShadow.DeSpawn();
		deadSmokeInstance = (Transform)PoolManager.Pools["PublicPool"].Spawn(deadSmokePrefab, thisTransform.position + new Vector3(0, 0, -0.02f), Quaternion.Euler(0, 0, 0));
		PoolManager.Pools["PublicPool"].Despawn(deadSmokeInstance, 1);
		deadSmokeInstance = null;

		int rand01 = Random.Range(0, 6);
		
		if(rand01 == 0)
		{
			foodInstance = (Transform)PoolManager.Pools["PublicPool"].Spawn(foodPrefab, thisTransform.position + new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));
			foodInstance = null;
		}
		else if(rand01 == 1)
		{
			bijouInstance = (Transform)PoolManager.Pools["PublicPool"].Spawn(bijouPrefab, thisTransform.position + new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));
			bijouInstance = null;
		}
		else
		{
			coinInstance = (Transform)PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTransform.position + new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));
			coinInstance = null;
		}
		
		foodInstance = null;
		bijouInstance = null;
		coinInstance = null;

		//General weapon drop
		if(gameLogic.canDropWeapons == true)
		{
			float rand = Random.value;
			
			if(rand > 0.95f)
			{
				weaponsItemInstance = (Transform)PoolManager.Pools["PrePool"].Spawn(weaponsItemPrefab, new Vector3(thisTransform.position.x, thisTransform.position.y, thisTransform.position.z), Quaternion.Euler(0, 0, 0));
				weaponsItemInstance.SendMessage("SetWeaponsIndex", enemyWeapons.weaponsIndex, SendMessageOptions.DontRequireReceiver);
				weaponsItemInstance = null;
			}
		}
	}
	
	IEnumerator KillShake()
	{
		thisAnim.Stop("KillShake");
		thisAnim.Play("KillShake02");
		
		flashInstance = (Transform)PoolManager.Pools["PublicPool"].Spawn(flashPrefab, thisTransform.position + new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
		flashInstanceNew = (Transform)PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, thisTransform.position + new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
		
		if(flashInstance != null)
		PoolManager.Pools["PublicPool"].Despawn(flashInstance, 0.4166667f);
		if(flashInstanceNew != null)
		PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 0.16f);
		
		KillBlood();
		yield return new WaitForSeconds(0.1f);
		KillBlood();
		yield return new WaitForSeconds(0.1f);
		flashInstance = (Transform)PoolManager.Pools["PublicPool"].Spawn(flashPrefab, thisTransform.position + new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
		flashInstanceNew = (Transform)PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, thisTransform.position + new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
		
		if(flashInstance != null)
		PoolManager.Pools["PublicPool"].Despawn(flashInstance, 0.4166667f);
		if(flashInstanceNew != null)
		PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 0.16f);
		
		flashInstance = null;
		flashInstanceNew = null;
		yield return new WaitForSeconds(0.1f);
		KillBlood();
		yield return new WaitForSeconds(0.1f);
		KillBlood();
	}

	IEnumerator FallDead()
	{
		thisAnim.Stop("Cought");
		thisAnim.Play("Kill04");
		yield return new WaitForSeconds(0.42f);
		flashInstance = (Transform)PoolManager.Pools["PublicPool"].Spawn(flashPrefab, thisTransform.position + new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
		flashInstanceNew = (Transform)PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, thisTransform.position + new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
		
		if(flashInstance != null)
		PoolManager.Pools["PublicPool"].Despawn(flashInstance, 0.4166667f);
		if(flashInstanceNew != null)
		PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 0.16f);
		
		yield return new WaitForSeconds(0.94f);
		spawnShadow.Hide();
		yield return new WaitForSeconds(0.66f);
		spawnShadow.Show();
	}
	
	IEnumerator FreezeHold()
	{
		thisAnim.Stop("Freeze01");
		thisAnim.Stop("Freeze02");
		yield return new WaitForSeconds(0.001f);
		modifyColor.ColorRecover();
		yield return new WaitForSeconds(0.05f);
		modifyColor.ColorFreeze();
		yield return new WaitForSeconds(0.05f);
		modifyColor.ColorRecover();
		yield return new WaitForSeconds(0.05f);
		modifyColor.ColorFreeze();
		yield return new WaitForSeconds(0.05f);
		modifyColor.ColorRecover();
		yield return new WaitForSeconds(Random.Range(0.2f, 0.4f));
		modifyColor.ColorFreeze();
	}
	
	IEnumerator FreezeBreak()
	{
		thisAnim.Stop("Freeze01");
		thisAnim.Stop("Freeze02");
		if(iceFreezeInstance != null)
		{
			iceFreezeInstance.SendMessage("Break", SendMessageOptions.DontRequireReceiver);
			AudioController.Play("FreezeBreak");
			
			iceFreezeInstance = null;
		}
		yield break;
	}
	
	IEnumerator BreakBefroze()
	{
		modifyColor.ColorRecover();
		yield return new WaitForSeconds(0.1f);
		modifyColor.ColorFreeze();
		yield return new WaitForSeconds(0.05f);
		modifyColor.ColorRecover();
	}
	
	IEnumerator Freeze()
	{
		if(dash)
		{
			dash = false;
			thisAnim.Stop("Dash");
		}
		StopCoroutine("FirstFreeze");
		StartCoroutine("FirstFreeze");
		burn = false;
		burn02 = false;
		modifyColor.ColorRecover();
		StopCoroutine("Attack01");
		StopCoroutine("Attack02");
		StopCoroutine("Attack03");
		StopCoroutine("Magic");
		StopCoroutine("Throw");
		
		int rand01 = Random.Range(1, 3);
		
		if(rand01 == 1)
		{
			thisAnim.Play("Freeze01");
		}
		else
		{
			thisAnim.Play("Freeze02");
		}
		
		iceFreezeInstance = (Transform)PoolManager.Pools["PublicPool"].Spawn(iceFreezePrefab, thisTransform.position + new Vector3(0, 0, -0.02f), Quaternion.Euler(0, 0, 0));
		AudioController.Play("IceFreeze");
		yield return new WaitForSeconds(6);
		
		thisAnim.Stop("Freeze01");
		thisAnim.Stop("Freeze02");
		if(iceFreezeInstance != null)
		{
			iceFreezeInstance.SendMessage("Break", SendMessageOptions.DontRequireReceiver);
			AudioController.Play("FreezeBreak");
			
			iceFreezeInstance = null;
		}
	}
	
	void SpawnAngerEfxL()
	{
		Vector3 tmpLoc = thisTransform.position + new Vector3(-0.1f, 0, 0.02f);
		Transform angerEfx = (Transform)PoolManager.Pools["PublicPool"].Spawn(angerPrefabL, tmpLoc, Quaternion.Euler(0, 0, 0));
	}
	
	void SpawnAngerEfxR()
	{
		Vector3 tmpLoc2 = thisTransform.position + new Vector3(0.1f, 0, 0.02f);
		Transform angerEfx2 = (Transform)PoolManager.Pools["PublicPool"].Spawn(angerPrefabR, tmpLoc2, Quaternion.Euler(0, 0, 0));
	}

	void SpawnHurtFilterRed()
	{
		hurtFilterInstance = (Transform)PoolManager.Pools["PublicPool"].Spawn(hurtFilterPrefab, thisTransform.position, Quaternion.Euler(0, 0, thisTransform.position.z));
		if(hurtFilterInstance != null)
		PoolManager.Pools["PublicPool"].Despawn(hurtFilterInstance, 0.16f);

		hurtFilterInstanceNew = (Transform)PoolManager.Pools["PublicPool"].Spawn(hurtFilterPrefabNew, thisTransform.position, Quaternion.Euler(0, 0, thisTransform.position.z));
		if(hurtFilterInstanceNew != null)
		PoolManager.Pools["PublicPool"].Despawn(hurtFilterInstanceNew, 0.16f);
		hurtFilterInstance = null;
		hurtFilterInstanceNew = null;
	}
	
	void SpawnKillBlood01()
	{
		if (gameLogic.isMulti == false)
		{
			Vector3 target = thisTransform.position;
			Vector3 launch = target + (5.0f) * new Vector3(0, 0.3f, 0);
			Vector3 diff = target - launch;
			launch += diff * (5.0f);

			bloodTelepoPoint01 = (Transform)PoolManager.Pools["PublicPool"].Spawn(spawnBlood01, launch, spawnBlood01.rotation);
		}
		else
		{
			Vector3 target = thisTransform.position;
			Vector3 launch = target + (5.0f) * new Vector3(0, 0.3f, 0);
			Vector3 diff = target - launch;
			launch += diff * (5.0f);

			bloodTelepoPoint01 = (Transform)PoolManager.Pools["PublicPool"].Spawn(spawnBlood01, launch, spawnBlood01.rotation);
		}
	}
	
	void SpawnKillBlood02()
	{
		if (gameLogic.isMulti == false)
		{
			Vector3 target = thisTransform.position;
			Vector3 launch = target + (5.0f) * new Vector3(0, 0.3f, 0);
			Vector3 diff = target - launch;
			launch += diff * (5.0f);

			bloodTelepoPoint02 = (Transform)PoolManager.Pools["PublicPool"].Spawn(spawnBlood02, launch, spawnBlood02.rotation);
		}
		else
		{
			Vector3 target = thisTransform.position;
			Vector3 launch = target + (5.0f) * new Vector3(0, 0.3f, 0);
			Vector3 diff = target - launch;
			launch += diff * (5.0f);

			bloodTelepoPoint02 = (Transform)PoolManager.Pools["PublicPool"].Spawn(spawnBlood02, launch, spawnBlood02.rotation);
		}
	}
	
	void SpawnKillBlood03()
	{
		if (gameLogic.isMulti == false)
		{
			Vector3 target = thisTransform.position;
			Vector3 launch = target + (5.0f) * new Vector3(0, 0.3f, 0);
			Vector3 diff = target - launch;
			launch += diff * (5.0f);
			
			bloodTelepoPoint01 = (Transform)PoolManager.Pools["PublicPool"].Spawn(spawnBlood01, launch, spawnBlood01.rotation);
		}
		else
		{
			Vector3 target = thisTransform.position;
			Vector3 launch = target + (5.0f) * new Vector3(0, 0.3f, 0);
			Vector3 diff = target - launch;
			launch += diff * (5.0f);
			
			bloodTelepoPoint01 = (Transform)PoolManager.Pools["PublicPool"].Spawn(spawnBlood01, launch, spawnBlood01.rotation);
		}
	}

	void SpawnKillBlood04()
	{
		if (gameLogic.isMulti == false)
		{
			Vector3 target = thisTransform.position;
			Vector3 launch = target + (5.0f) * new Vector3(0, 0.3f, 0);
			Vector3 diff = target - launch;
			launch += diff * (5.0f);
			
			bloodTelepoPoint02 = (Transform)PoolManager.Pools["PublicPool"].Spawn(spawnBlood02, launch, spawnBlood02.rotation);
		}
		else
		{
			Vector3 target = thisTransform.position;
			Vector3 launch = target + (5.0f) * new Vector3(0, 0.3f, 0);
			Vector3 diff = target - launch;
			launch += diff * (5.0f);
			
			bloodTelepoPoint02 = (Transform)PoolManager.Pools["PublicPool"].Spawn(spawnBlood02, launch, spawnBlood02.rotation);
		}
	}

	void SpawnKillBlood05()
	{
		if (gameLogic.isMulti == false)
		{
			Vector3 target = thisTransform.position;
			Vector3 launch = target + (5.0f) * new Vector3(0, 0.3f, 0);
			Vector3 diff = target - launch;
			launch += diff * (5.0f);
			
			bloodTelepoPoint01 = (Transform)PoolManager.Pools["PublicPool"].Spawn(spawnBlood03, launch, spawnBlood03.rotation);
		}
		else
		{
			Vector3 target = thisTransform.position;
			Vector3 launch = target + (5.0f) * new Vector3(0, 0.3f, 0);
			Vector3 diff = target - launch;
			launch += diff * (5.0f);
			
			bloodTelepoPoint01 = (Transform)PoolManager.Pools["PublicPool"].Spawn(spawnBlood03, launch, spawnBlood03.rotation);
		}
	}
	
	void SpawnKillBlood06()
	{
		if (gameLogic.isMulti == false)
		{
			Vector3 target = thisTransform.position;
			Vector3 launch = target + (5.0f) * new Vector3(0, 0.3f, 0);
			Vector3 diff = target - launch;
			launch += diff * (5.0f);
			
			bloodTelepoPoint02 = (Transform)PoolManager.Pools["PublicPool"].Spawn(spawnBlood04, launch, spawnBlood04.rotation);
		}
		else
		{
			Vector3 target = thisTransform.position;
			Vector3 launch = target + (5.0f) * new Vector3(0, 0.3f, 0);
			Vector3 diff = target - launch;
			launch += diff * (5.0f);
			
			bloodTelepoPoint02 = (Transform)PoolManager.Pools["PublicPool"].Spawn(spawnBlood04, launch, spawnBlood04.rotation);
		}
	}
}

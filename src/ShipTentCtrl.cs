/*
 * Drives a tentacle enemy that bursts out of the ground near the player, attacks when the player
 * is close, sinks away and reappears elsewhere until its hit points run out. Spawn resets hp and
 * starts Show, which plays smoke, debris and the rise, then turns on the ai flag. Update then
 * keeps the tentacle on followPos, runs Ai and fades the shadow. Ai triggers attacks and periodic
 * Hide calls. Each Hide either loops back through WinkPos and Show or, once hp is at or below
 * zero, sends "TentDead" to the GameLogic object. The damage handlers lower hp, spawn the hit
 * effects and can start Hide early.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// One component holds the state for the whole loop: the ai flag, timers, hp and the pooled effect
/// instances.
/// </summary>
[System.Serializable]
public class ShipTentCtrl : MonoBehaviour
{
	//-Public-
	public  Transform	rootTrans;
	public  Transform   followPos;
	public  Transform   moveAnimTrans;
    public  Animation   moveAnim;
    public  Animation   tentAnim;
	public  tk2dSprite	shadowSprite;
	public  Transform   atkPos;
	/// <summary>
	/// hpSet is the starting value copied into hp by Spawn; hp is lowered by every damage handler
	/// and may go below zero.
	/// </summary>
	public  int         hpSet;
	public  int         hp;
	//-Private-
	private Transform   thisTrans;
	private Transform   targetTrans;
	private Transform	boundryLeft;
	private Transform	boundryRight;
	private CameraCtrl  cameraCtrl;
	private GameObject  gl;
	/// <summary>
	/// True while any of the four full-body clips plays. Ai waits for this to be false before it
	/// starts another attack.
	/// </summary>
	private bool		isAttack;
	/// <summary>
	/// Target for the shadow fade in Update: true fades the alpha toward 1, false fades it toward
	/// 0.
	/// </summary>
	private bool		shadowFade;
	public	float		shadowFadeInSpeed;
	public	float		shadowFadeOutSpeed;
	public  Transform   flashPos01;
	public  Transform   flashPos02;
	private AudioController publicAudio;
	private bool		ai;
	/// <summary>
	/// atkInterval starts at 0, so the first time the player is in range the attack timer passes at
	/// once.
	/// </summary>
	private float		atkTime;
	private float		atkInterval;
	public  float       atkIntervalMin;
	public  float       atkIntervalMax;
	private float		winkTime;
	/// <summary>
	/// The first Hide comes after 4.5 seconds; later gaps are drawn between winkIntervalMin and
	/// winkIntervalMax.
	/// </summary>
	private float		winkInterval = 4.5f;
	public  float       winkIntervalMin;
	public  float       winkIntervalMax;
	private int         atk = 10;
	/// <summary>
	/// Scratch fields reused by every AttackCast call.
	/// </summary>
	private Collider[]  hitsC;
	private Collider    hitC;
	public	LayerMask	hitMask;
	private Transform   smoke01Prefab;
	private Transform   smoke02Prefab;
	private Transform   piecePrefab;
	private Transform   flashPrefab;
	private Transform   flashInstance;
	private Transform   flashPrefabNew;
	private Transform   flashInstanceNew;
	private Transform   damagePrefab;
	private Transform   damageInstance;
    private tk2dTextMesh textMesh;
    /// <summary>
    /// Set by DamageText and read again by DamageBlood01, so the blood appears at the same flash
    /// point as the damage number.
    /// </summary>
    private Vector3     pos;
    private Transform   bloodPrefab;
	private Transform   bloodInstance;
    //--override function--
    public virtual void Awake()
	{
		// Every lookup needs its tagged or named object in the scene, because the result is
		// dereferenced with no null check.
		publicAudio			= ((AudioController)GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController)));
		thisTrans			= ((Transform)GetComponent(typeof(Transform)));
		boundryLeft			= ((Transform)GameObject.Find("BoundryLeft").GetComponent(typeof(Transform)));
		boundryRight		= ((Transform)GameObject.Find("BoundryRight").GetComponent(typeof(Transform)));
		cameraCtrl			= ((CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl)));
		gl					= GameObject.FindWithTag("GameLogic");
	}
	
	public virtual void Start()
	{
		// Each prefab is looked up by name in its pool once. The spawn calls later depend on these
		// names existing in the pool.
		targetTrans			= ((Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform)));
        flashPrefab			= PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlash"];
        flashPrefabNew		= PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
        bloodPrefab			= PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["BloodAnim"];
        damagePrefab		= PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["DamageText"];
		smoke01Prefab		= PathologicalGames.PoolManager.Pools["GamePool"].prefabs["PushWallSmoke01"];
		smoke02Prefab		= PathologicalGames.PoolManager.Pools["GamePool"].prefabs["PushWallSmoke02"];
		piecePrefab			= PathologicalGames.PoolManager.Pools["GamePool"].prefabs["ShipPiece"];
		// The body clips share layer 0, so CrossFade between them replaces one with the other.
		tentAnim["Show"].layer = 0;
		tentAnim["Hide"].layer = 0;
		tentAnim["Idle"].layer = 0;
		tentAnim["Attack01"].layer = 0;
		tentAnim["Attack02"].layer = 0;

		// Hurt sits on a higher layer in additive mode, so it plays on top of whatever body clip
		// runs without stopping it.
		tentAnim["Hurt"].layer = 1;
		tentAnim["Hurt"].blendMode = AnimationBlendMode.Additive;
	}
	
	public virtual void Update()
	{
		// Ai runs before isAttack is refreshed, so it sees the value from the previous frame.
		FollowPos();
		if(ai) Ai();
		if(tentAnim.IsPlaying("Show") || tentAnim.IsPlaying("Hide") || tentAnim.IsPlaying("Attack01") || tentAnim.IsPlaying("Attack02")) isAttack = true; else isAttack = false;
		// Alpha changes by speed times frame time each frame until it passes the bound. For
		// example, a fade-out speed of 2 at 60 fps takes 1/30 off per frame, about half a second
		// from 1 to 0.
		if(!shadowFade)
		{
			if(shadowSprite.color.a > 0)
			{
				float shadowSpriteColorA = shadowSprite.color.a - Time.deltaTime * shadowFadeOutSpeed;
				Color shadowSpriteColor = shadowSprite.color;
				shadowSpriteColor.a = shadowSpriteColorA;
				shadowSprite.color = shadowSpriteColor;
			}
		}
		else
		{
			if(shadowSprite.color.a < 1)
			{
				float shadowSpriteColorA2 = shadowSprite.color.a + Time.deltaTime * shadowFadeInSpeed;
				Color shadowSpriteColor2 = shadowSprite.color;
				shadowSpriteColor2.a = shadowSpriteColorA2;
				shadowSprite.color = shadowSpriteColor2;
			}
		}
	}

	//--custom function--
	public virtual void FollowPos()
	{
		// Copies x and y from followPos in two separate writes and keeps this object's own z.
		Vector3 thisPos				= thisTrans.position;
		thisPos.x					= followPos.position.x;
		thisTrans.position			= thisPos;
		thisPos						= thisTrans.position;
		thisPos.y					= followPos.position.y;
		thisTrans.position			= thisPos;
		// Only the z angle of followPos is used; x and y rotation are forced to zero.
		thisTrans.rotation			= Quaternion.Euler(0, 0, followPos.eulerAngles.z);
	}

	public virtual void Ai()
	{
		// An attack is only possible when the player is within 0.3 on x and less than 0.1 on z
		// from the tentacle.
		if(Mathf.Abs(thisTrans.position.x - targetTrans.position.x) <= 0.3f)
		{
			if(Mathf.Abs(thisTrans.position.z - targetTrans.position.z) < 0.1f)
			{
				// atkTime only grows while the player is in range, so the time spent out of range
				// does not count toward the next attack.
				atkTime += Time.deltaTime;
				if(atkTime >= atkInterval && !isAttack)
				{
					atkTime = 0;
					// Each attack picks a new random gap, and the timer restarts even when the
					// layer test below blocks the attack.
					atkInterval = Random.Range(atkIntervalMin, atkIntervalMax);
                    // The attack starts only when the target's layer is 10 or 31.
                    if (targetTrans.gameObject.layer == 10 || targetTrans.gameObject.layer == 31) AttackTest();
				}
			}
		}

		// The wink timer runs whether or not the player is near. Each time it fires, Hide sinks
		// the tentacle and, while hp is above 0, moves it to a new spot.
		if(hp > 0)
		{
			winkTime += Time.deltaTime;
			if(winkTime >= winkInterval)
			{
				winkTime = 0;
				winkInterval = Random.Range(winkIntervalMin, winkIntervalMax);
				StartCoroutine(Hide());
			}
		}
	}
	public virtual void AttackTest()
	{
        // The choice depends on where the Idle loop is. Between 28% and 75% of the clip Attack02
        // is used, otherwise Attack01. Both are started by name so they can be stopped by name.
        if (tentAnim["Idle"].normalizedTime >= 0.28f && tentAnim["Idle"].normalizedTime <= 0.75f) StartCoroutine("Attack02");
        else StartCoroutine("Attack01");
    }
	public virtual IEnumerator Attack01()
	{
		// The timing runs as follows: the hit lands 0.5 s after the start (0.28 + 0.22), and the
		// return to Idle comes at 0.776 s.
		tentAnim.CrossFade("Attack01", 0.3f);
		AudioController.Play("TentCall");
		AudioController.Play("TentMove");
		yield return new WaitForSeconds(0.28f);
		AudioController.Play("TentSwish");
		yield return new WaitForSeconds(0.22f);
        // Skipped if Hide began during the wind-up, so a sinking tentacle deals no damage. It is
        // started by string so Hide's StopCoroutine by name can cancel it.
        if(!tentAnim.IsPlaying("Hide")) StartCoroutine("AttackCast01");
		yield return new WaitForSeconds(0.276f);
        if (!tentAnim.IsPlaying("Hide")) tentAnim.CrossFade("Idle", 0.6f);
    }
	public virtual IEnumerator Attack02()
	{
		tentAnim.CrossFade("Attack02", 0.3f);
		AudioController.Play("TentCall");
		AudioController.Play("TentMove");
		yield return new WaitForSeconds(0.28f);
		AudioController.Play("TentSwish");
		yield return new WaitForSeconds(0.22f);
        if(!tentAnim.IsPlaying("Hide")) StartCoroutine("AttackCast02");
		yield return new WaitForSeconds(0.276f);
        // After Attack02 the Idle loop resumes from its middle (normalizedTime 0.5) instead of
        // restarting.
        if (!tentAnim.IsPlaying("Hide"))
        {
            tentAnim.CrossFade("Idle", 0.6f);
            tentAnim["Idle"].normalizedTime = 0.5f;
        } 
    }
	public virtual IEnumerator AttackCast01()
	{
		// Two sweeps hit 0.1 either side of atkPos, 0.15 s apart. AttackCast02 does the same in
		// the opposite order.
		AttackCast(0.1f);
		yield return new WaitForSeconds(0.15f);
		AttackCast(-0.1f);
	}
	public virtual IEnumerator AttackCast02()
	{
		AttackCast(-0.1f);
		yield return new WaitForSeconds(0.15f);
		AttackCast( 0.1f);
	}

	public virtual void AttackCast(float posX)
	{
		// A sphere of radius 0.2 at a fixed height, shifted posX along x from atkPos, finds
		// colliders on hitMask. Every collider found gets one message, so hitting twice takes both
		// sweeps.
		hitsC = Physics.OverlapSphere(new Vector3(atkPos.position.x + posX, 0.1981766f, atkPos.position.z), 0.20f, hitMask.value);
		for(int i = 0; i < hitsC.Length; i++)
		{
			hitC = hitsC[i];
            // The message name tells the receiver which side the tentacle is on: L when it is left
            // of the player, else R. Objects with no handler are ignored.
            if(thisTrans.position.x <  targetTrans.position.x) hitC.gameObject.SendMessage("ProcessHpOnceL", Random.Range(atk + 1, atk - 1), SendMessageOptions.DontRequireReceiver);
			else hitC.gameObject.SendMessage("ProcessHpOnceR", Random.Range(atk + 1, atk - 1), SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public virtual IEnumerator Show()
	{
		// Smoke runs in parallel with this routine. The crash comes 1.3 s in, while the smoke
		// bursts are still spawning.
		StartCoroutine(Smoke());
		yield return new WaitForSeconds(1.3f);
		StartCoroutine(PieceGroup());
		AudioController.Play("Crash");
		yield return new WaitForSeconds(0.2f);
        //random side when spawn
        int randomX = Random.Range(1, 3);
        Vector3 rootScale = rootTrans.localScale;
        if (randomX == 1) rootScale.x = 0.82f;
        else rootScale.x = -0.82f;
        rootTrans.localScale = rootScale;
        tentAnim.Play("Show");
		// moveAnim is stopped and its local y reset to 0 so the body starts from ground level
		// rather than where Up01 left it.
		moveAnim.Stop();
		int y2 = 0;
		Vector3 moveAnimPos = moveAnimTrans.localPosition;
		moveAnimPos.y = y2;
		moveAnimTrans.localPosition = moveAnimPos;
		AudioController.Play("TentMove");
		AudioController.Play("TentCall");
		yield return new WaitForSeconds(0.2f);
		// The shadow starts fading in 1.7 s into Show, at the same moment the camera shakes.
		shadowFade = true;
		tentAnim.CrossFade("Idle", 0.3f);
		cameraCtrl.ShakeCut();
		yield return new WaitForSeconds(0.15f);
        // A zero-offset sweep hurts anything standing on the spot as the tentacle lands.
        AttackCast(0);
        yield return new WaitForSeconds(0.15f);
		// Layer 9 and ai are set last, 2.0 s after Show began (1.3 + 0.2 + 0.2 + 0.15 + 0.15).
		gameObject.layer = 9;
		ai = true;
	}
	
	public virtual IEnumerator Smoke()
	{
		Transform smokeInstance;
		float smokeScaleY		= 1.4f;
		// Seven bursts follow, 0.2 s apart. Each is jittered up to 0.1 on x around rootTrans at a
		// fixed height of 0.91 and uses one of two smoke prefabs at random.
		Vector3 smokePos		= new Vector3(rootTrans.position.x + Random.Range(-0.1f, 0.1f), 0.91f, rootTrans.position.z);
		//-
		int smokeRandom			= Random.Range(1, 3);
		if(smokeRandom == 1) smokeInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(smoke01Prefab, smokePos, Quaternion.identity); else smokeInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(smoke02Prefab, smokePos, Quaternion.identity);
		float scaleY1			= smokeScaleY;
		Vector3 smokeScale01	= smokeInstance.localScale;
		smokeScale01.y			= scaleY1;
		smokeInstance.localScale= smokeScale01;
		// Each smoke instance goes back to the pool one second after it spawns.
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(smokeInstance, 1f);
		// Debris comes after bursts 1, 2, 4 and 7, then twice more 0.2 s and 0.3 s later. That
		// gives six Piece01 calls in about 1.7 s.
		Piece01();
		yield return new WaitForSeconds(0.2f);
		//-
		smokePos				= new Vector3(rootTrans.position.x + Random.Range(-0.1f, 0.1f), 0.91f, rootTrans.position.z);
		//-
		smokeRandom				= Random.Range(1, 3);
		if(smokeRandom == 1) smokeInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(smoke01Prefab, smokePos, Quaternion.identity); else smokeInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(smoke02Prefab, smokePos, Quaternion.identity);
		float scaleY2			= smokeScaleY;
		Vector3 smokeScale02	= smokeInstance.localScale;
		smokeScale02.y			= scaleY2;
		smokeInstance.localScale= smokeScale02;
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(smokeInstance, 1f);
		Piece01();
		yield return new WaitForSeconds(0.2f);
		//-
		smokePos				= new Vector3(rootTrans.position.x + Random.Range(-0.1f, 0.1f), 0.91f, rootTrans.position.z);
		//-
		smokeRandom				= Random.Range(1, 3);
		if(smokeRandom == 1) smokeInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(smoke01Prefab, smokePos, Quaternion.identity); else smokeInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(smoke02Prefab, smokePos, Quaternion.identity);
		float scaleY3			= smokeScaleY;
		Vector3 smokeScale03	= smokeInstance.localScale;
		smokeScale03.y			= scaleY3;
		smokeInstance.localScale= smokeScale03;
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(smokeInstance, 1f);
		yield return new WaitForSeconds(0.2f);
		//-
		smokePos				= new Vector3(rootTrans.position.x + Random.Range(-0.1f, 0.1f), 0.91f, rootTrans.position.z);
		//-
		smokeRandom				= Random.Range(1, 3);
		if(smokeRandom == 1) smokeInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(smoke01Prefab, smokePos, Quaternion.identity); else smokeInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(smoke02Prefab, smokePos, Quaternion.identity);
		float scaleY4			= smokeScaleY;
		Vector3 smokeScale04	= smokeInstance.localScale;
		smokeScale04.y			= scaleY4;
		smokeInstance.localScale= smokeScale04;
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(smokeInstance, 1f);
		Piece01();
		yield return new WaitForSeconds(0.2f);
		//-
		smokePos				= new Vector3(rootTrans.position.x + Random.Range(-0.1f, 0.1f), 0.91f, rootTrans.position.z);
		//-
		smokeRandom				= Random.Range(1, 3);
		if(smokeRandom == 1) smokeInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(smoke01Prefab, smokePos, Quaternion.identity); else smokeInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(smoke02Prefab, smokePos, Quaternion.identity);
		float scaleY5			= smokeScaleY;
		Vector3 smokeScale05	= smokeInstance.localScale;
		smokeScale05.y			= scaleY5;
		smokeInstance.localScale= smokeScale05;
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(smokeInstance, 1f);
		yield return new WaitForSeconds(0.2f);
		//-
		smokePos				= new Vector3(rootTrans.position.x + Random.Range(-0.1f, 0.1f), 0.91f, rootTrans.position.z);
		//-
		smokeRandom				= Random.Range(1, 3);
		if(smokeRandom == 1) smokeInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(smoke01Prefab, smokePos, Quaternion.identity); else smokeInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(smoke02Prefab, smokePos, Quaternion.identity);
		float scaleY6			= smokeScaleY;
		Vector3 smokeScale06	= smokeInstance.localScale;
		smokeScale06.y			= scaleY6;
		smokeInstance.localScale= smokeScale06;
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(smokeInstance, 1f);
		yield return new WaitForSeconds(0.2f);
		//-
		smokePos				= new Vector3(rootTrans.position.x + Random.Range(-0.1f, 0.1f), 0.91f, rootTrans.position.z);
		//-
		smokeRandom				= Random.Range(1, 3);
		if(smokeRandom == 1) smokeInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(smoke01Prefab, smokePos, Quaternion.identity); else smokeInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(smoke02Prefab, smokePos, Quaternion.identity);
		float scaleY7			= smokeScaleY;
		Vector3 smokeScale07	= smokeInstance.localScale;
		smokeScale07.y			= scaleY7;
		smokeInstance.localScale= smokeScale07;
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(smokeInstance, 1f);
		Piece01();
		yield return new WaitForSeconds(0.2f);
		Piece01();
		yield return new WaitForSeconds(0.3f);
		Piece01();
	}
	
	public virtual void Piece01()
	{
		Transform pieceInstanceObject;
		// Each piece spawns within 0.05 of the tentacle on x at height 1.1. It is then told which
		// look and fall to use by a message built from a number.
		float pieceInstancePosX		= thisTrans.position.x + Random.Range(-0.05f, 0.05f);
		float pieceInstancePosY		= 1.1f;
		Vector3 pieceInstancePos	= new Vector3(pieceInstancePosX, pieceInstancePosY, thisTrans.position.z);
		//-
		pieceInstanceObject 		= PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, pieceInstancePos, Quaternion.identity);		
		// The int range 5..7 gives the messages "Sprite05" to "Sprite07". Piece02 uses 1..4 for
		// "Sprite01" to "Sprite04".
		int pieceSprite				= Random.Range(5, 8);
		pieceInstanceObject.SendMessage("Sprite0" + pieceSprite, SendMessageOptions.DontRequireReceiver);
		// The number is 1 to 3, so the message is "Gravity01", "Gravity02" or "Gravity03".
		int piecePosY				= Random.Range(1, 4);
		pieceInstanceObject.SendMessage("Gravity0" + piecePosY, SendMessageOptions.DontRequireReceiver);
	}

	public virtual void Piece02()
	{
		Transform pieceInstanceObject;
		float pieceInstancePosX		= thisTrans.position.x + Random.Range(-0.05f, 0.05f);
		float pieceInstancePosY		= 1.1f;
		Vector3 pieceInstancePos	= new Vector3(pieceInstancePosX, pieceInstancePosY, thisTrans.position.z);
		//-
		pieceInstanceObject 		= PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, pieceInstancePos, Quaternion.identity);		
		int pieceSprite				= Random.Range(1, 5);
		pieceInstanceObject.SendMessage("Sprite0" + pieceSprite, SendMessageOptions.DontRequireReceiver);
		int piecePosY				= Random.Range(1, 4);
		pieceInstanceObject.SendMessage("Gravity0" + piecePosY, SendMessageOptions.DontRequireReceiver);
	}

	public virtual IEnumerator PieceGroup()
	{
		// Three pieces come 0.06 s apart, at 0.06, 0.12 and 0.18 s after the start.
		for(int i = 0; i < 3; i++)
		{
			yield return new WaitForSeconds(0.06f);
			Piece02();
		}
	}

	public virtual IEnumerator Hide()
	{
        // A Hide already under way (its clip still playing) makes later calls return at once. This
        // matters because wink timers and damage can both call Hide.
        if (tentAnim.IsPlaying("Hide")) yield break;
        ai = false;
		// These stop only the casts started by name, so a pending second sweep cannot land while
		// sinking.
		StopCoroutine("AttackCast01");
		StopCoroutine("AttackCast02");
		tentAnim.CrossFade("Hide", 0.5f);
		AudioController.Play("Crash2");
		AudioController.Play("TentCall");
		AudioController.Play("TentMove");
		// The sequence runs as follows: at 0.3 s the body rises out via Up01 and the shadow fades
		// out, at 0.8 s the layer changes, at 1.5 s the tent clips stop, and at 2.5 s the next
		// step is chosen.
		yield return new WaitForSeconds(0.3f);
		moveAnim.Stop();
		moveAnim.Play("Up01");
		shadowFade = false;
		yield return new WaitForSeconds(0.5f);
		// From here on the tentacle is on layer 14 until Show sets it back to 9.
		gameObject.layer = 14;
		yield return new WaitForSeconds(0.7f);
		tentAnim.Stop();
		yield return new WaitForSeconds(1);
		// hp is checked only at the end, so a kill during the 2.5 s still ends with "TentDead"
		// instead of a new Show.
		if(hp > 0)
		{
			WinkPos();
			StartCoroutine(Show());
		}
		else gl.SendMessage("TentDead");
	}
	
	public virtual void WinkPos()
	{
		// The new spot is over the player on x and 0.587 further along z, kept inside the level
		// bounds.
		float winkPosX		= targetTrans.position.x;
		float winkPosZ		= targetTrans.position.z + 0.587f;
		// x stays at least 0.2 inside each boundary. For example, with BoundryLeft at -3 and the
		// player at -3.1, x becomes -2.8.
		if(winkPosX < boundryLeft.position.x + 0.2f) winkPosX = boundryLeft.position.x + 0.2f;
		if(winkPosX > boundryRight.position.x - 0.2f) winkPosX = boundryRight.position.x - 0.2f;
		// z is clamped to 0.24–0.39. A player at z 0 gives 0.587, which becomes 0.39, while a
		// player at -0.2 gives 0.387, which is kept.
		if(winkPosZ < 0.24f) winkPosZ = 0.24f;
		if(winkPosZ > 0.39f) winkPosZ = 0.39f;
		float posX			= winkPosX;
		Vector3 rootPos		= rootTrans.position;
		rootPos.x			= posX;
		rootTrans.position	= rootPos;
		float posZ			= winkPosZ;
		rootPos				= rootTrans.position;
		rootPos.z			= posZ;
		rootTrans.position	= rootPos;
	}

	public virtual void Spawn()
	{
		// Entry point for a new life: hp is refilled here and nowhere else before the first Show.
		hp = hpSet;
		WinkPos();
		StartCoroutine(Show());
	}
	

	public virtual void SoundFX()
	{
		float rand1				= Random.value;
		// Random.value >= 0.7 gives HitGround about 30% of the time and Hit otherwise. The other
		// two sounds play on every call.
		if(rand1 >= 0.7f) AudioController.Play("HitGround"); else AudioController.Play("Hit");
		AudioController.Play("HitFresh");
        AudioController.Play("SlimeHurt");
    }

    public virtual void DamageText(int damage)
    {
        //flash pos random
        int posRandom = Random.Range(1, 3);
        if (posRandom == 1) pos = flashPos01.position;
        else pos = flashPos02.position;
        //spawn damage
        damageInstance			= PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(damagePrefab, pos + (Vector3)(moveAnimTrans.rotation * new Vector3(0, 0f, -0.01f)), Quaternion.Euler(35, 0, 0));
        if (damageInstance != null)
        {
            // The body is told to flash only when a damage text instance was actually spawned.
            tentAnim.gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver); // send message to Flash
            textMesh                = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
            textMesh.text           = damage.ToString();
            textMesh.Commit();
            PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(damageInstance, 0.7f);
            damageInstance = null;
        }
        //spawn flash
        flashInstance			= PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefab, pos + new Vector3(0, Random.Range(0, 0.05f), -0.01f), Quaternion.Euler(0, 0, 0));
        flashInstanceNew        = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, pos + new Vector3(0, Random.Range(0, 0.05f), -0.01f), Quaternion.Euler(0, 0, 0));
        if (flashInstance != null) PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstance, 5f * 5f / 60f);
        if (flashInstanceNew != null) PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 4f * 4f / 100f);
        flashInstance = null;
        flashInstanceNew = null;
        //blood
        DamageBlood();
        // Stopping before Play makes each hit restart Hurt from its first frame, even if a Hurt is
        // still playing.
        tentAnim.Stop("Hurt");
        tentAnim.Play("Hurt");
    }

    public virtual void DamageBlood()
    {
        float rand = Random.value;
        // Blood appears on about half of the hits.
        if(rand > 0.50f) DamageBlood01();
    }

    public virtual void DamageBlood01()
    {
        bloodInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(bloodPrefab, pos + new Vector3(0, Random.Range(0, 0.05f), -0.01f), Quaternion.Euler(35, 0, Random.Range(130, -130)));
        if (bloodInstance != null)
        {
            //scaleX
            int bloodRandom = Random.Range(1, 3);
            if(bloodRandom == 1) bloodInstance.localScale = new Vector3(0.58f, 0.58f, 0.58f);
            else bloodInstance.localScale = new Vector3(-0.58f, 0.58f, 0.58f);
            if (bloodInstance != null) PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(bloodInstance, 0.4f);
            bloodInstance = null;
        }
    }

    public virtual void ProcessHp(int dmg)
	{
		// The number is shown before hp drops, so it displays the raw damage even when this hit
		// takes hp below zero.
		DamageText(dmg);
		hp -= dmg;
		// Every hit at or below zero calls Hide again. The guard at the top of Hide keeps these
		// calls from stacking while the Hide clip plays.
		if(hp <= 0) StartCoroutine(Hide());
        SoundFX();
    }

    public virtual void ProcessHpFall(int dmg)
    {
        DamageText(dmg);
        hp -= dmg;
        if (hp <= 0) StartCoroutine(Hide());
        SoundFX();
    }

    public virtual void ProcessHpAir(int dmg)
    {
        DamageText(dmg);
        hp -= dmg;
        if (hp <= 0) StartCoroutine(Hide());
        SoundFX();
    }

    /// <summary>
    /// Same as ProcessHp but without SoundFX, like Electric and IceHurt below.
    /// </summary>
    public virtual void ProcessHpAdd(int dmg)
    {
        DamageText(dmg);
        hp -= dmg;
        if (hp <= 0) StartCoroutine(Hide());
    }

    public virtual void ProcessHpFreeze(int dmg)
    {
        DamageText(dmg);
        hp -= dmg;
        if (hp <= 0) StartCoroutine(Hide());
        SoundFX();
    }

    public virtual void Electric(int dmg)
	{
		DamageText(dmg);
		hp -= dmg;
		if(hp <= 0) StartCoroutine(Hide());
	}

	public virtual void IceHurt(int dmg)
	{
		DamageText(dmg);
		hp -= dmg;
		if(hp <= 0) StartCoroutine(Hide());
	}
}

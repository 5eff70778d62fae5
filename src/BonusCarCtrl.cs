/*
 * Controls a destructible bonus car: each StageAtk call spawns hit flashes and debris from object
 * pools, shakes the camera and subtracts damage from hp. As hp falls past 75%, 50%, 25% and 0% of
 * maxHp, the rising state field lets each stage's effect run once, swapping car sprites and
 * bursting debris, explosions and sounds. Awake caches tagged scene objects and this object's
 * components, and Start resolves pooled prefabs and fills hp, so StageAtk relies on both having
 * run. The last stage runs the Dead coroutine, which sends CarDead to GameLogic at once and
 * CalMoney after 3.4 seconds of timed explosions.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class BonusCarCtrl : MonoBehaviour
{
	/// <summary>
	/// Starting hit points, copied into hp in Start; the stage thresholds are fractions of it, so
	/// with maxHp 100 the stages fire at hp 75, 50, 25 and 0.
	/// </summary>
	public int maxHp;

	public tk2dSprite carSprite;

	public tk2dSprite antSprite;

	public tk2dSprite mirrorSprite;

	public tk2dSprite pipeSprite;

	public tk2dSprite besetSprite;

	public tk2dSprite w1Sprite;

	public tk2dSprite w2Sprite;

	/// <summary>
	/// Current hit points; only StageAtk changes it and nothing clamps it, so it can drop below
	/// zero, or rise if dmg is negative.
	/// </summary>
	private int hp;

	/// <summary>
	/// Damage stage, starting at 1 and only raised by StageAtk to 2, 3, 4 or 5; each stage check
	/// requires state to be below its own number, so each stage's effect runs at most once per
	/// instance.
	/// </summary>
	private int state = 1;

	/// <summary>
	/// Pool prefab for the hit flash and, below, the instance spawned from it; StageAtk clears the
	/// instance fields again once the despawn is scheduled.
	/// </summary>
	private Transform flashPrefab;

	private Transform flashInstance;

	private Transform flashPrefabNew;

	private Transform flashInstanceNew;

	private Transform thisTrans;

	private Animation thisAnim;

	private CameraCtrl cameraCtrl;

	private GameLogic gl;

	private AudioController publicAudio;

	private AudioController thisAudio;

	/// <summary>
	/// Eleven debris prefabs from GamePool; StageAtk draws from 01 to 07, BreakPiece from all
	/// eleven and BreakGlass from 08 to 10.
	/// </summary>
	private Transform piece01Prefab;

	private Transform piece02Prefab;

	private Transform piece03Prefab;

	private Transform piece04Prefab;

	private Transform piece05Prefab;

	private Transform piece06Prefab;

	private Transform piece07Prefab;

	private Transform piece08Prefab;

	private Transform piece09Prefab;

	private Transform piece10Prefab;

	private Transform piece11Prefab;

	/// <summary>
	/// Each debris spawn overwrites this field, so it only ever refers to the most recently spawned
	/// piece.
	/// </summary>
	private Transform pieceInstance;

	/// <summary>
	/// Explosion prefab and its latest instance, reassigned on every BombExp call.
	/// </summary>
	private Transform bombExpPrefab;

	private Transform bombExpInstance;

	private Transform magicGlowPrefab;

	private Transform magicGlowInstance;

	/// <summary>
	/// FindWithTag returns null when no object carries the tag, so each of these four tags must
	/// exist in the scene or the chained GetComponent call throws.
	/// </summary>
	public virtual void Awake()
	{
		publicAudio = (AudioController)GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController));
		thisAudio = (AudioController)GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
		gl = (GameLogic)GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic));
		cameraCtrl = (CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
		thisTrans = (Transform)GetComponent(typeof(Transform));
		thisAnim = (Animation)GetComponent(typeof(Animation));
	}

	/// <summary>
	/// Looks up prefabs by name in the PublicPool and GamePool pools and sets hp to maxHp; Unity
	/// runs Start after Awake, so the cached Transform is ready before any spawn position is read.
	/// </summary>
	public virtual void Start()
	{
		flashPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlashNoBlood"];
		flashPrefabNew = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
		bombExpPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BombExpNoHit"];
		magicGlowPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["MagicGlow"];
		piece01Prefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BonusCarPiece01"];
		piece02Prefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BonusCarPiece02"];
		piece03Prefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BonusCarPiece03"];
		piece04Prefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BonusCarPiece04"];
		piece05Prefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BonusCarPiece05"];
		piece06Prefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BonusCarPiece06"];
		piece07Prefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BonusCarPiece07"];
		piece08Prefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BonusCarPiece08"];
		piece09Prefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BonusCarPiece09"];
		piece10Prefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BonusCarPiece10"];
		piece11Prefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BonusCarPiece11"];
		hp = maxHp;
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// Applies one hit: two flashes, a CoolFlash message to three sprite objects, one or two debris
	/// pieces, a random camera shake and zoom, the hp loss and any stage changes, then a restart of
	/// the hurt animation and the hit sounds. All effects play even when dmg is zero.
	/// </summary>
	public virtual void StageAtk(int dmg)
	{
		// One random offset within ±0.1 on x and y is shared by both flashes, so they appear at
		// the same point.
		Vector3 vector = new Vector3(UnityEngine.Random.Range(-0.1f, 0.1f), UnityEngine.Random.Range(-0.1f, 0.1f), 0f);
		flashInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefab, thisTrans.position + vector, Quaternion.Euler(0f, 0f, 0f));
		if (flashInstance != null)
		{
			// The pool returns the instance by itself after this delay; the null check skips
			// scheduling when Spawn gave nothing back.
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstance, 0.4166667f);
		}
		flashInstanceNew = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, thisTrans.position + vector, Quaternion.Euler(0f, 0f, 0f));
		if (flashInstanceNew != null)
		{
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 0.16f);
		}
		// The references are dropped once the despawn is scheduled; the pool still holds and
		// recycles the instances.
		flashInstance = null;
		flashInstanceNew = null;
		// With DontRequireReceiver, a sprite object that has no CoolFlash handler is skipped
		// without an error being logged.
		carSprite.gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
		w1Sprite.gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
		w2Sprite.gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
		// Integer Random.Range excludes its upper bound, so num is 1 or 2: 1 spawns one debris
		// piece and 2 spawns two, and each piece comes from prefabs 01 to 07 because Range(1, 8)
		// yields 1 to 7.
		int num = UnityEngine.Random.Range(1, 3);
		int num2 = 0;
		int num3 = 0;
		if (num == 1)
		{
			num2 = UnityEngine.Random.Range(1, 8);
			if (num2 == 1)
			{
				// Spawn point is the car position moved by up to ±0.25 on x, 0 to 0.15 upward on
				// y, and a z offset drawn between 0.15 and -0.1.
				pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece01Prefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.25f, 0.25f), thisTrans.position.y + UnityEngine.Random.Range(0f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.15f, -0.1f)), Quaternion.Euler(0f, 0f, 0f));
			}
			if (num2 == 2)
			{
				pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece02Prefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.25f, 0.25f), thisTrans.position.y + UnityEngine.Random.Range(0f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.15f, -0.1f)), Quaternion.Euler(0f, 0f, 0f));
			}
			if (num2 == 3)
			{
				pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece03Prefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.25f, 0.25f), thisTrans.position.y + UnityEngine.Random.Range(0f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.15f, -0.1f)), Quaternion.Euler(0f, 0f, 0f));
			}
			if (num2 == 4)
			{
				pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece04Prefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.25f, 0.25f), thisTrans.position.y + UnityEngine.Random.Range(0f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.15f, -0.1f)), Quaternion.Euler(0f, 0f, 0f));
			}
			if (num2 == 5)
			{
				pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece05Prefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.25f, 0.25f), thisTrans.position.y + UnityEngine.Random.Range(0f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.15f, -0.1f)), Quaternion.Euler(0f, 0f, 0f));
			}
			if (num2 == 6)
			{
				pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece06Prefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.25f, 0.25f), thisTrans.position.y + UnityEngine.Random.Range(0f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.15f, -0.1f)), Quaternion.Euler(0f, 0f, 0f));
			}
			if (num2 == 7)
			{
				pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece07Prefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.25f, 0.25f), thisTrans.position.y + UnityEngine.Random.Range(0f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.15f, -0.1f)), Quaternion.Euler(0f, 0f, 0f));
			}
		}
		else
		{
			num2 = UnityEngine.Random.Range(1, 8);
			if (num2 == 1)
			{
				pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece01Prefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.25f, 0.25f), thisTrans.position.y + UnityEngine.Random.Range(0f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.15f, -0.1f)), Quaternion.Euler(0f, 0f, 0f));
			}
			if (num2 == 2)
			{
				pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece02Prefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.25f, 0.25f), thisTrans.position.y + UnityEngine.Random.Range(0f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.15f, -0.1f)), Quaternion.Euler(0f, 0f, 0f));
			}
			if (num2 == 3)
			{
				pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece03Prefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.25f, 0.25f), thisTrans.position.y + UnityEngine.Random.Range(0f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.15f, -0.1f)), Quaternion.Euler(0f, 0f, 0f));
			}
			if (num2 == 4)
			{
				pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece04Prefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.25f, 0.25f), thisTrans.position.y + UnityEngine.Random.Range(0f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.15f, -0.1f)), Quaternion.Euler(0f, 0f, 0f));
			}
			if (num2 == 5)
			{
				pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece05Prefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.25f, 0.25f), thisTrans.position.y + UnityEngine.Random.Range(0f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.15f, -0.1f)), Quaternion.Euler(0f, 0f, 0f));
			}
			if (num2 == 6)
			{
				pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece06Prefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.25f, 0.25f), thisTrans.position.y + UnityEngine.Random.Range(0f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.15f, -0.1f)), Quaternion.Euler(0f, 0f, 0f));
			}
			if (num2 == 7)
			{
				pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece07Prefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.25f, 0.25f), thisTrans.position.y + UnityEngine.Random.Range(0f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.15f, -0.1f)), Quaternion.Euler(0f, 0f, 0f));
			}
			// The second piece is drawn independently of the first, so both can be the same
			// prefab.
			num3 = UnityEngine.Random.Range(1, 8);
			if (num3 == 1)
			{
				pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece01Prefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.25f, 0.25f), thisTrans.position.y + UnityEngine.Random.Range(0f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.15f, -0.1f)), Quaternion.Euler(0f, 0f, 0f));
			}
			if (num3 == 2)
			{
				pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece02Prefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.25f, 0.25f), thisTrans.position.y + UnityEngine.Random.Range(0f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.15f, -0.1f)), Quaternion.Euler(0f, 0f, 0f));
			}
			if (num3 == 3)
			{
				pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece03Prefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.25f, 0.25f), thisTrans.position.y + UnityEngine.Random.Range(0f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.15f, -0.1f)), Quaternion.Euler(0f, 0f, 0f));
			}
			if (num3 == 4)
			{
				pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece04Prefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.25f, 0.25f), thisTrans.position.y + UnityEngine.Random.Range(0f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.15f, -0.1f)), Quaternion.Euler(0f, 0f, 0f));
			}
			if (num3 == 5)
			{
				pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece05Prefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.25f, 0.25f), thisTrans.position.y + UnityEngine.Random.Range(0f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.15f, -0.1f)), Quaternion.Euler(0f, 0f, 0f));
			}
			if (num3 == 6)
			{
				pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece06Prefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.25f, 0.25f), thisTrans.position.y + UnityEngine.Random.Range(0f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.15f, -0.1f)), Quaternion.Euler(0f, 0f, 0f));
			}
			if (num3 == 7)
			{
				pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece07Prefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.25f, 0.25f), thisTrans.position.y + UnityEngine.Random.Range(0f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.15f, -0.1f)), Quaternion.Euler(0f, 0f, 0f));
			}
		}
		// Shake chooses one of four camera shakes at random before the zoom is applied.
		Shake();
		cameraCtrl.Zoom();
		hp -= dmg;
		// These stage checks are separate ifs rather than else-ifs, so one big hit can pass
		// several thresholds at once: with maxHp 100, hp 100 and dmg 80, hp becomes 20 and States
		// 2, 3 and 4 all run in this call, leaving state at 4.
		if (hp <= maxHp * 0.75f && state < 2)
		{
			state = 2;
			State2();
		}
		if (hp <= maxHp * 0.5f && state < 3)
		{
			state = 3;
			// State3 runs as a coroutine so that its second explosion can follow 0.3 seconds later
			// without holding up this method.
			StartCoroutine(State3());
			AudioController.Play("Cheer1");
		}
		if (hp <= maxHp * 0.25f && state < 4)
		{
			state = 4;
			StartCoroutine(State4());
		}
		// Death needs hp at or below zero; moving to state 5 keeps Dead from starting a second
		// time if hits keep arriving.
		if (hp <= 0 && state < 5)
		{
			state = 5;
			StartCoroutine(Dead());
			AudioController.Play("Cheer2");
		}
		// Stopping before playing restarts CarHurt from its first frame even while an earlier hurt
		// animation is still running.
		thisAnim.Stop("CarHurt");
		thisAnim.Play("CarHurt");
		AudioController.Play("Hit");
		AudioController.Play("HitCar");
	}

	/// <summary>
	/// First damage stage: switches the car and beset sprites to their 02 frames, shakes the camera
	/// and flashes the screen, then bursts eight random pieces, five glass pieces and one
	/// explosion, all in the same frame.
	/// </summary>
	public virtual void State2()
	{
		carSprite.spriteId = carSprite.GetSpriteIdByName("Car02");
		besetSprite.spriteId = besetSprite.GetSpriteIdByName("CarBeset02");
		cameraCtrl.Shake04();
		gl.ScreenFlash04();
		BreakPiece();
		BreakPiece();
		BreakPiece();
		BreakPiece();
		BreakPiece();
		BreakPiece();
		BreakPiece();
		BreakPiece();
		BreakGlass();
		BreakGlass();
		BreakGlass();
		BreakGlass();
		BreakGlass();
		BombExp();
		AudioController.Play("Crash1");
		AudioController.Play("Break");
	}

	/// <summary>
	/// Same burst as State2 but with the 03 frames and antSprite set to CarAnt02, followed by a
	/// second explosion after the wait.
	/// </summary>
	public virtual IEnumerator State3()
	{
		carSprite.spriteId = carSprite.GetSpriteIdByName("Car03");
		antSprite.spriteId = antSprite.GetSpriteIdByName("CarAnt02");
		besetSprite.spriteId = besetSprite.GetSpriteIdByName("CarBeset03");
		cameraCtrl.Shake04();
		gl.ScreenFlash04();
		BreakPiece();
		BreakPiece();
		BreakPiece();
		BreakPiece();
		BreakPiece();
		BreakPiece();
		BreakPiece();
		BreakPiece();
		BreakGlass();
		BreakGlass();
		BreakGlass();
		BreakGlass();
		BreakGlass();
		BombExp();
		AudioController.Play("Crash1");
		AudioController.Play("Break");
		// Only this coroutine is suspended, since StageAtk has already returned; if the object is
		// disabled or destroyed first, the delayed explosion never happens.
		yield return new WaitForSeconds(0.3f);
		BombExp();
	}

	/// <summary>
	/// Mirrors State3 with the 04 frames and leaves antSprite unchanged.
	/// </summary>
	public virtual IEnumerator State4()
	{
		carSprite.spriteId = carSprite.GetSpriteIdByName("Car04");
		besetSprite.spriteId = besetSprite.GetSpriteIdByName("CarBeset04");
		cameraCtrl.Shake04();
		gl.ScreenFlash04();
		BreakPiece();
		BreakPiece();
		BreakPiece();
		BreakPiece();
		BreakPiece();
		BreakPiece();
		BreakPiece();
		BreakPiece();
		BreakGlass();
		BreakGlass();
		BreakGlass();
		BreakGlass();
		BreakGlass();
		BombExp();
		AudioController.Play("Crash1");
		AudioController.Play("Break");
		yield return new WaitForSeconds(0.3f);
		BombExp();
	}

	/// <summary>
	/// Spawns one debris piece picked uniformly from all eleven prefabs, since Range(1, 12) yields
	/// 1 to 11, using the same jittered spawn region as StageAtk.
	/// </summary>
	public virtual void BreakPiece()
	{
		int num = UnityEngine.Random.Range(1, 12);
		if (num == 1)
		{
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece01Prefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.25f, 0.25f), thisTrans.position.y + UnityEngine.Random.Range(0f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.15f, -0.1f)), Quaternion.Euler(0f, 0f, 0f));
		}
		if (num == 2)
		{
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece02Prefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.25f, 0.25f), thisTrans.position.y + UnityEngine.Random.Range(0f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.15f, -0.1f)), Quaternion.Euler(0f, 0f, 0f));
		}
		if (num == 3)
		{
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece03Prefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.25f, 0.25f), thisTrans.position.y + UnityEngine.Random.Range(0f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.15f, -0.1f)), Quaternion.Euler(0f, 0f, 0f));
		}
		if (num == 4)
		{
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece04Prefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.25f, 0.25f), thisTrans.position.y + UnityEngine.Random.Range(0f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.15f, -0.1f)), Quaternion.Euler(0f, 0f, 0f));
		}
		if (num == 5)
		{
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece05Prefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.25f, 0.25f), thisTrans.position.y + UnityEngine.Random.Range(0f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.15f, -0.1f)), Quaternion.Euler(0f, 0f, 0f));
		}
		if (num == 6)
		{
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece06Prefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.25f, 0.25f), thisTrans.position.y + UnityEngine.Random.Range(0f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.15f, -0.1f)), Quaternion.Euler(0f, 0f, 0f));
		}
		if (num == 7)
		{
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece07Prefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.25f, 0.25f), thisTrans.position.y + UnityEngine.Random.Range(0f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.15f, -0.1f)), Quaternion.Euler(0f, 0f, 0f));
		}
		if (num == 8)
		{
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece08Prefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.25f, 0.25f), thisTrans.position.y + UnityEngine.Random.Range(0f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.15f, -0.1f)), Quaternion.Euler(0f, 0f, 0f));
		}
		if (num == 9)
		{
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece09Prefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.25f, 0.25f), thisTrans.position.y + UnityEngine.Random.Range(0f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.15f, -0.1f)), Quaternion.Euler(0f, 0f, 0f));
		}
		if (num == 10)
		{
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece10Prefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.25f, 0.25f), thisTrans.position.y + UnityEngine.Random.Range(0f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.15f, -0.1f)), Quaternion.Euler(0f, 0f, 0f));
		}
		if (num == 11)
		{
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece11Prefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.25f, 0.25f), thisTrans.position.y + UnityEngine.Random.Range(0f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.15f, -0.1f)), Quaternion.Euler(0f, 0f, 0f));
		}
	}

	/// <summary>
	/// Spawns one piece from prefab 08, 09 or 10 only; Range(1, 4) yields 1 to 3, so each has a
	/// one-in-three chance.
	/// </summary>
	public virtual void BreakGlass()
	{
		int num = UnityEngine.Random.Range(1, 4);
		if (num == 1)
		{
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece08Prefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.25f, 0.25f), thisTrans.position.y + UnityEngine.Random.Range(0f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.15f, -0.1f)), Quaternion.Euler(0f, 0f, 0f));
		}
		if (num == 2)
		{
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece09Prefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.25f, 0.25f), thisTrans.position.y + UnityEngine.Random.Range(0f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.15f, -0.1f)), Quaternion.Euler(0f, 0f, 0f));
		}
		if (num == 3)
		{
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece10Prefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.25f, 0.25f), thisTrans.position.y + UnityEngine.Random.Range(0f, 0.15f), thisTrans.position.z + UnityEngine.Random.Range(0.15f, -0.1f)), Quaternion.Euler(0f, 0f, 0f));
		}
	}

	/// <summary>
	/// Death sequence: it notifies GameLogic with CarDead first, moves this object to layer 14 and
	/// shows the Car05 sprite. It then alternates explosions, debris and CarHurt restarts over two
	/// waits of 0.3 seconds and fourteen of 0.2 seconds, 3.4 seconds in all, before CalMoney is
	/// sent.
	/// </summary>
	public virtual IEnumerator Dead()
	{
		gl.SendMessage("CarDead", SendMessageOptions.DontRequireReceiver);
		AudioController.Play("Crash1");
		AudioController.Play("Break");
		base.gameObject.layer = 14;
		cameraCtrl.Shake04();
		carSprite.spriteId = carSprite.GetSpriteIdByName("Car05");
		gl.ScreenFlash04();
		BombExp();
		BreakPiece();
		BreakPiece();
		BreakPiece();
		BreakPiece();
		BreakPiece();
		BreakPiece();
		BreakGlass();
		BreakGlass();
		BreakGlass();
		BreakGlass();
		thisAnim.Stop("CarHurt");
		thisAnim.Play("CarHurt");
		yield return new WaitForSeconds(0.3f);
		BombExp();
		BreakPiece();
		BreakPiece();
		thisAnim.Stop("CarHurt");
		thisAnim.Play("CarHurt");
		yield return new WaitForSeconds(0.3f);
		BombExp();
		BreakPiece();
		BreakPiece();
		thisAnim.Stop("CarHurt");
		thisAnim.Play("CarHurt");
		yield return new WaitForSeconds(0.2f);
		BombExp();
		BreakPiece();
		BreakPiece();
		BreakGlass();
		thisAnim.Stop("CarHurt");
		thisAnim.Play("CarHurt");
		yield return new WaitForSeconds(0.2f);
		BombExp();
		thisAnim.Stop("CarHurt");
		thisAnim.Play("CarHurt");
		yield return new WaitForSeconds(0.2f);
		BombExp();
		BreakPiece();
		BreakPiece();
		BreakPiece();
		BreakPiece();
		thisAnim.Stop("CarHurt");
		thisAnim.Play("CarHurt");
		yield return new WaitForSeconds(0.2f);
		gl.ScreenFlash04();
		BombExp();
		thisAnim.Stop("CarHurt");
		thisAnim.Play("CarHurt");
		yield return new WaitForSeconds(0.2f);
		BombExp();
		BreakPiece();
		BreakPiece();
		thisAnim.Stop("CarHurt");
		thisAnim.Play("CarHurt");
		yield return new WaitForSeconds(0.2f);
		BombExp();
		thisAnim.Stop("CarHurt");
		thisAnim.Play("CarHurt");
		yield return new WaitForSeconds(0.2f);
		gl.ScreenFlash04();
		BombExp();
		BreakPiece();
		BreakPiece();
		BreakGlass();
		thisAnim.Stop("CarHurt");
		thisAnim.Play("CarHurt");
		yield return new WaitForSeconds(0.2f);
		BombExp();
		thisAnim.Stop("CarHurt");
		thisAnim.Play("CarHurt");
		yield return new WaitForSeconds(0.2f);
		BombExp();
		BreakPiece();
		BreakGlass();
		BreakPiece();
		thisAnim.Stop("CarHurt");
		thisAnim.Play("CarHurt");
		yield return new WaitForSeconds(0.2f);
		BombExp();
		thisAnim.Stop("CarHurt");
		thisAnim.Play("CarHurt");
		yield return new WaitForSeconds(0.2f);
		gl.ScreenFlash03();
		BombExp();
		thisAnim.Stop("CarHurt");
		// CarDead replaces the hurt animation for the final stretch, and the w1Sprite and w2Sprite
		// renderers are switched off at the same moment.
		thisAnim.Play("CarDead");
		AudioController.Play("Crash2");
		AudioController.Play("Break");
		w1Sprite.gameObject.GetComponent<Renderer>().enabled = false;
		w2Sprite.gameObject.GetComponent<Renderer>().enabled = false;
		yield return new WaitForSeconds(0.2f);
		BombExp();
		yield return new WaitForSeconds(0.2f);
		BombExp();
		yield return new WaitForSeconds(0.2f);
		BombExp();
		BreakPiece();
		BreakPiece();
		BreakPiece();
		BreakPiece();
		BreakPiece();
		BreakPiece();
		BreakGlass();
		BreakGlass();
		BreakGlass();
		BreakGlass();
		BreakGlass();
		// Sent only after every explosion; if the coroutine is stopped early, this message never
		// goes out.
		gl.SendMessage("CalMoney", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Spawns one explosion and one glow around a shared random point, up to ±0.2 on x and -0.2 to
	/// 0.1 on y from the car. Every call also plays the explosion sound and shakes the camera.
	/// </summary>
	public virtual void BombExp()
	{
		float x = thisTrans.position.x + UnityEngine.Random.Range(-0.2f, 0.2f);
		float y = thisTrans.position.y + UnityEngine.Random.Range(-0.2f, 0.1f);
		float z = thisTrans.position.z;
		AudioController.Play("BombExp");
		// The explosion sits 0.015 below that point with z raised by 0.09, while the glow sits
		// 0.14 above it with z lowered by 0.05 and is tilted 35 degrees about x, which puts the
		// glow 0.155 above the explosion.
		bombExpInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bombExpPrefab, new Vector3(x, y - 0.015f, z + 0.09f), Quaternion.Euler(0f, 0f, 0f));
		magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(x, y + 0.14f, z - 0.05f), Quaternion.Euler(35f, 0f, 0f));
		if (magicGlowInstance != null)
		{
			// Only sent when the pool actually returned a glow instance; an instance without a
			// FireColor handler ignores it.
			magicGlowInstance.SendMessage("FireColor", SendMessageOptions.DontRequireReceiver);
		}
		if (bombExpInstance != null)
		{
			// A coin flip sets the x scale to exactly 1 or -1, so half the explosions are
			// mirrored; any other x scale already on the pooled instance is overwritten.
			int num = UnityEngine.Random.Range(0, 2);
			if (num == 0)
			{
				int num2 = 1;
				Vector3 localScale = bombExpInstance.localScale;
				localScale.x = num2;
				bombExpInstance.localScale = localScale;
			}
			else
			{
				int num3 = -1;
				Vector3 localScale2 = bombExpInstance.localScale;
				localScale2.x = num3;
				bombExpInstance.localScale = localScale2;
			}
			// The explosion goes back to GamePool by itself after this delay, so BombExp never has
			// to track it.
			PathologicalGames.PoolManager.Pools["GamePool"].Despawn(bombExpInstance, 1.111111f);
		}
		cameraCtrl.Shake04();
	}

	public virtual void SoundFX()
	{
	}

	/// <summary>
	/// Picks a camera shake from one uniform value in [0, 1]: 0.98 and above gives Shake04 (about
	/// 2%), below 0.2 gives Shake, 0.2 up to 0.6 gives Shake02 (about 40%), and 0.6 up to 0.98
	/// gives Shake03 (about 38%). A value of exactly 0 matches no branch, so no shake plays.
	/// </summary>
	public virtual void Shake()
	{
		float num = UnityEngine.Random.value;
		if (num >= 0.98f)
		{
			cameraCtrl.Shake04();
		}
		else if (num > 0f && num < 0.2f)
		{
			cameraCtrl.Shake();
		}
		else if (num >= 0.2f && num < 0.3f)
		{
			cameraCtrl.Shake02();
		}
		else if (num >= 0.3f && num < 0.6f)
		{
			cameraCtrl.Shake02();
		}
		else if (num >= 0.6f && num < 0.98f)
		{
			cameraCtrl.Shake03();
		}
	}

	public virtual void Main()
	{
	}
}

/*
 * Runs a breakable mushroom with two body renderers: each StageAtk call counts a hit, flashes and
 * shakes it, and when the count reaches maxHit it hides itemRender, itemRender02 and the shadow.
 * It then moves to layer 14, notifies group through SubNum, and scatters smoke, six pieces and an
 * occasional pickup. Awake caches the transform and Start resolves the pooled prefabs by name,
 * both ahead of the hits that spawn them. SoundFX finishes every call.
 */
using System;
using UnityEngine;

[Serializable]
public class Mushroom02 : MonoBehaviour
{
	/// <summary>
	/// Number of hits before breaking. For example, maxHit 2 means the second call breaks, and 0 or
	/// 1 breaks on the first.
	/// </summary>
	public int maxHit;

	public GameObject group;

	public Animation shakeAnim;

	public Renderer itemRender;

	public Renderer itemRender02;

	public Renderer shadowRender;

	private Transform thisTrans;

	/// <summary>
	/// Increases by one per StageAtk call and is never reset, so once maxHit is reached every
	/// further call repeats the break steps.
	/// </summary>
	private int hitNum;

	private AudioController publicAudio;

	private Transform flashPrefab;

	private Transform flashInstance;

	private Transform foodPrefab;

	private Transform foodInstance;

	private Transform bijouPrefab;

	private Transform bijouInstance;

	private Transform coinPrefab;

	private Transform coinInstance;

	private Transform piece01Prefab;

	private Transform piece02Prefab;

	private Transform piece03Prefab;

	private Transform piece04Prefab;

	private Transform piece05Prefab;

	private Transform piece06Prefab;

	private Transform piece07Prefab;

	private Transform piece08Prefab;

	private Transform pieceInstance;

	private Transform smokePrefab;

	private Transform smokeInstance;

	public virtual void Awake()
	{
		publicAudio = GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController)) as AudioController;
		thisTrans = GetComponent(typeof(Transform)) as Transform;
	}

	public virtual void Start()
	{
		// Prefabs are resolved by name once here, and StageAtk spawns from these stored
		// references.
		smokePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["BreakItemSmoke"];
		piece01Prefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["MushroomPiece01"];
		piece02Prefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["MushroomPiece02"];
		piece03Prefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["MushroomPiece03"];
		piece04Prefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["MushroomPiece04"];
		piece05Prefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["MushroomPiece05"];
		piece06Prefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["MushroomPiece06"];
		coinPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["ItemCoin"];
		bijouPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["ItemBijou"];
		foodPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["ItemFood"];
		flashPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlashNoBlood"];
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// A call counts as one hit no matter what damage is passed.
	/// </summary>
	public virtual void StageAtk(float damage)
	{
		hitNum++;
		// The flash spawns 0.05 above the mushroom and is despawned after 0.4166667 seconds. The
		// despawn is skipped if the spawn returned null.
		flashInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefab, thisTrans.position + new Vector3(0, 0.05f, 0), Quaternion.Euler(0, 0, 0));
		if (flashInstance != null)
		{
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstance, 0.4166667f);
		}
		flashInstance = null;
		// Stop followed by Play rewinds the shake, so a hit during a running shake starts it over.
		shakeAnim.Stop("BreakItemShake");
		shakeAnim.Play("BreakItemShake");
		if (hitNum >= maxHit)
		{
			itemRender.enabled = false;
			// Both body renderers are turned off, so neither part of the mushroom stays visible
			// after breaking.
			itemRender02.enabled = false;
			shadowRender.enabled = false;
			gameObject.layer = 14;
			// With DontRequireReceiver, no error is raised when group has no SubNum handler.
			group.SendMessage("SubNum", SendMessageOptions.DontRequireReceiver);
			AudioController.Play("MusCrash");
			AudioController.Play("NestCrack");
			smokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(smokePrefab, new Vector3(thisTrans.position.x, thisTrans.position.y + 0.06f, thisTrans.position.z), Quaternion.Euler(35, 0, 0));
			// The mirror is a coin flip: a value of 0.5 or below flips the smoke's x scale
			// negative, and anything higher keeps it positive, at the same 0.001 size.
			float num = UnityEngine.Random.value;
			if (num <= 0.5f)
			{
				smokeInstance.localScale = new Vector3(-0.001f, 0.001f, 0.001f);
			}
			else
			{
				smokeInstance.localScale = new Vector3(0.001f, 0.001f, 0.001f);
			}
			// Pieces scatter up to 0.12 to either side. Pieces 1, 3 and 5 rise up to 0.5 and
			// pieces 2, 4 and 6 up to 0.4. Only the last piece stays in pieceInstance, and none is
			// despawned here.
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece01Prefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.12f, 0.12f), thisTrans.position.y + UnityEngine.Random.Range(0, 0.5f), thisTrans.position.z), Quaternion.Euler(0, 0, 0));
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece02Prefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.12f, 0.12f), thisTrans.position.y + UnityEngine.Random.Range(0, 0.4f), thisTrans.position.z), Quaternion.Euler(0, 0, 0));
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece03Prefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.12f, 0.12f), thisTrans.position.y + UnityEngine.Random.Range(0, 0.5f), thisTrans.position.z), Quaternion.Euler(0, 0, 0));
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece04Prefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.12f, 0.12f), thisTrans.position.y + UnityEngine.Random.Range(0, 0.4f), thisTrans.position.z), Quaternion.Euler(0, 0, 0));
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece05Prefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.12f, 0.12f), thisTrans.position.y + UnityEngine.Random.Range(0, 0.5f), thisTrans.position.z), Quaternion.Euler(0, 0, 0));
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece06Prefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.12f, 0.12f), thisTrans.position.y + UnityEngine.Random.Range(0, 0.4f), thisTrans.position.z), Quaternion.Euler(0, 0, 0));
			float num2 = UnityEngine.Random.value;
			// A drop needs num2 above 0.7, about 30 percent of breaks. Random.Range(0, 3) then
			// returns 0, 1 or 2, picking food, coin or bijou.
			if (num2 > 0.7f)
			{
				int num3 = UnityEngine.Random.Range(0, 3);
				switch (num3)
				{
					case 0:
						// Pickups spawn 0.08 toward negative z from the mushroom.
						foodInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(foodPrefab, thisTrans.position + new Vector3(0, 0, -0.08f), Quaternion.Euler(0, 0, 0));
						break;
					case 1:
						coinInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTrans.position + new Vector3(0, 0, -0.08f), Quaternion.Euler(0, 0, 0));
						break;
					default:
						bijouInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(bijouPrefab, thisTrans.position + new Vector3(0, 0, -0.08f), Quaternion.Euler(0, 0, 0));
						break;
				}
			}
		}
		// Hit sounds play on every call, the breaking one included.
		SoundFX();
	}

	public virtual void SoundFX()
	{
		AudioController.Play("Hit");
		AudioController.Play("HitFresh");
		AudioController.Play("HitMus");
	}

	public virtual void Main()
	{
	}
}

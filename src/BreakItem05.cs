/*
 * Handles a breakable prop that bursts into six debris pieces once it has taken maxHit hits. Awake
 * caches the object's Transform and the AudioController on the PublicAudio-tagged object. Start
 * then fetches every needed prefab by name from GamePool and PublicPool, and StageAtk depends on
 * those lookups having run. On each call StageAtk plays two pooled flashes, a shake and a hit
 * sound. When the count reaches the threshold it also hides the prop, moves it to layer 14, spawns
 * mirrored-or-not smoke, scatters the pieces and rolls for a pickup.
 */
using UnityEngine;

[System.Serializable]
public class BreakItem05 : MonoBehaviour
{
    /// <summary>
    /// Number of hits before breaking. Since the count is raised before the comparison, 0 or 1
    /// means the first hit breaks it.
    /// </summary>
    public int maxHit;
    public Animation shakeAnim;
    public Renderer itemRender;
    public Renderer shadowRender;

	private Transform thisTrans;
	/// <summary>
	/// Hit counter, incremented on every StageAtk and never reset in this class.
	/// </summary>
	private int hitNum;
	private AudioController publicAudio;

	/// <summary>
	/// Filled in Start. The Instance fields only keep the latest spawn between steps of one hit.
	/// </summary>
	private Transform flashPrefab;
	private Transform flashInstance;
	private Transform flashPrefabNew;
	private Transform flashInstanceNew;

	private Transform foodPrefab;
	private Transform foodInstance;
	private Transform bijouPrefab;
	private Transform bijouInstance;
	private Transform coinPrefab;
	private Transform coinInstance;

	/// <summary>
	/// Six of these are loaded in Start and spawned in StageAtk.
	/// </summary>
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

	public virtual void Awake () 
	{
		// An AudioController must sit on an object tagged PublicAudio; otherwise this line throws
		// during Awake.
		publicAudio = (AudioController)(GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController)));
		thisTrans = (Transform)(GetComponent(typeof(Transform)));
	}
	public virtual void Start () 
	{	
		// Name-based pool lookups: a renamed or missing prefab fails here when Start runs.
		smokePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["BreakItemSmoke"];
		
		piece01Prefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BreakItem05Piece01"];
		piece02Prefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BreakItem05Piece02"];
		piece03Prefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BreakItem05Piece03"];
		piece04Prefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BreakItem05Piece04"];
		piece05Prefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BreakItem05Piece05"];
		piece06Prefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BreakItem05Piece06"];
		
		coinPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["ItemCoin"];
		bijouPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["ItemBijou"];
		foodPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["ItemFood"];

		flashPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["AtkFlashNoBlood"];
		flashPrefabNew = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
	}
	public virtual void Update () 
	{
	}	
	public virtual void StageAtk(float damage) 
	{
		// With maxHit 2, the second call breaks the prop. Later calls satisfy the check as well
		// and replay the break effects.
		hitNum ++;
		
		// Spawned 0.1 above the prop and despawned after 30/72 ≈ 0.42 s, but only when the pool
		// handed back an active instance.
		flashInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefab, thisTrans.position+new Vector3(0,0.1f,0), Quaternion.Euler(0,0,0));
		if(flashInstance!=null && flashInstance.gameObject.active)
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstance,30f/72f);
		
		// Kept for 9.6/60 = 0.16 s before returning to the pool.
		flashInstanceNew = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, thisTrans.position+new Vector3(0,0.1f,0), Quaternion.Euler(0,0,0));		
		if(flashInstanceNew!=null && flashInstanceNew.gameObject.active)
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew,9.6f/60f);
		
		// The pool keeps ownership of both flashes; clearing only drops this script's references.
		flashInstance = null;
		flashInstanceNew = null;
		
		// Stopping rewinds the shake so every hit restarts it from its first frame.
		shakeAnim.Stop("BreakItemShake");
		shakeAnim.Play("BreakItemShake");
		
		AudioController.Play("HitShield");
		
		if(hitNum >= maxHit)
		{
			// The prop is hidden rather than destroyed, so it stays in the scene.
			itemRender.enabled = false;
			shadowRender.enabled = false;

			gameObject.layer = 14;
			
			// Smoke appears 0.06 above the prop, tilted 35 degrees about x, and is not despawned
			// by this script.
			smokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(smokePrefab, new Vector3(thisTrans.position.x,thisTrans.position.y+0.06f,thisTrans.position.z), Quaternion.Euler(35,0,0));
			
			AudioController.Play("ItemCrash");
			
			// A 50/50 roll negates the x scale to mirror the smoke.
			float fSmoke = UnityEngine.Random.value;
			if(fSmoke > 0.5f)
				smokeInstance.localScale = new Vector3(0.0013f,0.0013f,0.0013f);
			else
				smokeInstance.localScale = new Vector3(-0.0013f,0.0013f,0.0013f);

			// Each piece is offset by a random x within ±0.12 and a y of 0 to 0.5 or 0 to 0.4,
			// alternating, with z fixed. Only the last piece stays referenced.
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece01Prefab, new Vector3(thisTrans.position.x+UnityEngine.Random.Range(-0.12f,0.12f),thisTrans.position.y+UnityEngine.Random.Range(0f,0.5f),thisTrans.position.z), Quaternion.Euler(0,0,0));
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece02Prefab, new Vector3(thisTrans.position.x+UnityEngine.Random.Range(-0.12f,0.12f),thisTrans.position.y+UnityEngine.Random.Range(0f,0.4f),thisTrans.position.z), Quaternion.Euler(0,0,0));
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece03Prefab, new Vector3(thisTrans.position.x+UnityEngine.Random.Range(-0.12f,0.12f),thisTrans.position.y+UnityEngine.Random.Range(0f,0.5f),thisTrans.position.z), Quaternion.Euler(0,0,0));
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece04Prefab, new Vector3(thisTrans.position.x+UnityEngine.Random.Range(-0.12f,0.12f),thisTrans.position.y+UnityEngine.Random.Range(0f,0.4f),thisTrans.position.z), Quaternion.Euler(0,0,0));
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece05Prefab, new Vector3(thisTrans.position.x+UnityEngine.Random.Range(-0.12f,0.12f),thisTrans.position.y+UnityEngine.Random.Range(0f,0.5f),thisTrans.position.z), Quaternion.Euler(0,0,0));
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece06Prefab, new Vector3(thisTrans.position.x+UnityEngine.Random.Range(-0.12f,0.12f),thisTrans.position.y+UnityEngine.Random.Range(0f,0.4f),thisTrans.position.z), Quaternion.Euler(0,0,0));

			//机率产生奖励道具
			float fItem = UnityEngine.Random.value;
			// About a 30% chance per break to drop a pickup.
			if(fItem > 0.7f)
			{
				// The integer Range excludes 3, so 0, 1 and 2 are equally likely. Each pickup is
				// then about a 10% drop, spawned 0.08 toward negative z.
				int iItem = UnityEngine.Random.Range(0,3);
				if(iItem == 0)
					foodInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(foodPrefab, thisTrans.position + new Vector3(0,0,-0.08f), Quaternion.Euler(0,0,0));
				else if(iItem == 1)
					coinInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTrans.position + new Vector3(0,0,-0.08f), Quaternion.Euler(0,0,0));
				else if(iItem == 2)
					bijouInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(bijouPrefab, thisTrans.position + new Vector3(0,0,-0.08f), Quaternion.Euler(0,0,0));
			}
		}
	}
	public virtual void Main () 
	{
	}
}

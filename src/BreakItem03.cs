/*
 * Runs a breakable prop that takes a set number of hits and then shatters. Awake caches the
 * object's own Transform and the AudioController found on the object tagged PublicAudio. Start
 * looks up every pooled prefab by name in the GamePool and PublicPool pools. StageAtk is called
 * once per hit and uses those cached prefabs: every hit flashes, shakes and plays a sound, and
 * once the hit count reaches maxHit it also hides the prop, spawns smoke and eight debris pieces,
 * and may drop one pickup. Start must run before the first StageAtk, or the prefab fields are
 * still null.
 */
using UnityEngine;

[System.Serializable]
public class BreakItem03 : MonoBehaviour
{
    /// <summary>
    /// Hits needed to break the prop. The check runs after the increment, so a value of 0 or 1
    /// breaks it on the first hit.
    /// </summary>
    public int maxHit;
    /// <summary>
    /// Must hold a clip named BreakItemShake, which StageAtk stops and replays on every hit.
    /// </summary>
    public Animation shakeAnim;
    public Renderer itemRender;
    public Renderer shadowRender;

	private Transform thisTrans;
	/// <summary>
	/// Counts StageAtk calls. This class never resets or caps it.
	/// </summary>
	private int hitNum;
	private AudioController publicAudio;

	/// <summary>
	/// The prefab fields are filled by name in Start. Each Instance field holds only the latest
	/// spawn and is overwritten or cleared on the next hit.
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
	/// Eight debris prefabs. Each one is spawned once per break.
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
		// Needs an object tagged PublicAudio that carries an AudioController. If FindWithTag finds
		// nothing, the chained GetComponent call throws.
		publicAudio = (AudioController)(GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController)));
		thisTrans = (Transform)(GetComponent(typeof(Transform)));
	}
	public virtual void Start () 
	{	
		// Every lookup indexes the pool and prefab tables by exact name. A missing pool or prefab
		// therefore fails here in Start rather than at the first hit.
		smokePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["BreakItemSmoke"];

		piece01Prefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BreakItem03Piece01"];
		piece02Prefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BreakItem03Piece02"];
		piece03Prefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BreakItem03Piece03"];
		piece04Prefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BreakItem03Piece04"];
		piece05Prefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BreakItem03Piece05"];
		piece06Prefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BreakItem03Piece06"];
		piece07Prefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BreakItem03Piece07"];
		piece08Prefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BreakItem03Piece08"];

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
		// The increment comes before the threshold test. With maxHit 3, the third call breaks the
		// prop, and the fourth and later calls pass the test again and repeat the break effects.
		hitNum ++;
		
		// The flash spawns 0.1 above the prop and goes back to the pool after 30/72 of a second,
		// about 0.42 s. The null and active check skips the timed despawn when no live instance
		// came back.
		flashInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefab, thisTrans.position+new Vector3(0,0.1f,0), Quaternion.Euler(0,0,0));
		if(flashInstance!=null && flashInstance.gameObject.active)
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstance,30f/72f);

		// The second flash returns to the pool after 9.6/60 = 0.16 s.
		flashInstanceNew = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, thisTrans.position+new Vector3(0,0.1f,0), Quaternion.Euler(0,0,0));		
		if(flashInstanceNew!=null && flashInstanceNew.gameObject.active)
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew,9.6f/60f);

		// Clearing these fields drops this script's references. The pool still owns the instances
		// and despawns them on its timer.
		flashInstance = null;
		flashInstanceNew = null;

		// Stopping first rewinds the clip, so a hit during a running shake restarts it from the
		// beginning.
		shakeAnim.Stop("BreakItemShake");
		shakeAnim.Play("BreakItemShake");
		
		AudioController.Play("HitShield");

		if(hitNum >= maxHit)
		{
			// Only the renderers are switched off, so the GameObject and this component stay in
			// the scene after the break.
			itemRender.enabled = false;
			shadowRender.enabled = false;

			gameObject.layer = 14;
			
			// Smoke sits 0.06 above the prop and is tilted 35 degrees about x. It is not despawned
			// here.
			smokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(smokePrefab, new Vector3(thisTrans.position.x,thisTrans.position.y+0.06f,thisTrans.position.z), Quaternion.Euler(35,0,0));

			AudioController.Play("ItemCrash");

			// Random.value lies in 0 to 1. About half the time the x scale is negated, which
			// mirrors the smoke and gives two looks from one prefab.
			float fSmoke = UnityEngine.Random.value;
			if(fSmoke > 0.5f)
				smokeInstance.localScale = new Vector3(0.0013f,0.0013f,0.0013f);
			else
				smokeInstance.localScale = new Vector3(-0.0013f,0.0013f,0.0013f);

			// Each piece gets its own x offset within ±0.05 and a y offset of 0 to 0.5 or 0 to 0.4
			// (alternating by piece), with z unchanged. pieceInstance ends up holding only the
			// last piece.
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece01Prefab, new Vector3(thisTrans.position.x+UnityEngine.Random.Range(-0.05f,0.05f),thisTrans.position.y+UnityEngine.Random.Range(0f,0.5f),thisTrans.position.z), Quaternion.Euler(0,0,0));
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece02Prefab, new Vector3(thisTrans.position.x+UnityEngine.Random.Range(-0.05f,0.05f),thisTrans.position.y+UnityEngine.Random.Range(0f,0.4f),thisTrans.position.z), Quaternion.Euler(0,0,0));
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece03Prefab, new Vector3(thisTrans.position.x+UnityEngine.Random.Range(-0.05f,0.05f),thisTrans.position.y+UnityEngine.Random.Range(0f,0.5f),thisTrans.position.z), Quaternion.Euler(0,0,0));
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece04Prefab, new Vector3(thisTrans.position.x+UnityEngine.Random.Range(-0.05f,0.05f),thisTrans.position.y+UnityEngine.Random.Range(0f,0.4f),thisTrans.position.z), Quaternion.Euler(0,0,0));
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece05Prefab, new Vector3(thisTrans.position.x+UnityEngine.Random.Range(-0.05f,0.05f),thisTrans.position.y+UnityEngine.Random.Range(0f,0.5f),thisTrans.position.z), Quaternion.Euler(0,0,0));
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece06Prefab, new Vector3(thisTrans.position.x+UnityEngine.Random.Range(-0.05f,0.05f),thisTrans.position.y+UnityEngine.Random.Range(0f,0.4f),thisTrans.position.z), Quaternion.Euler(0,0,0));
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece07Prefab, new Vector3(thisTrans.position.x+UnityEngine.Random.Range(-0.05f,0.05f),thisTrans.position.y+UnityEngine.Random.Range(0f,0.4f),thisTrans.position.z), Quaternion.Euler(0,0,0));
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece08Prefab, new Vector3(thisTrans.position.x+UnityEngine.Random.Range(-0.05f,0.05f),thisTrans.position.y+UnityEngine.Random.Range(0f,0.4f),thisTrans.position.z), Quaternion.Euler(0,0,0));

			//机率产生奖励道具
			float fItem = UnityEngine.Random.value;
			// A roll above 0.7 gives roughly a 30% chance of any pickup.
			if(fItem > 0.7f)
			{
				// Integer Random.Range excludes its upper bound, so iItem is 0, 1 or 2 with equal
				// odds. That makes food, coin and bijou each about a 10% drop per break, all
				// placed 0.08 toward negative z.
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

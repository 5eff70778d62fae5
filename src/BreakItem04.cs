/*
 * Drives a breakable prop that shatters into five pieces after maxHit hits. Awake caches the
 * Transform and the PublicAudio AudioController, and Start resolves every prefab by name from the
 * two pools. The rest of the game calls StageAtk per hit, which relies on those prefab fields
 * being set. Each hit flashes, shakes and plays a sound. The breaking hit hides the renderers,
 * switches the layer to 14, and spawns smoke, debris and possibly one pickup.
 */
using UnityEngine;

[System.Serializable]
public class BreakItem04 : MonoBehaviour
{
    /// <summary>
    /// Hit threshold. A value of 0 or 1 breaks the prop on its first hit, because the comparison
    /// follows the increment.
    /// </summary>
    public int maxHit;
    public Animation shakeAnim;
    public Renderer itemRender;
    public Renderer shadowRender;

	private Transform thisTrans;
	/// <summary>
	/// Grows by one per StageAtk and is never reset here.
	/// </summary>
	private int hitNum;
	private AudioController publicAudio;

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

	private Transform piece01Prefab;
	private Transform piece02Prefab;
	private Transform piece03Prefab;
	private Transform piece04Prefab;
	private Transform piece05Prefab;
	/// <summary>
	/// Overwritten by each piece spawn, so after a break it refers to piece 05 only.
	/// </summary>
	private Transform pieceInstance;
	
	private Transform smokePrefab;
	private Transform smokeInstance;

	public virtual void Awake () 
	{
		// Fails with an exception when no object tagged PublicAudio exists in the scene.
		publicAudio = (AudioController)(GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController)));
		thisTrans = (Transform)(GetComponent(typeof(Transform)));
	}
	public virtual void Start () 
	{	
		// All lookups use exact pool and prefab names. A missing entry breaks Start instead of the
		// first hit.
		smokePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["BreakItemSmoke"];

		piece01Prefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BreakItem04Piece01"];
		piece02Prefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BreakItem04Piece02"];
		piece03Prefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BreakItem04Piece03"];
		piece04Prefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BreakItem04Piece04"];
		piece05Prefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BreakItem04Piece05"];
		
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
		// Because the count keeps rising, every hit at or past maxHit takes the break branch again
		// and repeats smoke, debris and the pickup roll.
		hitNum ++;
		
		// The flash appears 0.1 above the prop and is returned after 30/72 ≈ 0.42 s. It is only
		// scheduled for despawn when the spawn returned an active instance.
		flashInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefab, thisTrans.position+new Vector3(0,0.1f,0), Quaternion.Euler(0,0,0));
		if(flashInstance!=null && flashInstance.gameObject.active)
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstance,30f/72f);
		
		// The second flash is returned after 9.6/60 = 0.16 s.
		flashInstanceNew = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, thisTrans.position+new Vector3(0,0.1f,0), Quaternion.Euler(0,0,0));		
		if(flashInstanceNew!=null && flashInstanceNew.gameObject.active)
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew,9.6f/60f);
		
		flashInstance = null;
		flashInstanceNew = null;

		// Stop before Play so a quick second hit restarts the shake rather than continuing the old
		// one.
		shakeAnim.Stop("BreakItemShake");
		shakeAnim.Play("BreakItemShake");
		
		AudioController.Play("HitShield");
		
		if(hitNum >= maxHit)
		{
			// The object stays alive with this script attached; it only becomes invisible.
			itemRender.enabled = false;
			shadowRender.enabled = false;

			gameObject.layer = 14;
			
			smokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(smokePrefab, new Vector3(thisTrans.position.x,thisTrans.position.y+0.06f,thisTrans.position.z), Quaternion.Euler(35,0,0));
			
			AudioController.Play("ItemCrash");
			
			// A 50/50 roll flips the smoke's x scale to mirror it.
			float fSmoke = UnityEngine.Random.value;
			if(fSmoke > 0.5f)
				smokeInstance.localScale = new Vector3(0.0013f,0.0013f,0.0013f);
			else
				smokeInstance.localScale = new Vector3(-0.0013f,0.0013f,0.0013f);

			// Pieces spread within ±0.12 in x, wider than a ±0.05 spread. Height offsets alternate
			// between 0 to 0.5 and 0 to 0.4, and z stays at the prop's depth.
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece01Prefab, new Vector3(thisTrans.position.x+UnityEngine.Random.Range(-0.12f,0.12f),thisTrans.position.y+UnityEngine.Random.Range(0f,0.5f),thisTrans.position.z), Quaternion.Euler(0,0,0));
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece02Prefab, new Vector3(thisTrans.position.x+UnityEngine.Random.Range(-0.12f,0.12f),thisTrans.position.y+UnityEngine.Random.Range(0f,0.4f),thisTrans.position.z), Quaternion.Euler(0,0,0));
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece03Prefab, new Vector3(thisTrans.position.x+UnityEngine.Random.Range(-0.12f,0.12f),thisTrans.position.y+UnityEngine.Random.Range(0f,0.5f),thisTrans.position.z), Quaternion.Euler(0,0,0));
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece04Prefab, new Vector3(thisTrans.position.x+UnityEngine.Random.Range(-0.12f,0.12f),thisTrans.position.y+UnityEngine.Random.Range(0f,0.4f),thisTrans.position.z), Quaternion.Euler(0,0,0));
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piece05Prefab, new Vector3(thisTrans.position.x+UnityEngine.Random.Range(-0.12f,0.12f),thisTrans.position.y+UnityEngine.Random.Range(0f,0.5f),thisTrans.position.z), Quaternion.Euler(0,0,0));

			//机率产生奖励道具
			float fItem = UnityEngine.Random.value;
			// Above 0.7 means about a 30% chance that any pickup drops.
			if(fItem > 0.7f)
			{
				// Range(0,3) yields 0, 1 or 2, so each of the three pickups has about a 10% chance
				// per break. Each spawns 0.08 toward negative z.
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

/*
 * A breakable prop with the same hit-count and break flow as BreakItem01, except that it uses
 * BreakItem02Piece debris and plays HitShield inside every StageAtk call. Awake caches the
 * transform, and Start fetches the pooled prefabs by name, which StageAtk needs before the first
 * hit. On the hit that reaches maxHit, the item's and shadow's renderers are switched off. Smoke,
 * seven debris pieces and possibly one pickup are then spawned at its position.
 */
using System;
using UnityEngine;
[Serializable]
public class BreakItem02 : MonoBehaviour
{
	/// <summary>
	/// Hits needed to break; a value of 0 or 1 breaks on the first StageAtk, since the counter is
	/// incremented before the test.
	/// </summary>
	public int maxHit;
	public Animation shakeAnim;
	private int hitNum;
	public Renderer itemRender;
	public Renderer shadowRender;
	private Transform thisTrans;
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
	private Transform piecePrefab;
	private Transform pieceInstance;
	private Transform smokePrefab;
	private Transform smokeInstance;
	
	public virtual void Awake ()
	{
		// This throws unless an object tagged PublicAudio with an AudioController exists when
		// Awake runs.
		publicAudio = (AudioController)(GameObject.FindWithTag ("PublicAudio")).GetComponent (typeof(AudioController));
		thisTrans = (Transform)GetComponent (typeof(Transform)); 
	}
	
	public virtual void Start ()
	{
		smokePrefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["BreakItemSmoke"];
		// This is the only prefab that differs from BreakItem01, which uses its own piece prefab.
		piecePrefab = PathologicalGames.PoolManager.Pools ["GamePool"].prefabs ["BreakItem02Piece"];
		coinPrefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["ItemCoin"];
		bijouPrefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["ItemBijou"]; 
		foodPrefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["ItemFood"];
		flashPrefab = PathologicalGames.PoolManager.Pools ["GamePool"].prefabs ["AtkFlashNoBlood"];
		flashPrefabNew = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["AtkFlashNew"];
	}
	
	public virtual void Update ()
	{
		
	}
	
	public virtual void StageAtk (float damage)
	{
		// The counter rises before any effect plays, so the breaking hit also gets sparks, shake
		// and the hit sound.
		hitNum++;
		//攻击产生出特效 需用池刷新
		flashInstance = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (flashPrefab, thisTrans.position + new Vector3 (0, 0.1f, 0), Quaternion.Euler (0, 0, 0));
		// A spark is queued for despawn only if the spawn returned a non-null, active object; the
		// two lifetimes are 0.4166667 s and 0.16 s.
		if (flashInstance != null && flashInstance.gameObject.active)		
			PathologicalGames.PoolManager.Pools ["PublicPool"].Despawn (flashInstance, 0.4166667f);
		
		//新火花
		flashInstanceNew = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (flashPrefabNew, thisTrans.position + new Vector3 (0, 0.1f, 0), Quaternion.Euler (0, 0, 0));
		if (flashInstanceNew != null && flashInstanceNew.gameObject.active)		
			PathologicalGames.PoolManager.Pools ["PublicPool"].Despawn (flashInstanceNew, 0.16f);
		
		flashInstance = null;
		flashInstanceNew = null;
		// Calling Stop before Play restarts the shake clip from its start when hits come in quick
		// succession.
		shakeAnim.Stop ("BreakItemShake");
		shakeAnim.Play ("BreakItemShake");
		// The shield hit sound plays on every hit, and on the last hit it is followed by
		// ItemCrash.
		AudioController.Play ("HitShield");
        
		// Because the test is >=, any further StageAtk call after breaking runs this block again.
		if (hitNum >= maxHit) {
			itemRender.enabled = false;
			shadowRender.enabled = false;
			gameObject.layer = 14;
			smokeInstance = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (smokePrefab, new Vector3 (thisTrans.position.x, thisTrans.position.y + 0.06f, thisTrans.position.z), Quaternion.Euler (35, 0, 0));
			
			AudioController.Play ("ItemCrash");
			float ram = UnityEngine.Random.value;
			// A coin flip on Random.value picks a normal or x-mirrored smoke at scale 0.0012.
			if (ram > 0.5f)
				smokeInstance.localScale = new Vector3 (0.0012f, 0.0012f, 0.0012f);
			else
				smokeInstance.localScale = new Vector3 (-0.0012f, 0.0012f, 0.0012f); 

			// Seven pieces scatter within ±0.12 in x. Heights are drawn from 0 to 0.5 or 0 to 0.4,
			// alternating by line, and z stays at the item's depth.
			pieceInstance = PathologicalGames.PoolManager.Pools ["GamePool"].Spawn (piecePrefab, new Vector3 (thisTrans.position.x + UnityEngine.Random.Range (-0.12f, 0.12f), thisTrans.position.y + UnityEngine.Random.Range (0, 0.5f), thisTrans.position.z), Quaternion.Euler (0, 0, 0));
			pieceInstance = PathologicalGames.PoolManager.Pools ["GamePool"].Spawn (piecePrefab, new Vector3 (thisTrans.position.x + UnityEngine.Random.Range (-0.12f, 0.12f), thisTrans.position.y + UnityEngine.Random.Range (0, 0.4f), thisTrans.position.z), Quaternion.Euler (0, 0, 0));
			pieceInstance = PathologicalGames.PoolManager.Pools ["GamePool"].Spawn (piecePrefab, new Vector3 (thisTrans.position.x + UnityEngine.Random.Range (-0.12f, 0.12f), thisTrans.position.y + UnityEngine.Random.Range (0, 0.5f), thisTrans.position.z), Quaternion.Euler (0, 0, 0));
			pieceInstance = PathologicalGames.PoolManager.Pools ["GamePool"].Spawn (piecePrefab, new Vector3 (thisTrans.position.x + UnityEngine.Random.Range (-0.12f, 0.12f), thisTrans.position.y + UnityEngine.Random.Range (0, 0.4f), thisTrans.position.z), Quaternion.Euler (0, 0, 0));
			pieceInstance = PathologicalGames.PoolManager.Pools ["GamePool"].Spawn (piecePrefab, new Vector3 (thisTrans.position.x + UnityEngine.Random.Range (-0.12f, 0.12f), thisTrans.position.y + UnityEngine.Random.Range (0, 0.5f), thisTrans.position.z), Quaternion.Euler (0, 0, 0));
			pieceInstance = PathologicalGames.PoolManager.Pools ["GamePool"].Spawn (piecePrefab, new Vector3 (thisTrans.position.x + UnityEngine.Random.Range (-0.12f, 0.12f), thisTrans.position.y + UnityEngine.Random.Range (0, 0.4f), thisTrans.position.z), Quaternion.Euler (0, 0, 0));
			pieceInstance = PathologicalGames.PoolManager.Pools ["GamePool"].Spawn (piecePrefab, new Vector3 (thisTrans.position.x + UnityEngine.Random.Range (-0.12f, 0.12f), thisTrans.position.y + UnityEngine.Random.Range (0, 0.4f), thisTrans.position.z), Quaternion.Euler (0, 0, 0));
		
			float ram2 = UnityEngine.Random.value;
			// The chance of a pickup is about 30%, with values above 0.7. The integer roll 0, 1 or
			// 2 then chooses food, coin or bijou evenly, so each comes up about 10% of the time,
			// 0.08 toward -z.
			if (ram2 > 0.7f) {
				int num = UnityEngine.Random.Range (0, 3);
				if (num == 0)					
					foodInstance = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (foodPrefab, thisTrans.position + new Vector3 (0, 0, -0.08f), Quaternion.Euler (0, 0, 0));
				else if (num == 1)
					coinInstance = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (coinPrefab, thisTrans.position + new Vector3 (0, 0, -0.08f), Quaternion.Euler (0, 0, 0));	
				else
					bijouInstance = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (bijouPrefab, thisTrans.position + new Vector3 (0, 0, -0.08f), Quaternion.Euler (0, 0, 0));
			}
		}
	}
	
	public virtual void Main ()
	{
		
	}
}

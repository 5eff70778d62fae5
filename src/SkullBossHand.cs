/*
 * Drives one hand of the skull boss: it holds no health of its own, and every hit it receives is
 * passed on to the shared boss controller. Each damage entry point spawns pooled hit effects
 * through DamageText, subtracts the damage from bossCtrl.hp, calls bossCtrl.Damage, and usually
 * plays hit sounds. DamageText shows a floating number and two flashes, then may add blood through
 * DamageBlood. Start must run before any hit, because it caches the pool prefabs that DamageText
 * and DamageBlood01 spawn.
 */
using UnityEngine;
using System;

[System.Serializable]
public class SkullBossHand : MonoBehaviour {

	/// <summary>
	/// Owner of the real health value; every damage method writes to bossCtrl.hp, not to this
	/// hand's hp.
	/// </summary>
	public SkullBossCtrl bossCtrl;
	public Transform thisAnimTrans;
	public Transform handTrans;
	
	private Transform thisTrans;
	private AudioController publicAudio;

	/// <summary>
	/// Read-only mirror of bossCtrl.hp, refreshed in Start and every Update, so it can trail a hit
	/// by up to one frame.
	/// </summary>
	public int hp;

	private Transform damagePrefab;
	private Transform damageInstance;
	private Transform flashPrefab;
	private Transform flashInstance;
	private Transform flashPrefabNew;
	private Transform flashInstanceNew;
	private tk2dTextMesh textMesh;
	/// <summary>
	/// Horizontal jitter chosen in DamageText and reused by the flashes and by DamageBlood01, so
	/// one hit's effects share an x offset.
	/// </summary>
	private float p;
	private Transform bloodPrefab;
	private Transform bloodInstance;

	public virtual void Start () {
	
		publicAudio = (AudioController)GameObject.FindWithTag ("PublicAudio").GetComponent (typeof(AudioController));
		thisTrans = (Transform)GetComponent (typeof(Transform));
		
		damagePrefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["DamageText"];
		flashPrefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["AtkFlash"];
		flashPrefabNew = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["AtkFlashNew"];
		bloodPrefab = PathologicalGames.PoolManager.Pools ["PublicPool"].prefabs ["BloodAnim"];

		hp = bossCtrl.hp;

	}
	
	public virtual void Update () {
		hp = bossCtrl.hp;
	}

	public virtual void FlipL () {
	}
	
	public virtual void FlipR () {
	}
	
	public virtual void SoundFX () {
		// Random.value is in [0,1], so about 30% of hits play HitGround and the rest play Hit;
		// HitFresh plays on every hit.
		float random = UnityEngine.Random.value;
			
		if (random >= 0.7f) {
			AudioController.Play ("HitGround");
		}

		else { 
			AudioController.Play ("Hit");
		} 

		AudioController.Play ("HitFresh");

	}

	/// <summary>
	/// The hit variants below share one sequence; ProcessHpAdd and Electric differ only in skipping
	/// SoundFX.
	/// </summary>
	public virtual void ProcessHp (int dmg) {
		DamageText (dmg);
		bossCtrl.hp = bossCtrl.hp - dmg;
		bossCtrl.Damage ();
		SoundFX ();
	}
	
	public virtual void ProcessHpFall (int dmg) {
		DamageText (dmg);
		bossCtrl.hp = bossCtrl.hp - dmg;
		bossCtrl.Damage ();
		SoundFX ();
	}
	
	public virtual void ProcessHpAir (int dmg) {
		DamageText (dmg);
		bossCtrl.hp = bossCtrl.hp - dmg;
		bossCtrl.Damage ();
		SoundFX ();
	}

	public virtual void ProcessHpAdd (int dmg) {
		DamageText (dmg);
		bossCtrl.hp = bossCtrl.hp - dmg;
		bossCtrl.Damage ();
	}

	public virtual void ProcessHpFreeze (int dmg) {
		DamageText (dmg);
		bossCtrl.hp = bossCtrl.hp - dmg;
		bossCtrl.Damage ();
		SoundFX ();
	}

	public virtual void Electric (int dmg) {
		DamageText (dmg);
		bossCtrl.hp = bossCtrl.hp - dmg;
		bossCtrl.Damage ();
	}

	public virtual void IceHurt (int dmg) {
		DamageText (dmg);
		bossCtrl.hp = bossCtrl.hp - dmg;
		bossCtrl.Damage ();		
		SoundFX ();
	}

	public virtual void DamageText (int damage) {
		
		// Picked once per hit; DamageBlood01 has no jitter of its own and reads this value.
		p = UnityEngine.Random.Range (-0.05f, 0.05f);
		
		// The offset is rotated by the animation transform so the number keeps its place as the
		// hand turns; the flash offsets below are not rotated.
		damageInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn (damagePrefab, handTrans.position + thisAnimTrans.rotation * new Vector3 (p, 0.10117f, -0.104f)  , thisAnimTrans.rotation);
	
		if (damageInstance != null) { 
			thisAnimTrans.gameObject.SendMessage ("CoolFlash", SendMessageOptions.DontRequireReceiver);
			textMesh = (tk2dTextMesh)damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
			textMesh.text = damage.ToString();
			textMesh.Commit();
		
			// Despawned on a timer rather than destroyed, so the pooled text is recycled after 0.7
			// seconds.
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn (damageInstance, 0.7f);	
			damageInstance = null;
		}

		flashInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn (flashPrefab, handTrans.position + new Vector3 (p, 0.001f, -0.094f)  , Quaternion.Euler (0, 0, 0));
		flashInstanceNew = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn (flashPrefabNew, handTrans.position + new Vector3 (p, 0.001f, -0.094f)  , Quaternion.Euler (0, 0, 0));

		if (flashInstance != null) { PathologicalGames.PoolManager.Pools["PublicPool"].Despawn (flashInstance, 0.4166667f); }
		if (flashInstanceNew != null) { PathologicalGames.PoolManager.Pools["PublicPool"].Despawn (flashInstanceNew, 0.16f); }
		flashInstance = null;
		flashInstanceNew = null;

		DamageBlood ();
	}

	public virtual void DamageBlood () {
		// Blood appears on about 60% of hits.
		float random = UnityEngine.Random.value;
		if (random <= 0.6f) {
			DamageBlood01 ();
		} 
	}
	
	public virtual void DamageBlood01 () {
		
		bloodInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn (bloodPrefab, handTrans.position + new Vector3 (p, 0.001f, -0.094f) , Quaternion.Euler (35, 0, UnityEngine.Random.Range(130, -130)));
		
		if (bloodInstance != null) { 
			// The integer Range excludes its maximum, so this yields 1 or 2; the negative x scale
			// mirrors the blood for variety.
			int random1 = UnityEngine.Random.Range (1, 3);
			if (random1 == 1) { bloodInstance.localScale = new Vector3 (0.58f, 0.58f, 0.58f); }
			else { bloodInstance.localScale = new Vector3 (-0.58f, 0.58f, 0.58f); }
			if (bloodInstance != null) { PathologicalGames.PoolManager.Pools["PublicPool"].Despawn (bloodInstance, 0.4f); }
			bloodInstance = null;
		}
		
	}

	public virtual void Main () {
	}
	
}

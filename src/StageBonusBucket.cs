/*
 * Animates a pooled falling bucket with a ground shadow. OnSpawned randomly mirrors the sprite,
 * picks one of two fall animations, spawns a flat shadow from "PublicPool" starting fully
 * transparent, and plays three fading impact sounds. It then despawns both the bucket (from
 * "GamePool") and its shadow about 2.58 s after spawning. Update keeps the shadow's z in step with
 * the animated child and fades the shadow in. Break ends the same pair early, and BucketNumAdd
 * forwards a count message to the game logic.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

[Serializable]
public class StageBonusBucket : MonoBehaviour {
	public Transform spriteTrans;
	public Animation fallAnim;
	public Transform animTrans;
	private Transform thisTrans;
	private GameObject gl;
	private Transform shadowPrefab;
	private Transform shadowInstance;
	private tk2dSprite shadowSprite;
	public StageBonusBucket() {
	}

	public virtual void Awake() {
		this.thisTrans = (Transform)(object)this.GetComponent(typeof(Transform));
		this.gl = global::UnityEngine.GameObject.FindWithTag("GameLogic");
	}

	public virtual void Start() {
	}

	public virtual void Update() {
		float a = this.animTrans.position.z;
		// Only z is copied, so the shadow keeps its spawn x and height while following the fall
		// along z.
		global::UnityEngine.Vector3 b = this.shadowInstance.position;
		float c;
		global::UnityEngine.Color f;
		float i;
		b.z = i = a;
		global::UnityEngine.Vector3 l;
		this.shadowInstance.position = l = b;
		// Fades the shadow in by deltaTime per frame, reaching full opacity about 1 s after
		// OnSpawned sets alpha to 0.
		if (!(((tk2dBaseSprite)this.shadowSprite).color.a >= 1)) {
			c = ((tk2dBaseSprite)this.shadowSprite).color.a + global::UnityEngine.Time.deltaTime;
			f = ((tk2dBaseSprite)this.shadowSprite).color;
			float r;
			f.a = r = c;
			global::UnityEngine.Color s;
			((tk2dBaseSprite)this.shadowSprite).color = s = f;
		}
	}

	public virtual global::System.Collections.IEnumerator OnSpawned() {
		// The prefab lookup is cached per instance, so it runs only on the first spawn.
		if ((global::UnityEngine.Object)this.shadowPrefab == (global::UnityEngine.Object)null) this.shadowPrefab = PoolManager.Pools["PublicPool"].prefabs["Shadow"];
		float i = global::UnityEngine.Random.value;
		float p;
		global::UnityEngine.Vector3 r;
		float s;
		global::UnityEngine.Vector3 t;
		float x;
		global::UnityEngine.Vector3 y;
		float z;
		global::UnityEngine.Vector3 ai;
		// The x scale keeps the same magnitude with a random sign, so about half the buckets are
		// drawn mirrored.
		if (!(i > 0.5f)) {
			float b = p = 0.09112991f;
			global::UnityEngine.Vector3 c = r = this.spriteTrans.localScale;
			c.x = s = b;
			this.spriteTrans.localScale = t = c;
		} else {
			float f = x = -0.09112991f;
			global::UnityEngine.Vector3 g = y = this.spriteTrans.localScale;
			g.x = z = f;
			this.spriteTrans.localScale = ai = g;
		}
		float a = global::UnityEngine.Random.value;
		if (!(a > 0.5f)) this.fallAnim.Play("BucketFall01"); else this.fallAnim.Play("BucketFall02");
		// The shadow is rotated 90 degrees about x to lie flat at a fixed height, under the
		// bucket's animated x and this object's z.
		this.shadowInstance = PoolManager.Pools["PublicPool"].Spawn(this.shadowPrefab, new global::UnityEngine.Vector3(this.animTrans.position.x, 0.1981766f, this.thisTrans.position.z), global::UnityEngine.Quaternion.Euler((float)90, (float)0, (float)0));
		this.shadowSprite = (tk2dSprite)(object)this.shadowInstance.gameObject.GetComponent(typeof(tk2dSprite));
		int by;
		int l = by = 0;
		global::UnityEngine.Color ch;
		global::UnityEngine.Color o = ch = ((tk2dBaseSprite)this.shadowSprite).color;
		float @do;
		// The shadow starts invisible, and Update brings the alpha back up.
		o.a = @do = l;
		global::UnityEngine.Color dp;
		((tk2dBaseSprite)this.shadowSprite).color = dp = o;
		yield return new global::UnityEngine.WaitForSeconds(0.78f);
		// Three impact sounds play at 0.78 s, 1.45 s and 2.08 s, with volume stepping down through
		// 1, 0.65 and 0.3.
		AudioController.Play("Barrel", (float)1, (float)0, (float)0);
		yield return new global::UnityEngine.WaitForSeconds(0.67f);
		AudioController.Play("Barrel", 0.65f, (float)0, (float)0);
		yield return new global::UnityEngine.WaitForSeconds(0.63f);
		AudioController.Play("Barrel", 0.3f, (float)0, (float)0);
		yield return new global::UnityEngine.WaitForSeconds(0.5f);
		// Each object goes back to its own pool; the shadow is a separate pooled object and would
		// otherwise stay in the scene.
		PoolManager.Pools["GamePool"].Despawn(this.thisTrans);
		PoolManager.Pools["PublicPool"].Despawn(this.shadowInstance);
	}

	/// <summary>
	/// Returns the bucket and its shadow at once, with a crash sound.
	/// </summary>
	public virtual void Break() {
		AudioController.Play("ItemCrash");
		PoolManager.Pools["GamePool"].Despawn(this.thisTrans);
		PoolManager.Pools["PublicPool"].Despawn(this.shadowInstance);
	}

	public virtual void BucketNumAdd() {
		this.gl.SendMessage("BucketNumAdd", global::UnityEngine.SendMessageOptions.DontRequireReceiver);
	}

	public virtual void Main() {
	}
}

/*
 * Drives a scripted enemy character: it plays named clips on a SmoothMoves bone animation, turns
 * it by setting the sign of its child's x scale, and spawns short-lived pooled effects beside it.
 * Start loads the effect prefabs from the PublicPool pool, so the effect methods depend on Start
 * having run. Each effect method reads the current x-scale sign to pick its side and mirror, and
 * returns the clone to the pool after a delay. AutoRunL and AutoRunR turn on steady sideways
 * movement that Update applies every frame.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

[System.Serializable]
public class CutEnemy : MonoBehaviour
{
	Transform thisTrans;
	
	public bool sweat = true;
	public bool marvel = true;
	
	public GameObject animObj;
	SmoothMoves.BoneAnimation thisAnim;
	Transform thisAnimTrans;
	SpawnShadow spawnShadow;
	
	int moveState;
	
	Transform sweatPrefab;
	Transform marvelPrefab;

	bool autoRun;
	Vector3 runMovement;
	Transform marvelInstance;
	
	Transform enemy01Prefab;
	Transform enemyInstance;
	
	Transform angerEfxPrefab;
	Transform queryPrefab;
	
	/// <summary>
	/// Caches the root transform, the animation and transform of animObj, and the SpawnShadow on
	/// this object, so animObj must be assigned.
	/// </summary>
	public virtual void Awake ()
	{
		thisTrans = (Transform)GetComponent(typeof(Transform));
		thisAnim = (SmoothMoves.BoneAnimation)animObj.GetComponent(typeof(SmoothMoves.BoneAnimation));
		thisAnimTrans = (Transform)animObj.GetComponent(typeof(Transform));
		spawnShadow = (SpawnShadow)GetComponent(typeof(SpawnShadow));
		
	}
	
	/// <summary>
	/// Sweat and Marvel prefabs are fetched only when their flags are set; otherwise those fields
	/// stay null.
	/// </summary>
	public virtual IEnumerator Start ()
	{
		angerEfxPrefab = PoolManager.Pools["PublicPool"].prefabs["AngerEfx"];
		queryPrefab = PoolManager.Pools["PublicPool"].prefabs["Query"];

		if (sweat) sweatPrefab = PoolManager.Pools["PublicPool"].prefabs["Sweat"];
		if (marvel) marvelPrefab = PoolManager.Pools["PublicPool"].prefabs["Marvel"];
		
		// A random start delay of up to 1.14 seconds keeps several enemies from starting Idle in
		// step.
		var num = UnityEngine.Random.Range(0, 1.14f);
		yield return new WaitForSeconds (num);
		thisAnim.Play("Idle");
	}
	public virtual void Update ()
	{
		// runMovement is in units per second along local axes, so 0.3 on x moves 0.3 units each
		// second.
		if (autoRun) thisTrans.Translate(runMovement * Time.deltaTime);
	}
	
	/// <summary>
	/// Faces right, plays Run, and starts continuous motion in +x; nothing shown here turns autoRun
	/// off again.
	/// </summary>
	public virtual void AutoRunR ()
	{
		FlipR();
		Run();
		runMovement = new Vector3(0.3f, 0f, 0f);
		autoRun = true;
	}
	
	public virtual void AutoRunL ()
	{
		FlipL();
		Run();
		runMovement = new Vector3(-0.3f, 0f, 0f);
		autoRun = true;
	}
	
	/// <summary>
	/// Does nothing when the Sweat prefab was not loaded. A positive x scale puts the drop at -0.08
	/// on x with scale 1, a negative one at +0.08 with scale -1, and an x scale of exactly 0 spawns
	/// nothing. The clone is parented to this object and returned to the pool after 2 seconds.
	/// </summary>
	public virtual void Sweat ()
	{
		if (sweatPrefab != null) {
			if (thisAnimTrans.localScale.x > 0) {
				var clone = PoolManager.Pools["PublicPool"].Spawn(sweatPrefab, thisTrans.position + new Vector3(-0.08f, 0.15f, 0.07f), 
					Quaternion.identity, thisTrans);
				var theScale = clone.localScale;
				theScale.x = 1;
				clone.localScale = theScale;
				PoolManager.Pools["PublicPool"].Despawn(clone, 2, PoolManager.Pools["PublicPool"].group);
			}else if (thisAnimTrans.localScale.x < 0) {
				var clone = PoolManager.Pools["PublicPool"].Spawn(sweatPrefab, thisTrans.position + new Vector3(0.08f, 0.15f, 0.07f), 
					Quaternion.identity, thisTrans);
				var theScale = clone.localScale;
				theScale.x = -1;
				clone.localScale = theScale;
				PoolManager.Pools["PublicPool"].Despawn(clone, 2, PoolManager.Pools["PublicPool"].group);
			}
		}
	}
	/// <summary>
	/// Plays Marvel and spawns the marvel effect on the side opposite Marvel02 for the same facing.
	/// The instance is kept in marvelInstance so DespawnMarvel can remove it within its 1 second
	/// lifetime.
	/// </summary>
	public virtual void Marvel ()
	{
		thisAnim.Play("Marvel");
		if (thisAnimTrans.localScale.x > 0) {
			marvelInstance = PoolManager.Pools["PublicPool"].Spawn(marvelPrefab, thisTrans.position + new Vector3(-0.1f, 0.15f, 0.07f), 
				Quaternion.identity, thisTrans);
			var theScale = marvelInstance.localScale;
			theScale.x = 1;
			marvelInstance.localScale = theScale;
			PoolManager.Pools["PublicPool"].Despawn(marvelInstance, 1, PoolManager.Pools["PublicPool"].group);
		}else if (thisAnimTrans.localScale.x < 0) {
			marvelInstance = PoolManager.Pools["PublicPool"].Spawn(marvelPrefab, thisTrans.position + new Vector3(0.1f, 0.15f, 0.07f), 
				Quaternion.identity, thisTrans);
			
			var theScale = marvelInstance.localScale;
			theScale.x = -1;
			marvelInstance.localScale = theScale;
			PoolManager.Pools["PublicPool"].Despawn(marvelInstance, 1, PoolManager.Pools["PublicPool"].group);
		}
	}
	
	public virtual void Marvel02 ()
	{
		thisAnim.Play("Marvel");
		if (thisAnimTrans.localScale.x > 0) {
			marvelInstance = PoolManager.Pools["PublicPool"].Spawn(marvelPrefab, thisTrans.position + new Vector3(0.1f, 0.15f, 0.07f), 
				Quaternion.identity, thisTrans);
			var theScale = marvelInstance.localScale;
			theScale.x = 1;
			marvelInstance.localScale = theScale;
			PoolManager.Pools["PublicPool"].Despawn(marvelInstance, 1, PoolManager.Pools["PublicPool"].group);
		}else if (thisAnimTrans.localScale.x < 0) {
			marvelInstance = PoolManager.Pools["PublicPool"].Spawn(marvelPrefab, thisTrans.position + new Vector3(-0.1f, 0.15f, 0.07f), 
				Quaternion.identity, thisTrans);
			var theScale = marvelInstance.localScale;
			theScale.x = -1;
			marvelInstance.localScale = theScale;
			PoolManager.Pools["PublicPool"].Despawn(marvelInstance, 1, PoolManager.Pools["PublicPool"].group);
		}
	}
	
	public virtual void Order ()
	{
		thisAnim.Play("Order");
	}
	
	/// <summary>
	/// The coroutine is started by its name string, so StopCoroutine with the same name can end it.
	/// </summary>
	public virtual void CutRoar ()
	{
		StartCoroutine("AngerEfx");
		thisAnim.Play("CutRoar");
	}
	
	public virtual void CutDaze ()
	{
		thisAnim.Play("CutDaze");
	}
	
	public virtual void DespawnMarvel ()
	{
		PoolManager.Pools["PublicPool"].Despawn(marvelInstance);
	}
	
	/// <summary>
	/// The shadow is despawned first, before the whole hierarchy is deactivated.
	/// </summary>
	public virtual void HideBody ()
	{
		spawnShadow.DeSpawn();
		gameObject.SetActiveRecursively(false);
	}
	
	public virtual void ProcessAnimation ()
	{
		
	}
	
	/// <summary>
	/// moveState values set here and in Idle, Move01 and Move02 are not read anywhere in this
	/// class.
	/// </summary>
	public virtual void StopAnim ()
	{
		moveState = 5;
		thisAnim.Rewind("idle");
		thisAnim.Stop();
	}
	
	/// <summary>
	/// Stops Run and Dash, plays Idle, then waits one frame before restoring the Head bone texture.
	/// </summary>
	public virtual IEnumerator Idle ()
	{
		moveState = 0;

		thisAnim.Stop("Run");
		thisAnim.Stop("Dash");
		thisAnim.Play("Idle");

		yield return null;
		
		thisAnim.RestoreBoneTexture("Head");
	}
	
	public virtual void Walk ()
	{
		thisAnim.Play("Walk");
	}
	
	public virtual void Run ()
	{
		thisAnim.Play("Run");
	}
	
	public virtual void Dash ()
	{
		thisAnim.Play("Dash");
	}
	
	public virtual void Move01 ()
	{
		moveState = 3;
	}
	
	public virtual void Move02 ()
	{
		moveState = 4;
	}
	
	public virtual void Up ()
	{
		thisAnim.Play("Up");
	}
	
	public virtual void Fly ()
	{
		thisAnim.Play("Fly");
	}
	
	/// <summary>
	/// Only the sign of this x scale matters to the effect methods. The L and R variants in each
	/// pair set the same magnitude with opposite signs, and the 04 pair puts L on the negative
	/// side, the reverse of FlipL and FlipR.
	/// </summary>
	public virtual void FlipL ()
	{
		var theScale = thisAnimTrans.localScale;
		theScale.x = 0.000979118f;
		thisAnimTrans.localScale = theScale;
	}
	
	public virtual void FlipR ()
	{
		var theScale = thisAnimTrans.localScale;
		theScale.x = -0.000979118f;
		thisAnimTrans.localScale = theScale;
	}

	public virtual void FlipL02 ()
	{
		var theScale = thisAnimTrans.localScale;
		theScale.x = 1;
		thisAnimTrans.localScale = theScale;
	}
	
	public virtual void FlipR02 ()
	{
		var theScale = thisAnimTrans.localScale;
		theScale.x = -1;
		thisAnimTrans.localScale = theScale;
	}
	
	public virtual void FlipL03 ()
	{
		var theScale = thisAnimTrans.localScale;
		theScale.x = 0.00089301f;
		thisAnimTrans.localScale = theScale;
	}
	
	public virtual void FlipR03 ()
	{
		var theScale = thisAnimTrans.localScale;
		theScale.x = -0.00089301f;
		thisAnimTrans.localScale = theScale;
	}
	
	public virtual void FlipL04 ()
	{
		var theScale = thisAnimTrans.localScale;
		theScale.x = -0.000992f;
		thisAnimTrans.localScale = theScale;
	}
	
	public virtual void FlipR04 ()
	{
		var theScale = thisAnimTrans.localScale;
		theScale.x = 0.000992f;
		thisAnimTrans.localScale = theScale;
	}
	
	public virtual void DespawnShadow ()
	{
		spawnShadow.DeSpawn();
	}
	
	public virtual void SoundFX ()
	{
		AudioController.Play("Hit");
		AudioController.Play("HitMetal");
	}
	
	/// <summary>
	/// Spawns four anger marks 0.22 seconds apart, about 0.66 seconds in all. Facing is checked
	/// again before each one, so a flip during the roar moves the later marks to the other side.
	/// </summary>
	public virtual IEnumerator AngerEfx ()
	{
		if (thisAnimTrans.localScale.x > 0) SpawnAngerEfxR();
		else if (thisAnimTrans.localScale.x < 0) SpawnAngerEfxL();
		yield return new WaitForSeconds (0.22f);
		if (thisAnimTrans.localScale.x > 0) SpawnAngerEfxR();
		else if (thisAnimTrans.localScale.x < 0) SpawnAngerEfxL();
		yield return new WaitForSeconds (0.22f);
		if (thisAnimTrans.localScale.x > 0) SpawnAngerEfxR();
		else if (thisAnimTrans.localScale.x < 0) SpawnAngerEfxL();
		yield return new WaitForSeconds (0.22f);
		if (thisAnimTrans.localScale.x > 0) SpawnAngerEfxR();
		else if (thisAnimTrans.localScale.x < 0) SpawnAngerEfxL();
	}
	
	/// <summary>
	/// Spawns a mark slightly to the +x side, tilted 35 degrees on x and by a random amount between
	/// -37 and -70 degrees on z, and returns it to the pool after 0.53 seconds.
	/// </summary>
	public virtual void SpawnAngerEfxR ()
	{
		var clone = PoolManager.Pools["PublicPool"].Spawn(angerEfxPrefab, thisTrans.position + new Vector3(0.015f, 0.09f, 0.03f), 
		Quaternion.Euler(35, 0, Random.Range(-37, -70)), thisTrans);
		var theScale = clone.localScale;
		theScale.x = 1;
		clone.localScale = theScale;
		PoolManager.Pools["PublicPool"].Despawn(clone, 0.53f, PoolManager.Pools["PublicPool"].group);
	}
	
	/// <summary>
	/// Mirror of SpawnAngerEfxR, with a -x offset, a positive z tilt and an x scale of -1.
	/// </summary>
	public virtual void SpawnAngerEfxL ()
	{
		var clone = PoolManager.Pools["PublicPool"].Spawn(angerEfxPrefab, thisTrans.position + new Vector3(-0.015f, 0.09f, 0.03f), 
		Quaternion.Euler(35, 0, Random.Range(37, 70)), thisTrans);
		var theScale = clone.localScale;
		theScale.x = -1;
		clone.localScale = theScale;
		PoolManager.Pools["PublicPool"].Despawn(clone, 0.53f, PoolManager.Pools["PublicPool"].group);
	}
	
	/// <summary>
	/// Unlike Sweat and Marvel, a positive x scale puts the mark on the +x side here, at 0.07 on x.
	/// The clone is scaled to 1.3 on every axis and despawned after 1 second.
	/// </summary>
	public virtual void Query ()
	{
		if (thisAnimTrans.localScale.x > 0) {
			var clone = PoolManager.Pools["PublicPool"].Spawn(queryPrefab, thisTrans.position + new Vector3(0.07f, 0.15f, 0.07f), 
				Quaternion.identity, thisTrans);
			clone.localScale = new Vector3(1.3f, 1.3f, 1.3f);
			PoolManager.Pools["PublicPool"].Despawn(clone, 1, PoolManager.Pools["PublicPool"].group);
		}else if (thisAnimTrans.localScale.x < 0) {
			var clone = PoolManager.Pools["PublicPool"].Spawn(queryPrefab, thisTrans.position + new Vector3(-0.07f, 0.15f, 0.07f), 
				Quaternion.identity, thisTrans);
			clone.localScale = new Vector3(1.3f, 1.3f, 1.3f);
			PoolManager.Pools["PublicPool"].Despawn(clone, 1, PoolManager.Pools["PublicPool"].group);
		}
	}
	
	/// <summary>
	/// Drops the reference to animObj when this component is destroyed.
	/// </summary>
	public virtual void OnDestroy ()
	{
		animObj = null;
	}
}

/*
 * Runs a pooled spit attack and the pooled smoke puffs it creates. OnSpawned caches the object's
 * own transform, the player's transform and the smoke prefab, and it has to run before AttackSpit
 * or DeadSpit. Either coroutine plays an animation, spawns smoke from the "GamePool" pool and
 * messages it, then turns on a damage mode after a short delay. Update turns that mode into
 * repeated damage checks, and the coroutine ends the mode, fades out and despawns the object. Each
 * smoke puff picks a random facing when spawned, stays hidden until messaged, then fades in,
 * loops, fades out and despawns itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BigZombieSpit : MonoBehaviour {
	private Transform thisTrans;
	private Transform playerTrans;
	
	public SmoothMoves.BoneAnimation thisAnim;
	public Transform atkPos;

	public float spitDurTime01;
	public float spitDurTime02;

	private bool atkMode01;
	private bool atkMode02;
	/// <summary>
	/// Both attack modes share this timer.
	/// </summary>
	private float atkTime;
	
	private Transform smokePrefab;
	private Transform smokeInstance;

	public float range;
	public LayerMask mask = -1;
	private Collider[] hits;
	private Collider hit;
	
	public void Awake() {
		
	}
	
	public void Start() {
		
	}
	
	/// <summary>
	/// While a mode is on, the timer adds up frame time; once it reaches 0.3 s it resets and runs
	/// one damage check, so hits repeat about every 0.3 s.
	/// </summary>
	public void Update() {
		if (atkMode01) {
			atkTime += Time.deltaTime;
			if (atkTime >= 0.3F) {
				atkTime = 0;
				Cast01 ();
			}
		}
		
		if (atkMode02) {
			atkTime += Time.deltaTime;
			if (atkTime >= 0.3F) {
				atkTime = 0;
				Cast02 ();
			}
		}
	}
	
	public IEnumerator AttackSpit() {
		thisAnim.Stop();
		// The integer overload excludes its upper bound, so r is 1, 2 or 3, and each value picks
		// one of three spit animations.
		int r = Random.Range (1, 4);
		
		if (r == 1)
			thisAnim.Play("AttackSpit01");
		else if (r == 2)
			thisAnim.Play("AttackSpit02");
		else
			thisAnim.Play("AttackSpit03");		
		
		smokeInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn( smokePrefab, 
		                                                                      atkPos.position,  Quaternion.Euler(35, 0, 0) );
		
		smokeInstance.gameObject.SendMessage("Smoke01", SendMessageOptions.DontRequireReceiver);
		
		// Damage starts 0.4 s into the spit and stops once spitDurTime01 has passed.
		StartCoroutine( AtkMode01() );
		
		yield return new WaitForSeconds(spitDurTime01);
		
		// Plays the fade that matches whichever of the three spit animations is still playing.
		if (thisAnim.IsPlaying("AttackSpit01"))
			thisAnim.Play("AttackSpit01Fade");
		else if (thisAnim.IsPlaying("AttackSpit02"))
			thisAnim.Play("AttackSpit02Fade");
		else if (thisAnim.IsPlaying("AttackSpit03"))
			thisAnim.Play("AttackSpit03Fade");	
		
		atkMode01 = false;
		yield return new WaitForSeconds (1.25F);
		
		// Waits 1.25 s after damage stops so the fade can finish before the object goes back to
		// the pool.
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(thisTrans);
	}
	
	/// <summary>
	/// Same sequence as AttackSpit, but damage starts after 0.6 s and is centred on the object
	/// itself rather than atkPos.
	/// </summary>
	public IEnumerator DeadSpit() {
		thisAnim.Stop();
		thisAnim.Play("DeadSpit");

		StartCoroutine( DeadSpitSmoke() );
		StartCoroutine ( AtkMode02() );
		
		yield return new WaitForSeconds(spitDurTime02);
		thisAnim.Play("DeadSpitFade");
		
		atkMode02 = false;
		yield return new WaitForSeconds (1.25F);
		
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(thisTrans);
	}

	/// <summary>
	/// Spawns three puffs 0.3 s apart: one at the centre, then one 0.15 to the left and one 0.15 to
	/// the right, both shifted -0.02 in z.
	/// </summary>
	public IEnumerator DeadSpitSmoke() {
		smokeInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn( smokePrefab, 
		                                                                      thisTrans.position,  Quaternion.Euler(35, 0, 0) );
		
		smokeInstance.gameObject.SendMessage("Smoke02", SendMessageOptions.DontRequireReceiver);

		yield return new WaitForSeconds(0.3F);

		smokeInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn( smokePrefab, 
		                                                                      thisTrans.position + new Vector3 (-0.15F, 0, -0.02F),  Quaternion.Euler(35, 0, 0) );
		
		smokeInstance.gameObject.SendMessage("Smoke02", SendMessageOptions.DontRequireReceiver);

		yield return new WaitForSeconds(0.3F);
		
		smokeInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn( smokePrefab, 
		                                                                      thisTrans.position + new Vector3 (0.15F, 0, -0.02F),  Quaternion.Euler(35, 0, 0) );
		
		smokeInstance.gameObject.SendMessage("Smoke02", SendMessageOptions.DontRequireReceiver);

	}
	
	public IEnumerator AtkMode01 () {
		yield return new WaitForSeconds (0.4F);
		atkMode01 = true;
	}
	
	public IEnumerator AtkMode02 () {
		yield return new WaitForSeconds (0.6F);
		atkMode02 = true;
	}
	
	public void Cast01 () {
		// The hit colliders are only the message targets; the range check below tests the player's
		// position. So when the player is inside the box, every collider in the sphere gets
		// "ProcessHpP" with 3 or 4 damage.
		hits = Physics.OverlapSphere(atkPos.position, range, mask.value);
		
		for (int i = 0; i < hits.Length; i++) {
			hit = hits[i];
			
			// The box is 0.21 wide in x, 0.05 in y and 0.1 in z; for example, atkPos x 1.0 with
			// player x 1.2 gives 0.2 and passes.
			if (Mathf.Abs(atkPos.position.x - playerTrans.position.x) <= 0.21F)
				if (Mathf.Abs(thisTrans.position.y - playerTrans.position.y) <= 0.05F)
					if (Mathf.Abs(atkPos.position.z - playerTrans.position.z) <= 0.1F)
						hit.GetComponent<Collider> (). SendMessage("ProcessHpP", Random.Range (3, 5), SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void Cast02 () {
		hits = Physics.OverlapSphere(thisTrans.position, range, mask.value);
		
		for (int i = 0; i < hits.Length; i++) {
			hit = hits[i];
			
			// Wider in x (0.35) than Cast01, and measured from the object's own position.
			if (Mathf.Abs(thisTrans.position.x - playerTrans.position.x) <= 0.35F)
				if (Mathf.Abs(thisTrans.position.y - playerTrans.position.y) <= 0.05F)
					if (Mathf.Abs(thisTrans.position.z - playerTrans.position.z) <= 0.1F)
						hit.GetComponent<Collider> (). SendMessage("ProcessHpP", Random.Range (3, 5), SendMessageOptions.DontRequireReceiver);
					
		}
	}
	
	public void OnSpawned() {
		if (thisTrans == null)
			thisTrans = GetComponent(typeof(Transform)) as Transform;
		if (playerTrans == null)
			playerTrans = GameObject.FindWithTag("Player").GetComponent(typeof(Transform)) as Transform;
		if (smokePrefab == null)
			smokePrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BigZombieSpitSmoke"];
		
		// Clears both modes so a reused pooled object starts without dealing damage.
		atkMode01 = false;
		atkMode02 = false;
	}
}

[System.Serializable]
public class BigZombieSpitSmoke : MonoBehaviour {
	private Transform thisTrans;
	private SmoothMoves.BoneAnimation thisAnim;
	private SkinnedMeshRenderer render;
	
	public void Awake() {
		if (thisTrans == null)
			thisTrans = GetComponent(typeof(Transform)) as Transform;
		if (thisAnim == null)
			thisAnim = GetComponent(typeof(SmoothMoves.BoneAnimation)) as SmoothMoves.BoneAnimation;
		if (render == null)
			render = GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
	}
	
	public void Start() {
		
	}
	
	public void Update() {
		
	}
	
	public void OnSpawned() {
		if (thisTrans == null)
			thisTrans = GetComponent(typeof(Transform)) as Transform;
		if (thisAnim == null)
			thisAnim = GetComponent(typeof(SmoothMoves.BoneAnimation)) as SmoothMoves.BoneAnimation;
		if (render == null)
			render = GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
		
		// Stays hidden until Smoke01 or Smoke02 is messaged.
		render.enabled = false;
		
		// r is 1 or 2, which sets the sign of x scale and so mirrors the puff at random.
		int r = Random.Range (1, 3);
		Vector3 scale = thisTrans.localScale;
		if (r == 1)
			scale.x = 0.0009733891F;
		else
			scale.x = -0.0009733891F;
		thisTrans.localScale = scale;
	}
	
	/// <summary>
	/// Runs for 6.95 s in all (2.5 fade-in, 2.5 loop, 1.95 fade-out), then returns the puff to the
	/// pool.
	/// </summary>
	public IEnumerator Smoke01() {
		thisAnim.Play("FadeIn");
		render.enabled = true;
		yield return new WaitForSeconds(2.5F);
		thisAnim.Play("Loop");
		yield return new WaitForSeconds(2.5F);
		thisAnim.Play("FadeOut");
		yield return new WaitForSeconds(1.95F);
		
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(thisTrans);
	}
	
	/// <summary>
	/// Same as Smoke01 but loops for 5 s, 9.45 s in all.
	/// </summary>
	public IEnumerator Smoke02() {
		thisAnim.Play("FadeIn");
		render.enabled = true;
		yield return new WaitForSeconds(2.5F);
		thisAnim.Play("Loop");
		yield return new WaitForSeconds(5.0F);
		thisAnim.Play("FadeOut");
		yield return new WaitForSeconds(1.95F);
		
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(thisTrans);
	}
}

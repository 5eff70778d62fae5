/*
 * Emits running smoke puffs from the runSmoke pool. Update adds up time while the named animation
 * plays and resets it otherwise. Once the total reaches smokeLimit, it spawns one puff, and LSmoke
 * or RSmoke resets the timer. Each puff is placed at an offset rotated by this object's rotation
 * and despawned after 1.2 seconds.
 */
using UnityEngine;
using PathologicalGames;

[System.Serializable]
public class RunSmokePool : MonoBehaviour {
	Transform lSmokePrefab, rSmokePrefab;
	Transform thisTransform;
	Animation thisAnim;
	public string smokeAnim;
	public float smokeLimit;
	float smokeTime;
	public Transform targeTrans;
	
	void Awake(){
		thisTransform = (gameObject.GetComponent(typeof(Transform))) as Transform;
		thisAnim = (gameObject.GetComponent(typeof(Animation))) as Animation;
	}
	
	void Start () {
		lSmokePrefab = PoolManager.Pools["runSmoke"].prefabs["LRunSmoke"];
		rSmokePrefab = PoolManager.Pools["runSmoke"].prefabs["RRunSmoke"];
	}
	
	void Update () {
		if(thisAnim.IsPlaying(smokeAnim))
			smokeTime += Time.deltaTime;
		else
			smokeTime = 0;
		
		// A positive x scale on targeTrans picks RSmoke and a negative one LSmoke; at exactly 0
		// neither runs, so smokeTime keeps growing until the sign changes.
		if(targeTrans.localScale.x > 0 && smokeTime >= smokeLimit)
			RSmoke();
		else if(targeTrans.localScale.x < 0 && smokeTime >= smokeLimit)
			LSmoke();
		
		// Pressing O spawns an RSmoke puff whatever the timer holds.
		if(Input.GetKeyDown("o"))
			RSmoke();
	}
	
	public void LSmoke () {
		Transform smokeInstance = PoolManager.Pools["runSmoke"].Spawn(lSmokePrefab, thisTransform.position + thisTransform.rotation * new Vector3(0, 0.01F, 0.007F), thisTransform.rotation);
		PoolManager.Pools["runSmoke"].Despawn(smokeInstance, 1.2F);
		smokeTime = 0;
	}
	
	public void RSmoke () {
		Transform smokeInstance = PoolManager.Pools["runSmoke"].Spawn(rSmokePrefab, thisTransform.position + thisTransform.rotation * new Vector3(0, 0.01F, 0.007F), thisTransform.rotation);
		PoolManager.Pools["runSmoke"].Despawn(smokeInstance, 1.2F);
		smokeTime = 0;
	}
	
	public void Main () {
	}
}

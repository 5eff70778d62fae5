/*
 * A pooled projectile that travels along x, facing the way its x scale says. Each frame it
 * sphere-casts ahead and sends damage and flip messages to whatever it touches. OnSpawned caches
 * scene references on first use. One second after spawning, the ball may despawn once it passes
 * either boundary by more than 0.3 units. Shake picks a random camera shake and spawns a brief
 * smoke puff.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SnowBall : MonoBehaviour
{
	private Transform thisTrans;
	private Transform boundaryLeft;
	private Transform boundaryRight;
	private CameraCtrl cameraCtrl;
	public LayerMask hitMask;
	public float moveSpeed;
	
	private bool canDespawn;
	//hit detection
	private RaycastHit[] hits;
	private RaycastHit hit;
	private int atk;
	
	private Transform smokePrefab; 
	private Transform smokeInstance;
	
	public SnowBall ()
	{
		// Base damage; Cast passes Random.Range with bounds atk + 1 and atk - 1.
		atk = 7;
	}
	
	public virtual void Awake ()
	{
	}
	
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
		// Negative x scale means travel toward +x. Positive or zero scale means travel toward -x.
		if(thisTrans.localScale.x < 0) thisTrans.Translate(new Vector3(1,0,0)*Time.deltaTime*moveSpeed);
		else thisTrans.Translate(new Vector3(-1,0,0)*Time.deltaTime*moveSpeed);
		// canDespawn stays false for the first second after a spawn, so a ball spawned outside the
		// boundaries is not despawned at once. It is cleared before Despawn so the ball cannot be
		// despawned twice.
		if(canDespawn){
			if(thisTrans.position.x <= boundaryLeft.position.x - 0.3f || thisTrans.position.x >= boundaryRight.position.x + 0.3f){
				canDespawn = false;
				PathologicalGames.PoolManager.Pools["GamePool"].Despawn(thisTrans);
			}
		}
		
		// Casting runs every frame, so a target that stays inside the sweep is messaged again on
		// each frame.
		Cast();
	}
	
	public virtual void Cast ()
	{
		int i;
		if(thisTrans.localScale.x < 0){
			// The cast starts 0.08 behind the centre and sweeps 0.16 in the travel direction, so
			// it covers both sides of the ball with a 0.09 radius.
			hits = Physics.SphereCastAll(thisTrans.position+new Vector3(-0.08f,0,0), 0.09f, Vector3.right, 0.16f, hitMask.value);
      		for (i = 0; i < hits.Length; i++) {
				hit = hits[i];
				// Objects on layer 10 get the one-shot, side-specific damage message. Others are
				// flipped toward the ball's side and given throw-hit damage.
				if(hit.collider.gameObject.layer == 10){
					hit.collider.SendMessage("ProcessHpOnceL", Random.Range(atk+1, atk-1),SendMessageOptions.DontRequireReceiver);
				}else{
					hit.collider.SendMessage("FlipL",SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("ProcessHpThrowHit",Random.Range(atk+1, atk-1),SendMessageOptions.DontRequireReceiver);	
				}
      		}
		}else{
			hits = Physics.SphereCastAll(thisTrans.position+new Vector3(0.08f,0,0), 0.09f, Vector3.left, 0.16f, hitMask.value);
      		for (i = 0; i < hits.Length; i++) {
				hit = hits[i];
				if(hit.collider.gameObject.layer == 10){
					hit.collider.SendMessage("ProcessHpOnceR", Random.Range(atk+1, atk-1),SendMessageOptions.DontRequireReceiver);	
				}else{
					hit.collider.SendMessage("FlipR",SendMessageOptions.DontRequireReceiver);
					hit.collider.SendMessage("ProcessHpThrowHit",Random.Range(atk+1, atk-1),SendMessageOptions.DontRequireReceiver);	
				}
      		}
		}
	}
	
	public virtual void Shake ()
	{
		// Values from 0.2 up to 0.6 both lead to Shake02, 0.98 and above to Shake04, and 0.6 up to
		// 0.98 to Shake03.
		float random = Random.value;
		if(random >= 0.98f) cameraCtrl.Shake04();
		else if(random > 0f && random < 0.2f) cameraCtrl.Shake();
		else if(random >= 0.2f && random < 0.3f) cameraCtrl.Shake02();
		else if(random >= 0.3f && random < 0.6f) cameraCtrl.Shake02();
		else if(random >= 0.6f && random < 0.98f) cameraCtrl.Shake03();
		
		// The smoke spawns on the side the ball is moving toward, a little below its centre.
		if(thisTrans.localScale.x > 0) smokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(smokePrefab, 
		thisTrans.position + new Vector3(-0.06f,-0.093f,0.028f),Quaternion.Euler(0,0,0));
		else smokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(smokePrefab, 
		thisTrans.position + new Vector3(0.06f,-0.093f,0.028f),Quaternion.Euler(0,0,0));
		
		smokeInstance.localScale = new Vector3(1,1,1);
		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(smokeInstance, 0.6f);
		smokeInstance = null;
		AudioController.Play("SmashGround");
	}
	
	/// <summary>
	/// Runs each time the pool hands the ball out. The null checks keep cached references across
	/// reuses, so the scene lookups only happen once per instance.
	/// </summary>
	public virtual IEnumerator OnSpawned ()
	{
		if(thisTrans == null)thisTrans = (Transform)GetComponent("Transform");
		if(boundaryLeft == null) boundaryLeft = (Transform )GameObject.Find("BoundryLeft").GetComponent("Transform");
		if(boundaryRight == null) boundaryRight = (Transform )GameObject.Find("BoundryRight").GetComponent("Transform");
		if(cameraCtrl == null) cameraCtrl = (CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent("CameraCtrl");
		if(smokePrefab == null) smokePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["NovaSmoke"];
		yield return new WaitForSeconds(1.0f);
		canDespawn = true;
	}
	
	public virtual void Main ()
	{
	}
}

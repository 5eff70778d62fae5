/*
 * Drives the player's horse-drawn vehicle in a riding stage. Awake builds the rider from a prefab
 * chosen by outfit. Update advances three timers, fires random bump animations, starts attacks on
 * the J key, and moves an invisible target from pad and keyboard input; the vehicle then eases
 * toward that target. Damage, healing and stage exit arrive as calls from outside (ProcessHp,
 * ProcessHp02, HealthPotion, Next). The pullTime and hurtTime timers are shared across these
 * methods and gate attacking, moving and taking hits.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RideHorseCtrl : MonoBehaviour{
	public float moveSpeed;
	public SmoothMoves.BoneAnimation rideAnim;
	private GameObject heroPrefabObj;
	private Transform heroPrefab;
	private SmoothMoves.BoneAnimation heroAnim;
	private SkinnedMeshRenderer heroRender;
	private Transform heroTrans;
	/// <summary>
	/// Parent the rider is attached to; Awake sets the rider's local position relative to this
	/// transform.
	/// </summary>
	public Transform heroPos;
	public SmoothMoves.BoneAnimation horseAnim01;
	public SmoothMoves.BoneAnimation horseAnim02;
	
	public tk2dSpriteAnimator doorAnim;
	
	public GameObject wheel01;
	public GameObject wheel02;
	public GameObject panel;
	public GameObject item01;
	public GameObject item02;
	
	public Transform boundryUp;
	public Transform boundryDown;
	public Transform boundryLeft;
	public Transform boundryRight;
	/// <summary>
	/// Overwritten in Start by the object tagged MovePad, so a value set in the inspector does not
	/// survive.
	/// </summary>
	public MovePad movePad;
	/// <summary>
	/// Overwritten in Awake by the HpLogic on this same GameObject.
	/// </summary>
	public HpLogic hL;
	private GameLogic gl;
	
	private Transform thisTrans;
	private Transform playerTrans;
	private float bumpTime;
	/// <summary>
	/// The first bump comes after 3 seconds; later gaps are drawn again in Update.
	/// </summary>
	private float bumpInterval=3;
	/// <summary>
	/// Starts at the attack cooldown, so the first attack is allowed at once. Being above 0.5, it
	/// also lets movement work from the first frame.
	/// </summary>
	private float pullTime=1.3f;
	/// <summary>
	/// Starts at the 0.5 threshold, so the first ProcessHp02 hit is accepted.
	/// </summary>
	private float hurtTime=0.5f;
	
	private AudioController thisAudio;
	private AudioController publicAudio;
	
	/// <summary>
	/// Input moves this target. The vehicle only follows it through the lerp at the end of
	/// ProcessMovement.
	/// </summary>
	public Transform moveTargetTrans;
	public Transform bucketPos;
	private Transform bucketPrefab;
	private Transform bucketInstance;

	
	private Transform damagePrefab;
	private Transform damageInstance;
	private tk2dTextMesh textMesh;
	private Transform hurtScreenPrefab;
	private Transform hurtScreenInstance;
	
	/// <summary>
	/// Cleared by any hit that gets through ProcessHp, or through ProcessHp02's time gate.
	/// </summary>
	public bool rideHorseTrophy = true;
	private Vector3 padMove;
	private float swimRot;
	
	private Vector3 movement;
	private bool moveBack;
	private bool moveNext;
	/// <summary>
	/// Boundary clamping stays on until Next turns it off for the exit run.
	/// </summary>
	private bool boundry = true;
	
	private Transform bombExpPrefab;
	private Transform bombExpInstance;
	
	private Transform magicGlowPrefab;
	private Transform magicGlowInstance;
	/// <summary>
	/// 1 puts death explosions 0.05 left of centre; any other value puts them 0.1 right.
	/// </summary>
	private int expMode=1;
	
	private Transform foodTextPrefab;

	public void Awake(){
		gl = (GameLogic) GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic));
		
		// Outfit 0 loads the default rider; otherwise the number is appended to the path, e.g.
		// outfit 3 loads "Stage_Ride/Outfit/RideHero_O3".
		if(gl.outfit==0)
			heroPrefabObj = (GameObject) Resources.Load("Stage_Ride/Hero/RideHero");
		else
			heroPrefabObj = (GameObject) Resources.Load("Stage_Ride/Outfit/RideHero_O" + gl.outfit);
		
		heroPrefab = (Transform) heroPrefabObj.GetComponent(typeof(Transform));
		// The world position given here is replaced at the next step, because reparenting keeps
		// the world pose and then localPosition overrides it. The 35° tilt is kept.
		heroTrans = (Transform) Instantiate(heroPrefab, new Vector3(1.599734f,0.334954f,-0.2351603f), Quaternion.Euler(35,0,0)).GetComponent(typeof(Transform));
		heroAnim = (SmoothMoves.BoneAnimation) heroTrans.gameObject.GetComponent(typeof(SmoothMoves.BoneAnimation));
		heroRender = (SkinnedMeshRenderer) heroTrans.gameObject.GetComponent(typeof(SkinnedMeshRenderer));
		heroTrans.parent =heroPos;
		heroTrans.localPosition =new Vector3(-43.86069f,104.9513f,-29.8303f);
		
		thisAudio = (AudioController) GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
		publicAudio = (AudioController) GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController));
		
		thisTrans = (Transform) GetComponent(typeof(Transform));
		hL = (HpLogic) GetComponent(typeof(HpLogic));
		
		// Start replaces both of these clips with "Shake" right away.
		rideAnim.Play("Run");
		heroAnim.Play("Idle");
	}
	
	public void Start(){
		// Pool prefabs are looked up by name, so the GamePool and PublicPool pools must already
		// exist when Start runs.
		bombExpPrefab = (Transform) PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BombExp"];
		magicGlowPrefab = (Transform) PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["MagicGlow"];
		bucketPrefab = (Transform) PathologicalGames.PoolManager.Pools["GamePool"].prefabs["Bucket"];
	
		damagePrefab = (Transform) PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["DamageText"];
		foodTextPrefab = (Transform) PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["FoodText"];
		hurtScreenPrefab = (Transform) PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["HurtScreen"];
		
		movePad = (MovePad) GameObject.FindWithTag("MovePad").GetComponent(typeof(MovePad));
		playerTrans = (Transform) GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		rideAnim.Play("Shake");
		heroAnim.Play("Shake");
		horseAnim01.Play("Run");
		// The two horses start half a cycle apart (normalized time 1 against 0.5), so their run
		// cycles don't move in step.
		horseAnim01["Run"].normalizedTime = 1;
		horseAnim02.Play("Run");
		horseAnim02["Run"].normalizedTime = 0.5f;
		hL.hp = hL.maxHp;
	}
	
	public void Update(){
		// These timers grow without limit and are only read against thresholds: 0.5 for hurt and
		// movement, 1.3 for attacks.
		hurtTime += Time.deltaTime;
		pullTime += Time.deltaTime;
		bumpTime += Time.deltaTime;
		// When a Hurt clip is playing, the bump is skipped but the timer still resets and a new
		// interval between 0.5 and 3 seconds is drawn.
		if(bumpTime >= bumpInterval){
			if(!rideAnim.IsPlaying("Hurt"))
				rideAnim.Play("Bump");
			bumpTime = 0;
			bumpInterval = Random.Range(0.5f, 3f);
		}
		if(Input.GetKeyDown("j")){
			// The coroutine is started by name, so it must stay named "Attack".
			StartCoroutine("Attack");
		}
		ProcessMovement();
	}
	
	public IEnumerator Attack(){
		// Presses within 1.3 seconds of the last pull do nothing. Resetting pullTime also freezes
		// movement for 0.5 seconds, because ProcessMovement requires pullTime > 0.5.
		if(pullTime >= 1.3f){
			pullTime = 0;
			heroAnim.Play("Pull");
			doorAnim.Play("RideDoorAnim01");
			AudioController.Play("Door");
			// The bucket spawns 0.14 seconds after the door animation and sound start. It is not
			// despawned here.
			yield return new WaitForSeconds(0.14f);
			bucketInstance =  (Transform) PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bucketPrefab, bucketPos.position, Quaternion.Euler(0,0,0));
		}
	}
	
	/// <summary>
	/// Unlike ProcessHp02, this has no hurtTime gate, so every call applies damage. It still resets
	/// hurtTime, which blocks ProcessHp02 hits for the next 0.5 seconds.
	/// </summary>
	public IEnumerator ProcessHp(int damage){
		hurtTime = 0;
		rideAnim.gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
		heroAnim.gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
		doorAnim.gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
		wheel01.gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
		wheel02.gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
		panel.gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
		item01.gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
		item02.gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
		
		// The text offset is rotated by the rider's rotation, so it follows the rider's tilt. The
		// text despawns after 0.7 seconds.
		damageInstance = (Transform) PathologicalGames.PoolManager.Pools["PublicPool"].Spawn (damagePrefab, thisTrans.position+heroTrans.rotation*new Vector3(-0.08f,0.23f,-0.01f), heroTrans.rotation);
		textMesh = (tk2dTextMesh) damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
		textMesh.text = damage.ToString();
		textMesh.Commit();
		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn (damageInstance, 0.7f);
		hurtScreenInstance = (Transform) PathologicalGames.PoolManager.Pools["PublicPool"].Spawn (hurtScreenPrefab, new Vector3 (-0.0008997321f, 2.865494f, 0.1492181f), Quaternion.Euler (0, 0, 0));
	 	PathologicalGames.PoolManager.Pools["PublicPool"].Despawn (hurtScreenInstance, 0.2f);
		gl.gameObject.SendMessage("EnemyDeadShake",SendMessageOptions.DontRequireReceiver);
		// Stopping first makes the Hurt clip restart from the beginning even if it is mid-play.
		rideAnim.Stop("Hurt");
		rideAnim.Play("Hurt");
		AudioController.Play ("RideHurt");
		AudioController.Play ("RideHit");
		// Damage is subtracted only while hp is positive. With hp 5 and damage 8, hp becomes -3
		// and the check below ends the ride. If hp is already 0 or below, hp is left as it is and
		// the death branch runs again.
		if(hL.hp>0)
			hL.hp -= damage;
		
		// On death: control and bombs are turned off, the rider is hidden, the Player object is
		// moved to the rider's spot and told to play its fall, this object moves to layer 14, and
		// the explosion chain starts. RestartLevel is sent 2 seconds later.
		if(hL.hp<=0){
			gl.gameObject.SendMessage("CtrlFalse",SendMessageOptions.DontRequireReceiver);
			gl.gameObject.SendMessage("BombFalse",SendMessageOptions.DontRequireReceiver);
			heroRender.enabled = false;
			playerTrans.position = heroTrans.position+new Vector3(-0.2f,0.2f,-0.13f);
			playerTrans.gameObject.SendMessage("RideFallDead",SendMessageOptions.DontRequireReceiver);
			this.gameObject.layer=14;
			StartCoroutine(DeadExp());
			yield return new WaitForSeconds(2);
			gl.gameObject.SendMessage("RestartLevel",SendMessageOptions.DontRequireReceiver);
		}
		
		// On the death path this runs only after the 2-second wait, i.e. after RestartLevel has
		// been sent.
		hL.ProgressHp02();
		
		rideHorseTrophy = false;
	}
	
	public IEnumerator ProcessHp02(int damage){
		// Hits that arrive within 0.5 seconds of the last accepted hit are dropped entirely: no
		// flash, no damage, and the trophy flag is kept.
		if(hurtTime >= 0.5f){
			hurtTime = 0;
			rideAnim.gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
			heroAnim.gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
			doorAnim.gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
			wheel01.gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
			wheel02.gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
			panel.gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
			item01.gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
			item02.gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
			
			// Same as ProcessHp, but the number appears at x +0.17 instead of -0.08, on the other
			// side of the rider.
			damageInstance = (Transform) PathologicalGames.PoolManager.Pools["PublicPool"].Spawn (damagePrefab, thisTrans.position+heroTrans.rotation*new Vector3(0.17f,0.23f,-0.01f), heroTrans.rotation);
			textMesh = (tk2dTextMesh) damageInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
			textMesh.text = damage.ToString();
			textMesh.Commit();
		 	PathologicalGames.PoolManager.Pools["PublicPool"].Despawn (damageInstance, 0.7f);
			hurtScreenInstance = (Transform) PathologicalGames.PoolManager.Pools["PublicPool"].Spawn (hurtScreenPrefab, new Vector3 (-0.0008997321f, 2.865494f, 0.1492181f), Quaternion.Euler (0, 0, 0));
	 		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn (hurtScreenInstance, 0.2f);
			gl.gameObject.SendMessage("EnemyDeadShake",SendMessageOptions.DontRequireReceiver);
			rideAnim.Stop("Hurt");
			rideAnim.Play("Hurt");
			AudioController.Play ("RideHurt");
			AudioController.Play ("RideHit");
			if(hL.hp>0)
				hL.hp -= damage;
			
			if(hL.hp<=0){
				gl.gameObject.SendMessage("CtrlFalse",SendMessageOptions.DontRequireReceiver);
				gl.gameObject.SendMessage("BombFalse",SendMessageOptions.DontRequireReceiver);
				heroRender.enabled = false;
				playerTrans.position = heroTrans.position+new Vector3(-0.2f,0.2f,-0.13f);
				playerTrans.gameObject.SendMessage("RideFallDead",SendMessageOptions.DontRequireReceiver);
				this.gameObject.layer=14;
				StartCoroutine(DeadExp());
				yield return new WaitForSeconds(2);
				gl.gameObject.SendMessage("RestartLevel",SendMessageOptions.DontRequireReceiver);
			}
			
			hL.ProgressHp02();
			
			rideHorseTrophy = false;
		}
	}
	
	public void ProcessMovement(){
		// Input is read only when at least 0.5 seconds have passed since the last pull and no Hurt
		// clip is playing. When this gate fails and moveBack or moveNext is set, last frame's
		// movement, already scaled by deltaTime, is used again.
		if(pullTime > 0.5f&&!rideAnim.IsPlaying("Hurt")){
		// The pad's 2D offset maps onto the ground plane: pad x goes to x, pad y goes to z.
		padMove.x = movePad.padTouchPosition.x;
		if(movePad.padTouchPosition.x!=0||movePad.padTouchPosition.y!=0)
			padMove.z = movePad.padTouchPosition.y;
		else
			padMove.z = movePad.padTouchPosition.y;
		// Turns the pad vector into world space relative to the vehicle's rotation.
		movement = thisTrans.TransformDirection(padMove);
		
		// Keyboard axes are added only while the pad reports canMove.
		if(movePad.canMove){
		movement.x = movement.x + Input.GetAxis("Horizontal");
		if(Input.GetAxis("Horizontal")>0.5f||Input.GetAxis("Horizontal")<-0.5f)
			movement.z = movement.z + Input.GetAxis("Vertical");
		else
			movement.z = movement.z + Input.GetAxis("Vertical");
		}
		
		// During the exit, input is replaced by the vector from the target to a fixed point, so
		// after normalizing the target heads toward that point.
		if(moveBack)
			movement = new Vector3(1.609713f,0.2352351f,-0.2877692f) - moveTargetTrans.position;
			
		// Adding 4 to x outweighs any input once normalized, pushing the target strongly in +x.
		if(moveNext)
			movement.x = movement.x + 4;
			
		// Any nonzero input becomes unit length, so speed does not depend on how far the stick is
		// pushed. For example, pad (0.3, 0, 0) becomes (moveSpeed, 0, 0) before deltaTime. Depth
		// (z) moves 1.5 times faster than x.
		movement.Normalize();
		movement.x *= moveSpeed;
		movement.z *= moveSpeed*1.5f;
		movement *= Time.deltaTime;
		}else if(!moveBack && !moveNext){
			movement = new Vector3(0,0,0);
		}
		
		// Translate uses the target's own local axes by default.
		moveTargetTrans.Translate(movement);
		
		// Each axis is clamped separately against the x of the left/right boundary transforms and
		// the z of the up/down ones.
		if(boundry){
		if(moveTargetTrans.position.x <= boundryLeft.position.x)
		{ var clampedPos=moveTargetTrans.position;clampedPos.x = boundryLeft.position.x;moveTargetTrans.position = clampedPos;}
		if(moveTargetTrans.position.x >= boundryRight.position.x)
		{ var clampedPos=moveTargetTrans.position;clampedPos.x = boundryRight.position.x;moveTargetTrans.position = clampedPos;}
		if(moveTargetTrans.position.z >= boundryUp.position.z)
		{ var clampedPos=moveTargetTrans.position;clampedPos.z = boundryUp.position.z;moveTargetTrans.position = clampedPos;}
		if(moveTargetTrans.position.z <= boundryDown.position.z)
		{ var clampedPos=moveTargetTrans.position;clampedPos.z = boundryDown.position.z;moveTargetTrans.position = clampedPos;}
		}
		
		// Lerp with t = deltaTime × 8 closes that fraction of the gap each frame. At 60 fps that
		// is about 0.133, so a 1.0 gap shrinks to about 0.867 after one frame. y is never changed.
		var lerpPosX=thisTrans.position;lerpPosX.x = Mathf.Lerp( thisTrans.position.x, moveTargetTrans.position.x, Time.deltaTime * 8);thisTrans.position = lerpPosX;
		var lerpPosZ=thisTrans.position;lerpPosZ.z = Mathf.Lerp( thisTrans.position.z, moveTargetTrans.position.z, Time.deltaTime * 8);thisTrans.position = lerpPosZ;
	
	}
	
	public IEnumerator Next(){
		// Does nothing once hp has reached 0. Otherwise it heads for the fixed point for 1 second,
		// then drops the boundaries and moves in +x for 3.5 seconds before asking for LoadLevel.
		if(hL.hp > 0){
			moveBack = true;
			yield return new WaitForSeconds(1);
			moveBack = false;
			boundry = false;
			moveNext = true;
			yield return new WaitForSeconds(3.5f);
			gl.gameObject.SendMessage("LoadLevel",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Sixteen explosions: the first four are 0.3 seconds apart and the rest 0.2 seconds apart,
	/// about 3.3 seconds in all.
	/// </summary>
	public IEnumerator DeadExp(){
		gl.ScreenFlash04();
		BombExp();
		yield return new WaitForSeconds(0.3f);
		BombExp();
		yield return new WaitForSeconds(0.3f);
		BombExp();
		yield return new WaitForSeconds(0.3f);
		BombExp();
		yield return new WaitForSeconds(0.2f);
		BombExp();
		yield return new WaitForSeconds(0.2f);
		BombExp();
		yield return new WaitForSeconds(0.2f);
		BombExp();
		yield return new WaitForSeconds(0.2f);
		BombExp();
		yield return new WaitForSeconds(0.2f);
		BombExp();
		yield return new WaitForSeconds(0.2f);
		BombExp();
		yield return new WaitForSeconds(0.2f);
		BombExp();
		yield return new WaitForSeconds(0.2f);
		BombExp();
		yield return new WaitForSeconds(0.2f);
		BombExp();
		yield return new WaitForSeconds(0.2f);
		BombExp();
		yield return new WaitForSeconds(0.2f);
		BombExp();
		yield return new WaitForSeconds(0.2f);
		BombExp();
	}
	
	public void BombExp(){
		float expPosX;
		if(expMode==1)
			expPosX = thisTrans.position.x - 0.05f + Random.Range(-0.2f,0.2f);
		else
			expPosX = thisTrans.position.x + 0.1f + Random.Range(-0.2f,0.2f);
		
		// x jitters ±0.2 around the offset chosen by expMode, and y ranges from 0.2 below to 0.1
		// above the vehicle. The explosion sits slightly lower and further back in z, and the glow
		// higher and nearer.
		float expPosY = thisTrans.position.y + Random.Range(-0.2f,0.1f);
		float expPosZ = thisTrans.position.z;
		
		
		gl.gameObject.SendMessage("EnemyDeadShake",SendMessageOptions.DontRequireReceiver);
		bombExpInstance = (Transform) PathologicalGames.PoolManager.Pools["GamePool"].Spawn (bombExpPrefab, new Vector3(expPosX,expPosY-0.015f,expPosZ+0.09f), Quaternion.Euler(0,0,0));
	 	magicGlowInstance = (Transform) PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(expPosX,expPosY+0.14f,expPosZ-0.05f),Quaternion.Euler(35,0,0));
	 	magicGlowInstance.SendMessage("FireColor",SendMessageOptions.DontRequireReceiver);
	 	// The integer Range excludes its maximum, so this is 0 or 1, and half of the explosions
	 	// are mirrored horizontally.
	 	int magicBomb = Random.Range(0,2);
	 	if(magicBomb==0){
	 		var scale=bombExpInstance.localScale;scale.x = 1;bombExpInstance.localScale = scale;
	 	}else{
	 		var scale=bombExpInstance.localScale;scale.x = -1;bombExpInstance.localScale = scale;
	 	}
	 	PathologicalGames.PoolManager.Pools["GamePool"].Despawn (bombExpInstance, 1.111111f);
	}
	
	/// <summary>
	/// Called from outside to choose which side the death explosions lean toward.
	/// </summary>
	public void ExpMode01(){
		expMode = 1;
	}
	
	public void ExpMode02(){
		expMode = 2;
	}
	
	/// <summary>
	/// Flashes the same eight parts as a hit, shows the heal amount, and adds foodNum straight to
	/// hp before SaveHp is called.
	/// </summary>
	public void HealthPotion(int foodNum){
		AudioController.Play("Gold");
		rideAnim.gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
		heroAnim.gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
		doorAnim.gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
		wheel01.gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
		wheel02.gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
		panel.gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
		item01.gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
		item02.gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
		
			Transform foodTextInstance = (Transform) PathologicalGames.PoolManager.Pools["PublicPool"].Spawn (foodTextPrefab, thisTrans.position+new Vector3(-0.07f,0.25f,-0.01f), Quaternion.Euler(35,0,0));
			tk2dTextMesh textMesh = (tk2dTextMesh) foodTextInstance.gameObject.GetComponent(typeof(tk2dTextMesh));
			textMesh.text = foodNum.ToString();
			textMesh.Commit();
		 	// Stopping by name before starting again restarts the heal effect rather than running
		 	// a second copy.
		 	hL.StopCoroutine("SpawnHealthPotionEfx");
			hL.StartCoroutine("SpawnHealthPotionEfx");
			hL.hp += foodNum;
	 		hL.SaveHp();
		 	PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(foodTextInstance, 0.7f);
	}
}

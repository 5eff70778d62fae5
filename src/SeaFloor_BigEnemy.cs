/*
 * Runs a boss enemy that appears, fires pooled rays on a timer, takes damage and plays a long
 * explosion sequence when it dies. Launch starts the show animation and, after two seconds, sets
 * canAtk; Update then runs the contact check every frame and calls Attack every 0.7 seconds. Each
 * hit arriving through ProcessHp lowers hp by one, feeds the two-layer health bar and starts Dead
 * once hp reaches zero. Dead clears canAtk, which stops both the contact check and the ray
 * attacks, and then chains BombExp and RandomDeadAnim calls.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SeaFloor_BigEnemy : MonoBehaviour {
	private Transform playerTrans;
	public Transform colliderTrans;
	public SkinnedMeshRenderer enemyRender;
	public SmoothMoves.BoneAnimation enemyAnim;
	public tk2dSprite eyeGlow;
	
	private Animation thisAnim;
	
	private bool canAtk = false;
	private float atkTime;
	private float atkInterval = 0.7f;

	/// <summary>
	/// Starting health; Start copies it into maxHp, so at one point per hit the boss takes 200
	/// hits.
	/// </summary>
	private int hp = 200;
	private int maxHp;
	/// <summary>
	/// Starts at 0, so on the first frame hp differs from it and the front bar is set to full.
	/// </summary>
	private int oldHp;
	
	private PlayerSwimCtrl playerSwimCtrl;
	private CameraCtrl cameraCtrl;
	private GameLogic gl;
	
	private AudioController thisAudio;
	
	//=============================
	//HpBarCtrl,control bar size
		public tk2dUIProgressBar hpBar01;
		public tk2dUIProgressBar hpBar02;
		/// <summary>
		/// Cleared by YieldHp for 0.35 s after each hit, which holds the trailing bar still before
		/// it starts to catch up.
		/// </summary>
		private bool canHp02 = true;

	
	//Atk Stuff
		private Transform rayPrefab;
		private Transform rayInstance;
		
		public LayerMask hitMask = -1;
		
		private Transform flashPrefab;
		private Transform flashInstance;
		private Transform flashPrefabNew;
		private Transform flashInstanceNew;
		
		private Transform bombExpPrefab;
		private Transform bombExpInstance;
		
		private Transform magicGlowPrefab;
		private Transform magicGlowInstance;
	
	/// <summary>
	/// The front bar jumps to the exact health fraction, for example hp 150 of 200 gives 0.75. The
	/// back bar then eases toward it at a rate of deltaTime*5.5. It aims 0.003 below the front bar,
	/// so it passes the front bar and the catch-up stops in finite time.
	/// </summary>
	public virtual void HpBarCtrl (){
		
		if (hp != oldHp){
			hpBar01.Value = hp*1.0f / maxHp;
			oldHp = hp;
		}
		
		if (hpBar02.Value > hpBar01.Value){
			if (canHp02) hpBar02.Value = Mathf.Lerp(hpBar02.Value, hpBar01.Value - (0.003f), Time.deltaTime*5.5f);
			
		}



	}
	
	/// <summary>
	/// ProcessHp stops and restarts this coroutine by name, so a quick run of hits keeps pushing
	/// the pause back.
	/// </summary>
	public virtual IEnumerator YieldHp (){
		canHp02 = false;
		yield return new WaitForSeconds(0.35f);
		canHp02 = true;
	}
	
	
	
	public virtual void Awake (){
		thisAudio = (AudioController)(GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController)));
		gl = (GameLogic)(GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic)));
		thisAnim = (Animation)GetComponent(typeof(Animation));
		cameraCtrl=(CameraCtrl)GameObject.FindWithTag ("CameraRoot").GetComponent (typeof(CameraCtrl));
		
	}
	
	public virtual void Start (){
		// The player and pooled prefabs are looked up here, after every Awake has run.
		playerTrans = (Transform)(GameObject.FindWithTag("PlayerSwim").GetComponent(typeof(Transform)));
		playerSwimCtrl=(PlayerSwimCtrl)GameObject.FindWithTag ("PlayerSwim").GetComponent (typeof(PlayerSwimCtrl));
		rayPrefab=(Transform) PathologicalGames.PoolManager.Pools["GamePool"].prefabs["SeaFloorRay"];
		
		flashPrefab = (Transform) PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlash"];
		flashPrefabNew = (Transform) PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
		
		bombExpPrefab = (Transform) PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BombExp"];
		
		magicGlowPrefab = (Transform) PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["MagicGlow"];
		
		thisAnim["Show"].speed = 1.2f;

		
		// maxHp must be set before the first Update, because HpBarCtrl divides by it.
		maxHp = hp;
	}
	
	
	public virtual void Update (){
		HpBarCtrl();
		
		
		// While attacking, the body itself damages anything in hitMask every frame, and a ray is
		// fired whenever atkTime reaches 0.7 s.
		if (canAtk){
			
			RayCast();
			
			atkTime = atkTime + Time.deltaTime;
			if (atkTime >= atkInterval){
				Attack();
				// Resetting to zero drops any leftover time, so gaps between shots are at least
				// 0.7 s.
				atkTime = 0;
			}

		}
		
	}
	
	
	
	/// <summary>
	/// The boss becomes visible at once, but it only starts attacking and moves its collider to
	/// layer 9 after a two-second delay.
	/// </summary>
	public virtual IEnumerator Launch (){
		thisAnim.Play("Show");
		thisAnim.PlayQueued("Wave");
		enemyRender.enabled = true;
		yield return new WaitForSeconds(2);
		canAtk = true;
		colliderTrans.gameObject.layer = 9;
	}
	
	//=========================================================
	//Main Atk Pass
	//=========================================================
	public virtual void Attack (){
		
		// iTween calls UpdateEyeAlpha by name with values falling from 1 to 0 over 0.35 s, fading
		// the eye glow with each shot.
		iTween.ValueTo(gameObject, 
		iTween.Hash(  "from", 1,"to",0,
		"time", 0.35f,"onupdate", "UpdateEyeAlpha","easetype", iTween.EaseType.easeInQuad));
		
		// The ray spawns just off the collider, tilted 35° about X; SeaFloor_Ray then moves and
		// despawns it.
		rayInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(rayPrefab, colliderTrans.position + new Vector3(-0.01f, 0.01f, -0.01f), Quaternion.Euler(35, 0, 0));
		
		AudioController.Play("BigEnemyAttack");
		AudioController.Play("Laser");
	
	}
	
	public virtual void UpdateEyeAlpha (float newAlpha){
		eyeGlow.color = new Color(eyeGlow.color.r, eyeGlow.color.g, eyeGlow.color.b, newAlpha);
	}
	
	
	public virtual void RayCast (){
		// Sphere of radius 0.2 at the collider; each overlapping collider gets 10 damage and a
		// position 10 units further along X, and receivers without these methods are skipped.
		Collider[] hitColliders = Physics.OverlapSphere(colliderTrans.position + new Vector3(0,0,0),0.2f , hitMask.value);
		for (int i = 0;i < hitColliders.Length;i++){
			hitColliders[i].SendMessage("ProcessHp",10, SendMessageOptions.DontRequireReceiver );
			hitColliders[i].SendMessage("ProcessPos",new Vector3(colliderTrans.position.x + 10, colliderTrans.position.y, colliderTrans.position.z), SendMessageOptions.DontRequireReceiver );
		}
	}
	
	/// <summary>
	/// Each call removes one point, plays flash effects that despawn after 0.41 s and 0.16 s, and
	/// shakes the camera some of the time.
	/// </summary>
	public virtual void ProcessHp (){
		hp = hp - 1;
		Shake();
		
		flashInstance=PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefab, colliderTrans.position + new Vector3(0.0f, 0.035f, 0), Quaternion.Euler(0,0,0));
		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstance, 0.41f);
		flashInstanceNew=PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, colliderTrans.position + new Vector3(0.0f, 0.035f, 0), Quaternion.Euler(0,0,0));
		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 0.16f);
		enemyAnim.gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver );
		
		StopCoroutine("YieldHp");
		StartCoroutine("YieldHp");
		
		AudioController.Play("Stab");
		AudioController.Play("SlimeHurt");
		
		// A draw of 0.85 or higher, a 15% chance, adds the extra call sound.
		float upSpeed = Random.value;
		if (upSpeed >= 0.85f){
			AudioController.Play("BigEnemyCall");
		}
		
		if (hp <= 0) StartCoroutine(Dead());

		
	}
	
	public virtual void Shake (){
		// Only draws in [0.3, 0.7), 40% of hits, shake the camera; about half of those use Shake02
		// and the rest Shake02_2.
		float randomNum = Random.value;
		if (randomNum >= 0.3f && randomNum < 0.7f){
			float randomShake = Random.value;
			if (randomShake > 0 && randomShake < 0.5f){
				cameraCtrl.Shake02();
			}else{
				cameraCtrl.Shake02_2();
			}
		}
	}
	
	/// <summary>
	/// Moves both the boss collider and the player to layer 14, then fires 18 explosions over 3.7 s
	/// of waits (three 0.3 s gaps, then fourteen 0.2 s gaps), with periodic screen flashes. The
	/// mesh is hidden only at the end.
	/// </summary>
	public virtual IEnumerator Dead (){
		canAtk = false;
		
		colliderTrans.gameObject.layer = 14;
		playerSwimCtrl.gameObject.layer = 14;
		
		gl.SendMessage("KOBG", SendMessageOptions.DontRequireReceiver );
		gl.SendMessage("BossBarOut", SendMessageOptions.DontRequireReceiver );
		
		AudioController.Play("KO");
		AudioController.Play("BigEnemyCall");
		AudioController.Play("BigEnemyDead");
		
		BombExp();
		RandomDeadAnim();
		
		yield return new WaitForSeconds(0.3f);
		
		BombExp();
		RandomDeadAnim();
		
		yield return new WaitForSeconds(0.3f);
		
		BombExp();
		RandomDeadAnim();
		
		yield return new WaitForSeconds(0.3f);
		
		gl.ScreenFlash04();
		
		BombExp();
		RandomDeadAnim();
		
		AudioController.Play("BigEnemyCall");
		yield return new WaitForSeconds(0.2f);
		
		
		
		BombExp();
		RandomDeadAnim();
		
		yield return new WaitForSeconds(0.2f);
		
		BombExp();
		RandomDeadAnim();
		
		yield return new WaitForSeconds(0.2f);
		
		gl.ScreenFlash04();
		
		BombExp();
		RandomDeadAnim();
		
		yield return new WaitForSeconds(0.2f);
		
		BombExp();
		RandomDeadAnim();
		
		AudioController.Play("BigEnemyCall");
		yield return new WaitForSeconds(0.2f);
		
		
		
		BombExp();
		RandomDeadAnim();
		
		yield return new WaitForSeconds(0.2f);
		BombExp();
		RandomDeadAnim();
		
		yield return new WaitForSeconds(0.2f);
		
		gl.ScreenFlash04();
		
		BombExp();
		RandomDeadAnim();
		
		yield return new WaitForSeconds(0.2f);
		BombExp();
		RandomDeadAnim();
		
		AudioController.Play("BigEnemyCall");
		yield return new WaitForSeconds(0.2f);
		
		
		
		BombExp();
		RandomDeadAnim();
		
		yield return new WaitForSeconds(0.2f);
		
		gl.ScreenFlash04();
		
		BombExp();
		RandomDeadAnim();
		
		yield return new WaitForSeconds(0.2f);
		
		BombExp();
		RandomDeadAnim();
		
		yield return new WaitForSeconds(0.2f);
		
		BombExp();
		RandomDeadAnim();
		
		AudioController.Play("BigEnemyCall");
		yield return new WaitForSeconds(0.2f);
		
		
		
		BombExp();
		RandomDeadAnim();
		
		yield return new WaitForSeconds(0.2f);
		
		gl.DeadFlash();
		AudioController.Play("BigEnemyDead");
		enemyRender.enabled = false;
		BombExp();
		
		// The broken ship is only shown if the player is still alive.
		if (playerSwimCtrl.hp >0 ) gl.gameObject.SendMessage("ShowBrokeShip", SendMessageOptions.DontRequireReceiver );
		
	}
	
	public virtual void RandomDeadAnim (){
		// The integer overload excludes the upper bound, so it returns 1, 2 or 3, each picked one
		// time in three.
		int randomDead = Random.Range(1, 4);
		if (randomDead == 1){
			enemyAnim.Play("Dead01");
		}else if (randomDead == 2){
			enemyAnim.Play("Dead02");
		}else {
			enemyAnim.Play("Dead03");
		}
	}
	
	
	public virtual void BombExp (){
		// The X offset is between -0.2 and 0.2 and the Y offset between -0.2 and 0.1, so
		// explosions lean toward the lower part of the body.
		float randomX = colliderTrans.position.x + Random.Range(-0.2f, 0.2f);
		float randomY = colliderTrans.position.y + Random.Range(-0.2f, 0.1f);
		
		AudioController.Play("BombExp");

		bombExpInstance=PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bombExpPrefab, new Vector3(randomX, randomY- 0.015f, colliderTrans.position.z + 0.09f), Quaternion.Euler(0,0,0));
		magicGlowInstance=PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(randomX, randomY + 0.14f, colliderTrans.position.z - 0.05f), Quaternion.Euler(35,0,0));
		magicGlowInstance.SendMessage("FireColor", SendMessageOptions.DontRequireReceiver );
		
		// A random sign on the X scale mirrors half of the explosions, so the same prefab looks
		// varied.
		int randomFlip = Random.Range(0, 2);
		Vector3 bombScale = bombExpInstance.localScale;
		if (randomFlip == 0){
			bombScale.x = 1;
		}else {
			bombScale.x = -1;
		}
		bombExpInstance.localScale = bombScale;
		
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(bombExpInstance,1.111111f);
		

		cameraCtrl.Shake04();
		
	}
	
	
	
	
	public virtual void Main (){}
}

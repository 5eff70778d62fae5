/*
 * A breakable big door that advances through four visual stages as it is hit. Each BreakDoor call
 * plays a shake and a metal sound, flashes the parts of the current stage, spawns pooled hit
 * effects and sometimes debris, and counts the hit. When hitNum reaches breakHitNum, the counter
 * resets, the next of door1 to door4 becomes the only active object, and debris bursts out. The
 * last stage also spawns smoke, shakes the camera and sends BreakBigDoor to the GameLogic object.
 * Start must run before BreakDoor, SpawnPiece or StageAtk, because they use the player transform
 * and prefabs it caches.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RobotBigDoor : MonoBehaviour {
	public GameObject door1;
	public GameObject door2;
	public GameObject door3;
	public GameObject door4;
	
	public GameObject door1_1;
	public GameObject door1_2;
	public GameObject door1_3;
	public GameObject door1_4;
	public GameObject door1_5;
	public Animation doorAnim;
	public GameObject door2_1;
	public GameObject door2_2;
	public GameObject door2_3;
	public GameObject door2_4;
	public GameObject door2_5;
	public GameObject door3_1;
	public GameObject door3_2;
	public GameObject door3_3;
	public GameObject door3_4;
	public GameObject door3_5;
	
	/// <summary>
	/// Hits needed to move on to the next stage; the same count applies to every stage.
	/// </summary>
	public int breakHitNum;
	public int hitNum;
	
	/// <summary>
	/// Current stage from 1 to 4; it picks which door group flashes and which object is switched on
	/// next.
	/// </summary>
	private int breakType;
	
	private Transform thisTrans;
	private CameraCtrl cameraCtrl;
	private Transform playerTrans;
	private GameObject gl;
	private Transform flashPrefab; 
	private Transform flashInstance;
	private Transform flashPrefabNew; 
	private Transform flashInstanceNew;
	private Transform smokePrefab; 
	private Transform smokeInstance;
	private Transform piecePrefab; 
	private Transform pieceInstance;
	
	
	public RobotBigDoor ()
	{
		breakType = 1;
	}
	
	public virtual void Awake ()
	{
		// The CameraRoot and GameLogic tagged objects must exist when Awake runs, or these lookups
		// throw.
		thisTrans = (Transform)GetComponent("Transform");
		cameraCtrl = (CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent("CameraCtrl");
		gl = GameObject.FindWithTag("GameLogic");
	}
	
	public virtual void Start ()
	{
		playerTrans = (Transform)GameObject.FindWithTag("Player").GetComponent("Transform");
		// Prefabs come from the PublicPool and GamePool pools by name; a missing pool or prefab
		// name throws here.
		flashPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlashNoBlood"];
		flashPrefabNew = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
		smokePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["BreakItemSmoke"];
		piecePrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["RobotDoorPiece"];
	}
	
	public virtual void Update ()
	{
	}
	
	/// <summary>
	/// As an iterator, this body runs only when enumerated, for example by StartCoroutine. Only the
	/// final stage change yields.
	/// </summary>
	public virtual IEnumerator BreakDoor ()
	{
		doorAnim.Stop("RobotDoorShake");
		doorAnim.Play("RobotDoorShake");
		AudioController.Play("HitMetal");
		
		// Stage 4 matches no branch, so a door that is already broken gets no part flashes but
		// still gets sound and sparks.
		if(breakType == 1){
			door1.SendMessage("CoolFlash");
			door1_1.SendMessage("CoolFlash");
			door1_2.SendMessage("CoolFlash");
			door1_3.SendMessage("CoolFlash");
			door1_4.SendMessage("CoolFlash");
			door1_5.SendMessage("CoolFlash");
		}else if(breakType == 2){
			door2.SendMessage("CoolFlash");
			door2_1.SendMessage("CoolFlash");
			door2_2.SendMessage("CoolFlash");
			door2_3.SendMessage("CoolFlash");
			door2_4.SendMessage("CoolFlash");
			door2_5.SendMessage("CoolFlash");
		}else if(breakType == 3){
			door3.SendMessage("CoolFlash");
			door3_1.SendMessage("CoolFlash");
			door3_2.SendMessage("CoolFlash");
			door3_3.SendMessage("CoolFlash");
			door3_4.SendMessage("CoolFlash");
			door3_5.SendMessage("CoolFlash");
		}
		
		// The effect sits slightly in front of the door, with its height taken from the player's y
		// plus a small random offset.
		Vector3 pos = new Vector3(thisTrans.position.x + 0.07f,playerTrans.position.y + Random.Range(0.1798f, 0.239f),thisTrans.position.z - 0.02f);
		flashInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefab, pos,Quaternion.Euler(0,0,0));
		flashInstanceNew = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, pos,Quaternion.Euler(0,0,0));
		
		// The two flashes are despawned on different delays: 25/60, about 0.42 s, for the first
		// and 0.16 s for the second.
		if(flashInstance != null) PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstance,25f/60f);
		if(flashInstanceNew != null) PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew,0.16f);
		flashInstance = null;
		flashInstanceNew = null;
		
		
		float pieceProb = Random.value;
		// Debris from a normal hit only appears after the first break, with a 20% chance.
		// Random.Range is called again on each loop test, so the count is 1 or 2.
		if(pieceProb > 0.8f && breakType > 1) {
			for(int i = 0;i < Random.Range(1,3);i++) SpawnPiece();
		}
		
		hitNum++;
		if(hitNum >= breakHitNum){
			hitNum = 0;
			if(breakType == 1){
				door1.SetActiveRecursively(false);
				door2.SetActiveRecursively(true);
				door3.SetActiveRecursively(false);
				door4.SetActiveRecursively(false);
				breakType = 2;
				
				// The bound is drawn again on each test. Iterations 0 to 4 always pass, the sixth
				// passes when the draw is 6 or 7, and the seventh only on 7, so 5 to 7 pieces
				// spawn.
				for(int i = 0;i < Random.Range(5, 8);i++) SpawnPiece();
				
				AudioController.Play("DoorBreak");
			
			}else if(breakType == 2){
				door1.SetActiveRecursively(false);
				door2.SetActiveRecursively(false);
				door3.SetActiveRecursively(true);
				door4.SetActiveRecursively(false);
				breakType = 3;
				
				for(int i = 0;i < Random.Range(5, 8);i++) SpawnPiece();
				
				AudioController.Play("DoorBreak");
			
			}else if(breakType == 3){
				door1.SetActiveRecursively(false);
				door2.SetActiveRecursively(false);
				door3.SetActiveRecursively(false);
				door4.SetActiveRecursively(true);
				breakType = 4;
				
				AudioController.Play("DoorCrash");
				
				// Three smoke puffs, each mirrored on x at random by the sign of its scale, with a
				// 0.01 s wait between spawns.
				for(int i = 0;i < 3;i++){
					smokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(smokePrefab, 
					new Vector3(thisTrans.position.x + Random.Range(0.05f, 0.09f), playerTrans.position.y + Random.Range(0.1f, 0.3f), thisTrans.position.z + Random.Range(0.03f, -0.07f)),Quaternion.Euler(35,0,0));
					float flip = Random.value;
					if(flip > 0.5f) smokeInstance.localScale = new Vector3(0.0017f, 0.0017f, 0.0017f);
				
					else smokeInstance.localScale = new Vector3(-0.0017f, 0.0017f, 0.0017f);
					smokeInstance =  null;
					yield return new WaitForSeconds(0.01f);
				}
				for(int i = 0;i < Random.Range(5, 8);i++) SpawnPiece();
				// Moving the broken door to layer 14 changes which casts and collisions treat it
				// by layer.
				gameObject.layer = 14;
				cameraCtrl.ShakeCut();
				
				// The message is optional, so a GameLogic object without a BreakBigDoor handler is
				// not an error.
				gl.SendMessage("BreakBigDoor",SendMessageOptions.DontRequireReceiver);
			
			}
		}
	}
	
	public virtual void SpawnPiece ()
	{
		// randomX grows with depth. For randomZ = -0.327: (0.327 - 0.227) * 0.5 = 0.05, plus 0.05,
		// puts the piece at door x + 0.1. The height is random in world space, not relative to the
		// door.
		float randomZ = Random.Range(-0.227f,-0.429f);
		float randomX = (Mathf.Abs(randomZ) - 0.227f)*0.5f + thisTrans.position.x + 0.05f;
		Vector3 pos = new Vector3(randomX,Random.Range(0.356f,0.673f),randomZ);  
		
		pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, pos,Quaternion.Euler(0,0,0));
		
		// The int overload excludes the max, so this picks one of six sprite messages and the next
		// picks one of three gravity messages.
		int randomSprite = Random.Range(1,7);
		if(randomSprite == 1) pieceInstance.gameObject.SendMessage("Sprite01",SendMessageOptions.DontRequireReceiver);
		if(randomSprite == 2) pieceInstance.gameObject.SendMessage("Sprite02",SendMessageOptions.DontRequireReceiver);
		if(randomSprite == 3) pieceInstance.gameObject.SendMessage("Sprite03",SendMessageOptions.DontRequireReceiver);
		if(randomSprite == 4) pieceInstance.gameObject.SendMessage("Sprite04",SendMessageOptions.DontRequireReceiver);
		if(randomSprite == 5) pieceInstance.gameObject.SendMessage("Sprite05",SendMessageOptions.DontRequireReceiver);
		if(randomSprite == 6) pieceInstance.gameObject.SendMessage("Sprite06",SendMessageOptions.DontRequireReceiver);
		
		int randomGravity = Random.Range(1,4);
		if(randomGravity == 1) pieceInstance.gameObject.SendMessage("Gravity01",SendMessageOptions.DontRequireReceiver);
		if(randomGravity == 2) pieceInstance.gameObject.SendMessage("Gravity02",SendMessageOptions.DontRequireReceiver);
		if(randomGravity == 3) pieceInstance.gameObject.SendMessage("Gravity03",SendMessageOptions.DontRequireReceiver);
	
	}
	
	/// <summary>
	/// A lighter reaction to a hit: sound and one short flash, placed lower than BreakDoor's, with
	/// no hit counting or stage change.
	/// </summary>
	public virtual void StageAtk (int atk)
	{
		Vector3 pos = new Vector3(thisTrans.position.x + 0.07f,playerTrans.position.y + Random.Range(0.0798f, 0.139f),thisTrans.position.z - 0.02f);
		AudioController.Play("HitMetal");
		
		flashInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefab, pos,Quaternion.Euler(0,0,0));
		if(flashInstance != null) PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstance,25f/60f);
		flashInstance = null;
		flashInstanceNew = null;
	
	}
	
	public virtual void SoundFX ()
	{
	}
	
	public virtual void Main ()
	{
	}
}

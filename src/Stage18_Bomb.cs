/*
 * Drives a breakable bomb prop that takes a fixed number of hits. Each StageAtk call spawns pooled
 * hit flashes, shakes and zooms the camera, replays the hurt animation and sounds, and counts down
 * hitNum. Crossing 75%, 50%, 25% and 0% of maxHitNum advances state once each and runs State2,
 * State3, State4 or Dead. Those swap sprite frames, scatter debris through BreakPiece and spawn
 * explosions through BombExp. Start must run before any hit, because it caches the scene objects
 * and pool prefabs the other methods use.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Stage18_Bomb : MonoBehaviour {
	
	public int maxHitNum;
	private int hitNum;
	
	/// <summary>
	/// Stage reached so far, from 1 to 5; each threshold in StageAtk requires state below its own
	/// number, so no stage runs twice.
	/// </summary>
	private int state = 1; //1/2/3/4/5
	
	public tk2dSprite bomb01Sprite;
	public tk2dSprite bomb02Sprite;
	public tk2dSprite bomb03Sprite;
	public tk2dSprite bomb04Sprite;
	public GameObject lightRoot;
	public Renderer light02Render;
	public Renderer glowRender;

	/// <summary>
	/// The instance fields only hold a spawn result within the call that spawns it.
	/// </summary>
	private Transform flashPrefab;
	private Transform flashInstance;

	private Transform flashPrefabNew;
	private Transform flashInstanceNew;
	
	private Transform thisTrans;
	private Animation thisAnim;
	
	private CameraCtrl cameraCtrl;
	private GameLogic gl;
	private AudioController publicAudio;
	private AudioController thisAudio;
	
	private Transform bombExpPrefab;
	private Transform bombExpInstance;

	private Transform magicGlowPrefab;
	private Transform magicGlowInstance;
	
	private Transform piecePrefab;
	private Transform pieceInstance;
	
	
	// Use this for initialization
	public void Start () {
		// Each lookup throws if no object carries the tag, since GetComponent is then called on
		// null.
		publicAudio = (AudioController) GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController));
		thisAudio = (AudioController) GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
		gl = (GameLogic) GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic));
		cameraCtrl = (CameraCtrl) GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
		
		thisTrans = (Transform) GetComponent(typeof(Transform));
		thisAnim = (Animation) GetComponent(typeof(Animation));

		flashPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["AtkFlashNoBlood"];			
		flashPrefabNew = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
		
		bombExpPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BombExpNoHit"];
		magicGlowPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["MagicGlow"];			
		
		piecePrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["BombPiece"];
		
		hitNum = maxHitNum;
	}
	
	// Update is called once per frame
	public void Update () {
		
	}
	
	public void StageAtk(int dmg){
		// Both flashes share one random offset: up to 0.05 left or right, 0.05 to 0.3 above, and
		// 0.01 lower in z.
		Vector3 offset = new Vector3(Random.Range(-0.05f,0.05f), Random.Range(0.05f,0.3f), -0.01f);
		
		flashInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(flashPrefab, thisTrans.position + offset, Quaternion.Euler(0,0,0));
		if(flashInstance != null)
			PathologicalGames.PoolManager.Pools["GamePool"].Despawn(flashInstance, 0.4166667f);		
		
		flashInstanceNew = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, thisTrans.position + offset, Quaternion.Euler(0,0,0));
		if(flashInstanceNew != null)
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 0.16f);		

		// Clearing the fields drops the references; the pool still despawns both instances after
		// their delays.
		flashInstance = null;
		flashInstanceNew = null;
		
		Shake();
		cameraCtrl.Zoom();
		
		hitNum -= 1;
		
		// Thresholds are tested in rising order within one call, so a hit can cross several. With
		// maxHitNum 2, the first hit leaves 1, which is under both 1.5 and 1.0, so State2 and
		// State3 both run. The second hit leaves 0 and runs State4 and Dead. With maxHitNum 4 each
		// hit advances exactly one stage.
		if(hitNum <= maxHitNum*0.75f && state < 2){
			state = 2;
			lightRoot.SetActiveRecursively(false);
			State2();
		}
		
		if(hitNum <= maxHitNum*0.5f && state < 3){
			state = 3;
			StartCoroutine(State3());
		}
		
		if(hitNum <= maxHitNum*0.25f && state < 4){
			state = 4;
			glowRender.enabled = false;
			StartCoroutine(State4());
		}		
		
		if(hitNum <= 0 && state < 5){
			state = 5;
			light02Render.enabled = false;
			StartCoroutine(Dead());
		}	

		// Stopping first makes Play restart the clip from the beginning, even if a previous hurt
		// is still playing.
		thisAnim.Stop("Hurt");
		thisAnim.Play("Hurt");
		SoundFX();
	}
	
	/// <summary>
	/// Runs synchronously, unlike the later coroutine stages, and spawns one explosion instead of
	/// two.
	/// </summary>
	public void State2(){
		bomb01Sprite.spriteId = bomb01Sprite.GetSpriteIdByName("Bomb01_2");
		((Renderer)bomb03Sprite.gameObject.GetComponent(typeof(Renderer))).enabled = true;
		((Renderer)bomb04Sprite.gameObject.GetComponent(typeof(Renderer))).enabled = true;
		
		cameraCtrl.Shake04();
		BreakPiece();	
		BombExp();		
	}
	
	public IEnumerator State3(){
		bomb01Sprite.spriteId = bomb01Sprite.GetSpriteIdByName("Bomb01_3");
		bomb02Sprite.spriteId = bomb02Sprite.GetSpriteIdByName("Bomb04_2");
		((Renderer)bomb04Sprite.gameObject.GetComponent(typeof(Renderer))).enabled = false;
		
		cameraCtrl.Shake04();
		BreakPiece();	
		BombExp();		
		
		// A second explosion follows 0.3 seconds later; StageAtk starts this coroutine without
		// waiting, so it returns first.
		yield return new WaitForSeconds(0.3f);
		BombExp();
	}
	
	public IEnumerator State4(){
		bomb01Sprite.spriteId = bomb01Sprite.GetSpriteIdByName("Bomb01_4");
		bomb03Sprite.spriteId = bomb03Sprite.GetSpriteIdByName("Bomb03_2");		
		
		cameraCtrl.Shake04();
		gl.ScreenFlash04();
		BreakPiece();	
		BombExp();	
		
		yield return new WaitForSeconds(0.3f);
		BombExp();
	}

	public IEnumerator Dead(){
		// Sets every sprite frame, renderer and light directly. It then repositions the two sprite
		// objects, setting local positions but world rotations tilted 35 degrees on x.
		gameObject.layer = 14;
		
		bomb01Sprite.spriteId = bomb01Sprite.GetSpriteIdByName("Bomb01_5");
		bomb02Sprite.spriteId = bomb02Sprite.GetSpriteIdByName("Bomb04_2");
		bomb03Sprite.spriteId = bomb03Sprite.GetSpriteIdByName("Bomb03_2");
		((Renderer)bomb03Sprite.gameObject.GetComponent(typeof(Renderer))).enabled = true;
		((Renderer)bomb04Sprite.gameObject.GetComponent(typeof(Renderer))).enabled = false;
		lightRoot.SetActiveRecursively(false);
		light02Render.enabled = false;
		glowRender.enabled = false;
		
		Transform bomb01Trans = (Transform) bomb01Sprite.gameObject.GetComponent(typeof(Transform));
		Transform bomb03Trans = (Transform) bomb03Sprite.gameObject.GetComponent(typeof(Transform));
		bomb01Trans.localPosition = new Vector3(-0.0119f,0.1022f,0.0716f);
		bomb01Trans.rotation = Quaternion.Euler(35,0,7.74f);
		bomb03Trans.localPosition = new Vector3(0.0099f,0.1157f,0.0858f);
		bomb03Trans.rotation = Quaternion.Euler(35,0,334);

		cameraCtrl.Shake04();
		gl.ScreenFlash04();
		BreakPiece();	
		BombExp();	
		
		// With DontRequireReceiver nothing fails if GameLogic has no BombBroke method.
		gl.SendMessage("BombBroke", SendMessageOptions.DontRequireReceiver);
				
		yield return new WaitForSeconds(0.3f);
		BombExp();
	}
	
	public void BombExp(){
		// The explosion point is randomized around the bomb: x within 0.1 either side, y up to
		// 0.15 above, z 0.01 less.
		float x = thisTrans.position.x + Random.Range(-0.1f,0.1f);
		float y = thisTrans.position.y + Random.Range(0.00f,0.15f);
		float z = thisTrans.position.z - 0.01f;
		
		AudioController.Play("BombExp");

		bombExpInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(bombExpPrefab, new Vector3(x, y-0.015f, z+0.09f), Quaternion.Euler(0, 0, 0));			
		// The glow sits 0.155 above the explosion sprite on y (0.14 versus -0.015) and 0.14 lower
		// in z, tilted 35 degrees on x.
		magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(x, y+0.14f, z-0.05f), Quaternion.Euler(35, 0, 0));			
		if(magicGlowInstance != null)
			magicGlowInstance.SendMessage("FireColor", SendMessageOptions.DontRequireReceiver);				
		
		Vector3 scale; 
		if(bombExpInstance != null){
			// The integer Random.Range excludes its upper bound, so num is 0 or 1. The explosion's
			// x scale becomes 1 or -1, mirroring it half the time.
			int num = Random.Range(0,2);
			if(num == 0){
				scale = bombExpInstance.localScale;
				scale.x = 1;
				bombExpInstance.localScale = scale;
			}else{
				scale = bombExpInstance.localScale;
				scale.x = -1;
				bombExpInstance.localScale = scale;
			}			
			PathologicalGames.PoolManager.Pools["GamePool"].Despawn(bombExpInstance, 1.111111f);			
		}

		cameraCtrl.Shake04();
	}
	
	/// <summary>
	/// Throws eight debris pieces from one prefab, each inside a small box above the bomb. Messages
	/// tell every piece which sprite and gravity variant to use, and missing receivers are ignored.
	/// pieceInstance only keeps the latest spawn.
	/// </summary>
	public void BreakPiece(){
		pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, 
			new Vector3(thisTrans.position.x + Random.Range(-0.05f,0.05f), 
			thisTrans.position.y + Random.Range(0.05f,0.15f), 
			thisTrans.position.z + Random.Range(0.05f,-0.05f)), Quaternion.Euler(0,0,0));	
		if(pieceInstance != null){
			pieceInstance.gameObject.SendMessage("Sprite01", SendMessageOptions.DontRequireReceiver);
			pieceInstance.gameObject.SendMessage("Gravity01", SendMessageOptions.DontRequireReceiver);
		}
		
		pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, 
			new Vector3(thisTrans.position.x + Random.Range(-0.05f,0.05f), 
			thisTrans.position.y + Random.Range(0.05f,0.15f), 
			thisTrans.position.z + Random.Range(0.05f,-0.05f)), Quaternion.Euler(0,0,0));	
		if(pieceInstance != null){
			pieceInstance.gameObject.SendMessage("Sprite02", SendMessageOptions.DontRequireReceiver);
			pieceInstance.gameObject.SendMessage("Gravity02", SendMessageOptions.DontRequireReceiver);
		}
		
		pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, 
			new Vector3(thisTrans.position.x + Random.Range(-0.05f,0.05f), 
			thisTrans.position.y + Random.Range(0.05f,0.15f), 
			thisTrans.position.z + Random.Range(0.05f,-0.05f)), Quaternion.Euler(0,0,0));	
		if(pieceInstance != null){
			pieceInstance.gameObject.SendMessage("Sprite03", SendMessageOptions.DontRequireReceiver);
			pieceInstance.gameObject.SendMessage("Gravity03", SendMessageOptions.DontRequireReceiver);
		}
		
		pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, 
			new Vector3(thisTrans.position.x + Random.Range(-0.05f,0.05f), 
			thisTrans.position.y + Random.Range(0.05f,0.15f), 
			thisTrans.position.z + Random.Range(0.05f,-0.05f)), Quaternion.Euler(0,0,0));	
		if(pieceInstance != null){
			pieceInstance.gameObject.SendMessage("Sprite04", SendMessageOptions.DontRequireReceiver);
			pieceInstance.gameObject.SendMessage("Gravity02", SendMessageOptions.DontRequireReceiver);
		}
		
		pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, 
			new Vector3(thisTrans.position.x + Random.Range(-0.05f,0.05f), 
			thisTrans.position.y + Random.Range(0.05f,0.15f), 
			thisTrans.position.z + Random.Range(0.05f,-0.05f)), Quaternion.Euler(0,0,0));	
		if(pieceInstance != null){
			pieceInstance.gameObject.SendMessage("Sprite05", SendMessageOptions.DontRequireReceiver);
			pieceInstance.gameObject.SendMessage("Gravity01", SendMessageOptions.DontRequireReceiver);
		}
		
		pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, 
			new Vector3(thisTrans.position.x + Random.Range(-0.05f,0.05f), 
			thisTrans.position.y + Random.Range(0.05f,0.15f), 
			thisTrans.position.z + Random.Range(0.05f,-0.05f)), Quaternion.Euler(0,0,0));	
		if(pieceInstance != null){
			pieceInstance.gameObject.SendMessage("Sprite06", SendMessageOptions.DontRequireReceiver);
			pieceInstance.gameObject.SendMessage("Gravity01", SendMessageOptions.DontRequireReceiver);
		}
		
		pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, 
			new Vector3(thisTrans.position.x + Random.Range(-0.05f,0.05f), 
			thisTrans.position.y + Random.Range(0.05f,0.15f), 
			thisTrans.position.z + Random.Range(0.05f,-0.05f)), Quaternion.Euler(0,0,0));	
		if(pieceInstance != null){
			pieceInstance.gameObject.SendMessage("Sprite02", SendMessageOptions.DontRequireReceiver);
			pieceInstance.gameObject.SendMessage("Gravity01", SendMessageOptions.DontRequireReceiver);
		}
		
		pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, 
			new Vector3(thisTrans.position.x + Random.Range(-0.05f,0.05f), 
			thisTrans.position.y + Random.Range(0.05f,0.15f), 
			thisTrans.position.z + Random.Range(0.05f,-0.05f)), Quaternion.Euler(0,0,0));	
		if(pieceInstance != null){
			pieceInstance.gameObject.SendMessage("Sprite08", SendMessageOptions.DontRequireReceiver);
			pieceInstance.gameObject.SendMessage("Gravity03", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void SoundFX(){
		AudioController.Play("HitMetal");
		AudioController.Play("Hit");
	}	
	
	/// <summary>
	/// Picks a shake at random: from 0.98 up gives Shake04, below 0.2 gives Shake, 0.2 to 0.6 gives
	/// Shake02 through two branches, and 0.6 to 0.98 gives Shake03. Random.value can return exactly
	/// 0, which fails the ranNum &gt; 0 test and shakes nothing.
	/// </summary>
	public void Shake(){
		float ranNum = Random.value;

		if(ranNum >= 0.98f)
			cameraCtrl.Shake04();
		else if(ranNum > 0 && ranNum < 0.2f)
			cameraCtrl.Shake();
		else if(ranNum >= 0.2f && ranNum < 0.3f)
			cameraCtrl.Shake02();
		else if(ranNum >= 0.3f && ranNum < 0.6f)
			cameraCtrl.Shake02();
		else if(ranNum >= 0.6f && ranNum < 0.98f)
			cameraCtrl.Shake03();
	}
}

/*
 * Animates an item that, once Ghost is started as a coroutine, shakes and glows while it rises,
 * then flies to where the player stood at ground height, sends hit messages to colliders it
 * overlaps on the way, and shatters on landing. Update runs the hit check and landing test while
 * fall is set, and fades the glow in while glow is set. Break hides the sprites, spawns pooled
 * smoke (and pieces for type 1) and plays a crash sound. Reset restores the idle pose for reuse.
 * Awake and Start must have run first, since they cache the camera controller and player transform
 * that Ghost, Break and Cast use.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GhostItem : MonoBehaviour {
	
	private Transform thisTrans;
	
	//Tween
	private Transform targetTrans;
	private CameraCtrl cameraCtrl;
	public iTween.EaseType flyEasetype01;
	public iTween.EaseType flyEasetype02;
	
	//Sprite
	public Animation spriteAnim;
	public Renderer spriteRender;
	private Transform spriteTrans;
	public tk2dSprite glowSprite;
	public Renderer glowRender;
	public int type;
	
	private bool fall;
	private bool glow;
	
	private Transform piecePrefab;
	private Transform pieceInstance;
	private Transform smokePrefab;
	private Transform smokeInstance;
	
	public float range = 0.100f;
	public LayerMask mask = -1;
	
	//Private
	private Collider[] hits;
	private Collider hit;
	
	public virtual void Awake (){
		thisTrans = (Transform)GetComponent(typeof(Transform));
		spriteTrans = (Transform)spriteAnim.gameObject.GetComponent(typeof(Transform));
		//Tween
		cameraCtrl = (CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
	}
	
	public virtual void Start (){
		//Tween
		targetTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
	}
	
	public virtual void Update (){
		if(fall == true){
			Cast();
			// 0.198 is the ground height the second tween flies to, so Break runs on landing;
			// Break clears fall, so it runs only once per flight.
			if(thisTrans.position.y <= 0.198f){
				Break();
			}
		}
		if(glow == true){
			// Alpha grows by deltaTime each frame, so from 0 it reaches 1 after about one second.
			float a = glowSprite.color.a + Time.deltaTime;
			Color _color = glowSprite.color;
			_color.a = a;
			glowSprite.color = _color;
		}
	}
	
	public virtual IEnumerator Ghost (){
		// Pool lookups are cached on the first call and reused on later calls.
		if(piecePrefab == null){
			piecePrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["GhostItemPiece"];
		}
		if(smokePrefab == null){
			smokePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["BreakItemSmoke"];
		}
		spriteAnim.Stop("RotL");
		spriteAnim.Stop("RotR");
		spriteRender.enabled = true;
		glowRender.enabled = true;
		spriteAnim.Play("Shake");
		glow = true;
		// Cancels any tween still running on this object so the rise does not compete with an
		// earlier move.
		iTween.Stop(gameObject);
		// Rises 0.18 in y and 0.1262 in z over 1.3 s, the same length as the wait below, so the
		// fall starts when the rise ends.
		iTween.MoveTo(gameObject, iTween.Hash ("position", new Vector3(thisTrans.position.x, thisTrans.position.y + 0.180f, thisTrans.position.z + 0.1262f), "time", 1.300f, "easetype", flyEasetype01));
		AudioController.Play("GhostItem");
		yield return new WaitForSeconds(1.300f);
		spriteAnim.Stop("Shake");
		// Spins toward the player: the item turns one way when it is left of the player and the
		// other way when it is right.
		if(thisTrans.position.x <= targetTrans.position.x){
			spriteAnim.Play("RotR");
		}else{
			spriteAnim.Play("RotL");
		}
		fall = true;
		// The player's position is read once, so the flight does not follow later movement. A
		// speed tween takes longer the farther away the target is, for example 0.9 units in one
		// second.
		Vector3 pos = targetTrans.position;
		iTween.MoveTo(gameObject, iTween.Hash ("position", new Vector3(pos.x, 0.198f, pos.z), "speed", 0.9f, "easetype", flyEasetype02));
		AudioController.Play("GhostItemMove");
	}
	
	public virtual void  UpdatePos (UnityEngine.Vector3  pos){
		thisTrans.position = pos;
	}
	
	public virtual void Break (){
		spriteAnim.Stop("RotL");
		spriteAnim.Stop("RotR");
		spriteRender.enabled = false;
		glowRender.enabled = false;
		fall = false;
		glow = false;
		float _alpha = 0;
		Color _color = glowSprite.color;
		_color.a = _alpha;
		glowSprite.color = _color;
		cameraCtrl.Shake04();
		// Smoke appears 0.06 above the item, tilted 35 degrees about x. The random sign on x
		// mirrors it in half of the breaks.
		smokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(smokePrefab, new Vector3(thisTrans.position.x, thisTrans.position.y + 0.060f, thisTrans.position.z), Quaternion.Euler(35,0,0));
		float rand = Random.value;
		if (rand<=0.5f){
			smokeInstance.localScale = new Vector3(-0.0012f, 0.0012f, 0.0012f);
		}else{
			smokeInstance.localScale = new Vector3(0.0012f, 0.0012f, 0.0012f);
		}
		// Only type 1 spawns pieces; other types get smoke, camera shake and sound only. Each
		// piece lands within ±0.12 of the item in x and 0 to 0.3 above it, then gets a gravity
		// variant and a piece sprite by message.
		if(type == 1){
			//Piece01
			//1
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, new Vector3(thisTrans.position.x + Random.Range(-0.12f,0.12f), thisTrans.position.y + Random.Range(0f,0.3f), thisTrans.position.z), Quaternion.Euler(0,0,0));
			pieceInstance.SendMessage("Gravity01");
			pieceInstance.SendMessage("Item01Piece01");
			//2
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, new Vector3(thisTrans.position.x + Random.Range(-0.12f,0.12f), thisTrans.position.y + Random.Range(0f,0.3f), thisTrans.position.z), Quaternion.Euler(0,0,0));
			pieceInstance.SendMessage("Gravity01");
			pieceInstance.SendMessage("Item01Piece02");
			//3
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, new Vector3(thisTrans.position.x + Random.Range(-0.12f,0.12f), thisTrans.position.y + Random.Range(0f,0.3f), thisTrans.position.z), Quaternion.Euler(0,0,0));
			pieceInstance.SendMessage("Gravity01");
			pieceInstance.SendMessage("Item01Piece03");
			//4
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, new Vector3(thisTrans.position.x + Random.Range(-0.12f,0.12f), thisTrans.position.y + Random.Range(0f,0.3f), thisTrans.position.z), Quaternion.Euler(0,0,0));
			pieceInstance.SendMessage("Gravity02");
			pieceInstance.SendMessage("Item01Piece04");
			//5
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, new Vector3(thisTrans.position.x + Random.Range(-0.12f,0.12f), thisTrans.position.y + Random.Range(0f,0.3f), thisTrans.position.z), Quaternion.Euler(0,0,0));
			pieceInstance.SendMessage("Gravity02");
			pieceInstance.SendMessage("Item01Piece05");
			//6
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, new Vector3(thisTrans.position.x + Random.Range(-0.12f,0.12f), thisTrans.position.y + Random.Range(0f,0.3f), thisTrans.position.z), Quaternion.Euler(0,0,0));
			pieceInstance.SendMessage("Gravity03");
			pieceInstance.SendMessage("Item01Piece06");
			//7
			pieceInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(piecePrefab, new Vector3(thisTrans.position.x + Random.Range(-0.12f,0.12f), thisTrans.position.y + Random.Range(0f,0.3f), thisTrans.position.z), Quaternion.Euler(0,0,0));
			pieceInstance.SendMessage("Gravity03");
			pieceInstance.SendMessage("Item01Piece06");
		}
		
		AudioController.Play("ItemCrash");
	}
	
	public virtual void Cast (){
		// The sphere is centred 0.015 above and 0.09 behind the item in z. It runs every frame of
		// the fall, so the same collider can be messaged on many frames.
		hits = Physics.OverlapSphere(thisTrans.position + new Vector3(0, 0.0150f, -0.0900f), range, mask.value);
		for (int i = 0; i < hits.Length; i++) {
			hit = hits[i];
			// The message says which side the item is on and carries 10; colliders without a
			// receiver are skipped.
			if(thisTrans.position.x >= targetTrans.position.x){
				hit.GetComponent(typeof(Collider)).SendMessage("ProcessHpOnceR", 10, SendMessageOptions.DontRequireReceiver);
			}else{
				hit.GetComponent(typeof(Collider)).SendMessage("ProcessHpOnceL", 10, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	/// <summary>
	/// Returns the item to ground height with the sprite tilted 35 degrees about x. Glow alpha is
	/// set back to zero so the next Ghost fades in from transparent.
	/// </summary>
	public virtual void Reset (){
		spriteAnim.Stop("Shake");
		spriteAnim.Stop("RotL");
		spriteAnim.Stop("RotR");
		fall = false;
		int _alpha = 0;
		Color _color = glowSprite.color;
		float _y = 0.198f;
		Vector3 _pos = thisTrans.position;
		_color.a = _alpha;
		glowSprite.color = _color;
		glow = false;
		glowRender.enabled = false;
		_pos.y = _y;
		thisTrans.position = _pos;
		spriteTrans.rotation = Quaternion.Euler(35,0,0);
		spriteRender.enabled = true;
	}
}

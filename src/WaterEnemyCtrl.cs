/*
 * Runs a water enemy that is knocked into the water by the first hit of any kind. Start shows
 * dialog 64. Each of the seven damage messages ignores dmg, moves the object to layer 14, hides
 * the shadow and starts Fly. Fly removes dialog 64, spawns the hit flashes, plays the fly
 * animation and sets water, and then shows dialog 65, which despawns after 4 s. Update does
 * nothing until the camera reaches x 4.6. From there, before the hit it plays a water sound on a
 * bone-scale cue, and after the hit it keeps spawning two streams of splashes.
 */
using System;
using PathologicalGames;
using UnityEngine;
using System.Collections;
using SmoothMoves;
using Boo.Lang.Runtime;

[Serializable]
public class WaterEnemyCtrl : MonoBehaviour
{
	
	public BoneAnimation thisAnim;
	public Renderer shadowRender;
	public Transform sfxBoneTrans;
	
	/// <summary>
	/// Arms the water sound. It is cleared when the sound plays and set again when the bone scale
	/// returns to exactly 0.
	/// </summary>
	private bool sfxTrigger = true;
	
	//控制水花出現（配合攝影機）
	public Transform cameraTrans;
	private Transform thisTrans;
	
	private GameLogic gl;
	private AudioController publicAudio;
	
	private Transform waterPrefab;
	private Transform waterInstance;
	private Transform waterInstance02;
	
	private bool water;
	/// <summary>
	/// Each timer starts equal to its interval, so the first splash of each stream appears on the
	/// first frame that qualifies.
	/// </summary>
	private float waterTime = 0.3f;
	private float waterInterval = 0.3f;
	private float waterTime02 = 0.3f;
	private float waterInterval02 = 0.3f;
	
	private Transform flashPrefab;
	private Transform flashInstance;
	private Transform flashPrefabNew;
	private Transform flashInstanceNew;
	
	private Transform dialogPrefab;
	private Transform dialogInstance;
	
	
	public virtual void Awake ()
	{
		thisTrans = (Transform)GetComponent (typeof(Transform));
		gl = (GameLogic)GameObject.FindWithTag ("GameLogic").GetComponent (typeof(GameLogic));
		publicAudio = (AudioController)GameObject.FindWithTag ("PublicAudio").GetComponent (typeof(AudioController));
	}
	
	public virtual void Start ()
	{
		flashPrefab = PoolManager.Pools ["PublicPool"].prefabs ["AtkFlash"];
		flashPrefabNew = PoolManager.Pools ["PublicPool"].prefabs ["AtkFlashNew"];
		waterPrefab = PoolManager.Pools ["GamePool"].prefabs ["WaterBig"];
		
		dialogPrefab = PoolManager.Pools ["PublicPool"].prefabs ["Dialog"];
		Dialog64 ();
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		//跳到水中後出現水花 
		if (water) {
			// The negated test means the camera's x is 4.6 or more.
			if (!(cameraTrans.position.x < 4.6f)) {
				waterTime += Time.deltaTime;
				waterTime02 += Time.deltaTime;
				
				//新水花
				if (!(waterTime < waterInterval)) {
					waterInstance = PoolManager.Pools ["GamePool"].Spawn (waterPrefab, thisTrans.position + new Vector3 (0.237477f, 0.1072162f, -0.0481899f), Quaternion.Euler (0, 0, 0));
					{
						// The first splash's X scale is the negative of the second's, so the two
						// splashes face opposite ways.
						var scaleX = -0.2991802f;
						Vector3 scale = waterInstance.localScale;
						scale.x = scaleX;
						
						waterInstance.localScale = scale;
					}
					// The splash is despawned after a delay, so no reference to it has to be kept.
					PoolManager.Pools ["GamePool"].Despawn (waterInstance, 0.6923077f);
					AudioController.Play ("Water");
					waterTime = 0;
					// After each splash, the next wait is drawn again from 0.3 to 0.4 s, so the
					// two streams drift out of step.
					waterInterval = UnityEngine.Random.Range (0.3f, 0.4f);
				}
				if (!(waterTime02 < waterInterval02)) {
					waterInstance02 = PoolManager.Pools ["GamePool"].Spawn (waterPrefab, thisTrans.position + new Vector3 (0.343392f, 0.1072162f, -0.0481899f), Quaternion.Euler (0, 0, 0));
					{
						var scaleX02 = 0.2991802f;
						Vector3 scale02 = waterInstance02.localScale;
						scale02.x = scaleX02;
						
						waterInstance02.localScale = scale02;
					}
					PoolManager.Pools ["GamePool"].Despawn (waterInstance02, 0.6923077f);
					waterTime02 = 0;
					waterInterval02 = UnityEngine.Random.Range (0.3f, 0.4f);
				}
			}
		}	else if (!(cameraTrans.position.x < 4.6f)) {
				//音效
				if (sfxTrigger) {
					// The sound plays once when the bone's X scale turns positive, and not again
					// until it has returned to 0.
					if (!(sfxBoneTrans.localScale.x <= 0)) {
						AudioController.Play ("Water");
						sfxTrigger = false;
					}
				} else if (sfxBoneTrans.localScale.x == 0) {
					sfxTrigger = true;
				}
			}
	}
	
	//被攻擊時音效 攻擊也播同樣音效 不用其他東西 會自動抓取
	public virtual void SoundFX ()
	{
		AudioController.Play ("Hit");
		AudioController.Play ("HitMetal");
	}
	
	//被攻擊處理-----多個MSG處理 其中一個被打就爆 不用其他 就會自動響應
	public virtual void ProcessHp (int dmg)
	{
		gameObject.layer = 14;
		shadowRender.enabled = false;
		StartCoroutine (Fly ());
	}
	public virtual void ProcessHpFall (int dmg)
	{
		gameObject.layer = 14;
		shadowRender.enabled = false;
		StartCoroutine (Fly ());
	}
	
	public virtual void ProcessHpAir (int dmg)
	{
		gameObject.layer = 14;
		shadowRender.enabled = false;
		StartCoroutine (Fly ());
	}
	
	public virtual void ProcessHpAdd (int dmg)
	{
		gameObject.layer = 14;
		shadowRender.enabled = false;
		StartCoroutine (Fly ());
		
	}
	
	public virtual void ProcessHpFreeze (int dmg)
	{
		gameObject.layer = 14;
		shadowRender.enabled = false;
		StartCoroutine (Fly ());
	}
	
	public virtual void Electric (int dmg)
	{
		gameObject.layer = 14;
		shadowRender.enabled = false;
		StartCoroutine (Fly ());
		
	}
	
	public virtual void IceHurt (int dmg)
	{
		gameObject.layer = 14;
		shadowRender.enabled = false;
		StartCoroutine (Fly ());

	}
	//飛出去
	public virtual IEnumerator Fly ()
	{
		// Dialog 64 was spawned only when canDialog was true, so the despawn uses the same
		// condition.
		if (gl.canDialog)
			PoolManager.Pools ["PublicPool"].Despawn (dialogInstance);
		flashInstance = PoolManager.Pools ["PublicPool"].Spawn (flashPrefab, thisTrans.position + new Vector3 (0, 0.1f, 0), Quaternion.Euler (0, 0, 0));
		flashInstanceNew = PoolManager.Pools ["PublicPool"].Spawn (flashPrefabNew, thisTrans.position + new Vector3 (0, 0.1f, 0), Quaternion.Euler (0, 0, 0));
		PoolManager.Pools ["PublicPool"].Despawn (flashInstance, 0.4166667f);
		PoolManager.Pools ["PublicPool"].Despawn (flashInstanceNew, 0.16f);
		thisAnim.Stop ("Idle");
		thisAnim.Play ("Fly");
		AudioController.Play ("EnemyDead");
		AudioController.Play ("Hit");
		AudioController.Play ("HitFresh");
		// After 0.47 s the water animation starts and water is set, which starts the splash loop
		// in Update.
		yield return new WaitForSeconds (0.47f);
		thisAnim.Play ("Water");
		water = true;
		yield return new WaitForSeconds (0.1f);
		Dialog65 ();
	}
	
	public virtual void Dialog64 ()
	{
		if (gl.canDialog) {
			dialogInstance = PoolManager.Pools ["PublicPool"].Spawn (dialogPrefab, new Vector3 (4.8395f, 0.3036f, -0.4198f), Quaternion.Euler (35, 0, 0));
			dialogInstance.SendMessage ("Msg", 64, 	SendMessageOptions.DontRequireReceiver);
			//20130625 R系統
			dialogInstance.SendMessage ("ZoomR", 	SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public virtual void Dialog65 ()
	{
		if (gl.canDialog) {
			dialogInstance = PoolManager.Pools ["PublicPool"].Spawn (dialogPrefab, new Vector3 (5.123f, 0.288f, -0.431f), Quaternion.Euler (35, 0, 0));
			dialogInstance.SendMessage ("Msg", 65, 	SendMessageOptions.DontRequireReceiver);
			//20130625 R系統
			dialogInstance.SendMessage ("ZoomR", 	SendMessageOptions.DontRequireReceiver);
			// Dialog 65 is returned to the pool after 4 s, so no later cleanup is needed.
			PoolManager.Pools ["PublicPool"].Despawn (dialogInstance, 4);
		}
	}
}

/*
 * Drives a stone boss through scripted scenes. Public Play methods and coroutines start
 * SmoothMoves bone animations on the body and arms, with sound cues timed by waits. User triggers
 * from the body's animations are dispatched in UserTrigger to camera shake, blur, sounds and
 * messages sent to the GameLogic object. Pooled laser, soldier-shadow and particle effects are
 * spawned and despawned by paired methods that share the instance fields. StartMove sets a flag
 * that Update uses to slide the boss right until it reaches a fixed local x.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SmoothMoves;

[System.Serializable]
public class StoneBoss : MonoBehaviour
{

	/// <summary>
	/// Only stage 1 loads the laser, particle and soldier-shadow prefabs in Start, so the laser and
	/// particle methods depend on it.
	/// </summary>
	public int stage;

	public BoneAnimation armL;

	public BoneAnimation armR;

	public BoneAnimation body;

	public Transform particleParent;

	/// <summary>
	/// The Animation on this object, used only for the move-out clip.
	/// </summary>
	private Animation moveOutAnim;

	private bool move;

	private GameObject gl;

	private Animation shakeAnim;

	private CameraCtrl cameraCtrl;

	private Transform thisTrans;

	private Transform particlePrefab;

	private Transform particleInstance01;

	private Transform particleInstance02;

	private Transform particleInstance03;

	private Transform particleInstance04;

	private Transform particleInstance05;

	private Transform particleInstance06;

	private Transform laserPrefab;

	private Transform laserInstance;

	private Transform soliderShadowPrefab;

	private Transform soliderShadowInstance01;

	private Transform soliderShadowInstance02;

	private Transform soliderShadowInstance03;

	private Transform climbSmokePrefab;

	private Transform climbSmokeInstance;

	private AudioController thisAudio;

	public virtual void Awake()
	{
		// Registers UserTrigger so that tagged events in the body's animations reach it.
		body.RegisterUserTriggerDelegate(this.UserTrigger);
		thisAudio = ((AudioController)GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController)));
		gl = GameObject.FindWithTag("GameLogic");
		thisTrans = ((Transform)GetComponent(typeof(Transform)));
		moveOutAnim = ((Animation)GetComponent(typeof(Animation)));
	}

	public virtual void Start()
	{
		if (stage == 1)
		{
			particlePrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["LaserParticle"];
			laserPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["Laser"];
			soliderShadowPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["SoliderCookShadow"];
		}
		climbSmokePrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["ClimbSmoke"];
		shakeAnim = ((Animation)GameObject.FindWithTag("CameraShake").GetComponent(typeof(Animation)));
		cameraCtrl = ((CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl)));
	}

	public virtual void Update()
	{
		if (move)
		{
			// Moves 0.2 units per second along the local x axis until localPosition.x reaches
			// -0.89; starting from -1.09, that takes about one second. The check after the step
			// clears the flag in the frame the limit is passed, so the boss can end up to one
			// frame's step past it.
			if (!(thisTrans.localPosition.x >= - 0.89f))
			{
				thisTrans.Translate(new Vector3(1, 0, 0) * Time.deltaTime * 0.2f);
			}
			if ((thisTrans.localPosition.x >= - 0.89f))
			{
				move = false;
			}
		}
	}

	public virtual void PlayCutClimb()
	{
		body.Play("CutClimb");
	}

	public virtual IEnumerator CutEatAudio()
	{
		// Sounds fall at 0.2, 2.4, 2.73 and 6.73 s after the coroutine starts.
		yield return new WaitForSeconds(0.2f);
		AudioController.Play("StoneBossMotion01");
		yield return new WaitForSeconds(2.2f);
		AudioController.Play("StoneBossMotion02");
		yield return new WaitForSeconds(0.33f);
		AudioController.Play("StoneBossEat");
		yield return new WaitForSeconds(4f);
		AudioController.Play("StoneBossMotion01");
	}

	public virtual IEnumerator PlayCutEat()
	{
		// Stops the climb and blends into the eat clip over 0.3 s, waits that clip's length, then
		// blends back to idle while CutEatAudio runs alongside.
		body.Stop("CutClimb");
		body.CrossFade("CutEat", 0.3f);
		StartCoroutine(CutEatAudio());
		yield return new WaitForSeconds(body["CutEat"].length);
		body.CrossFade("idle", 0.3f);
	}

	public virtual void PlayLaser01()
	{
		body.Play("Laser01");
		AudioController.Play("LaserCharge");
	}

	public virtual void PlayLaser02()
	{
		body.Play("Laser02");
		AudioController.Play("LaserBlast");
	}

	public virtual void PlayLaser03()
	{
		body.Play("Laser03");
	}

	public virtual IEnumerator PlayCutCatch()
	{
		body.Play("CutCatch");
		// The move-out clip starts 10.85 s in, while the sound cues here fall at 0.4, 0.7, 2.7,
		// 4.8, 8.27 and 11.07 s.
		StartCoroutine(StoneBossMoveOut());
		yield return new WaitForSeconds(0.4f);
		AudioController.Play("StoneBossMotion02");
		yield return new WaitForSeconds(0.3f);
		AudioController.Play("StoneBossMotion03");
		yield return new WaitForSeconds(2f);
		AudioController.Play("StoneBossMotion01");
		yield return new WaitForSeconds(2.1f);
		AudioController.Play("StoneBossMotion02");
		yield return new WaitForSeconds(3.47f);
		AudioController.Play("StoneBossMotion01");
		yield return new WaitForSeconds(2.8f);
		AudioController.Play("StoneBossMotion02");
	}

	public virtual IEnumerator StoneBossMoveOut()
	{
		yield return new WaitForSeconds(10.85f);
		moveOutAnim.Play("StoneBossMoveOut");
	}

	public virtual IEnumerator SpawnParticle01()
	{
		// Each SpawnParticle coroutine places two particles under particleParent, first left and
		// then right of it, 0.2 s apart, in its own pair of fields so DespawnParticle can reach
		// all six.
		particleInstance01 = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(particlePrefab, particleParent.position + new Vector3(- 0.1f,0.015f,- 0.02f), Quaternion.identity, particleParent);
		yield return new WaitForSeconds(0.2f);
		particleInstance02 = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(particlePrefab, particleParent.position + new Vector3(0.1f,0.01f,- 0.02f), Quaternion.identity, particleParent);
	}

	public virtual IEnumerator SpawnParticle02()
	{
		particleInstance03 = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(particlePrefab, particleParent.position + new Vector3(- 0.1f,0.015f,- 0.02f), Quaternion.identity, particleParent);
		yield return new WaitForSeconds(0.2f);
		particleInstance04 = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(particlePrefab, particleParent.position + new Vector3(0.1f,0.01f,- 0.02f), Quaternion.identity, particleParent);
	}

	public virtual IEnumerator SpawnParticle03()
	{
		particleInstance05 = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(particlePrefab, particleParent.position + new Vector3(- 0.1f,0.015f,- 0.02f), Quaternion.identity, particleParent);
		yield return new WaitForSeconds(0.2f);
		particleInstance06 = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(particlePrefab, particleParent.position + new Vector3(0.1f,0.01f,- 0.02f), Quaternion.identity, particleParent);
	}

	public virtual void SpawnLaser()
	{
		// These are fixed world positions, not offsets from the boss; DespawnLaser removes exactly
		// these four instances.
		laserInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(laserPrefab, new Vector3(1.731509f,0.4452783f,- 0.2977524f), Quaternion.identity);
		soliderShadowInstance01 = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(soliderShadowPrefab, new Vector3(1.198051f,0.5064447f,- 0.4350046f), Quaternion.identity);
		soliderShadowInstance02 = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(soliderShadowPrefab, new Vector3(1.08841f,0.4374569f,- 0.5601797f), Quaternion.identity);
		soliderShadowInstance03 = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(soliderShadowPrefab, new Vector3(1.272753f,0.4682354f,- 0.5084849f), Quaternion.identity);
	}

	public virtual void DespawnLaser()
	{
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(laserInstance);
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(soliderShadowInstance01);
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(soliderShadowInstance02);
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(soliderShadowInstance03);
	}

	public virtual void DespawnParticle()
	{
		// Despawns the six particle fields as the three SpawnParticle coroutines last set them.
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(particleInstance01);
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(particleInstance02);
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(particleInstance03);
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(particleInstance04);
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(particleInstance05);
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(particleInstance06);
	}

	public virtual void StartMove()
	{
		move = true;
	}

	public virtual void PlayClimb02()
	{
		// Both arms and the body start the same clip together.
		armL.Play("Climb02");
		armR.Play("Climb02");
		body.Play("Climb02");
	}

	public virtual IEnumerator ClimbAudio()
	{
		// Picks one of two climb sounds with even odds, then 0.3 s later one of two motion sounds
		// the same way.
		float rnd = UnityEngine.Random.value;
		if ((rnd > 0.5f))
		{
			AudioController.Play("StoneBossClimb01");
		}
		else
		{
			AudioController.Play("StoneBossClimb02");
		}
		yield return new WaitForSeconds(0.3f);
		float rndA = UnityEngine.Random.value;
		if ((rndA > 0.5f))
		{
			AudioController.Play("StoneBossMotion01");
		}
		else
		{
			AudioController.Play("StoneBossMotion02");
		}
	}

	public virtual void UserTrigger(SmoothMoves.UserTriggerEvent userTriggerEvent)
	{
		// Each tag is compared on its own, so a tag matching none does nothing. GameLogic messages
		// use DontRequireReceiver, so a missing handler raises no error.
		if (((bool)(userTriggerEvent.tag == "shake")))
		{
			// Stop before Play restarts the shake from its beginning even if it is still running.
			shakeAnim.Stop("shakeClimb");
			shakeAnim.Play("shakeClimb");
			StartCoroutine(ClimbAudio());
		}
		if (((bool)(userTriggerEvent.tag == "call")))
		{
			shakeAnim.Stop("shakeMonsterCall02");
			shakeAnim.Play("shakeMonsterCall02");
			// The blur coroutine belongs to the camera controller but runs on this component.
			StartCoroutine(cameraCtrl.CameraBlur01());
			AudioController.Play("StoneBossScream");
		}
		if (((bool)(userTriggerEvent.tag == "catchPig")))
		{
			gl.SendMessage("PigHide", SendMessageOptions.DontRequireReceiver);
			AudioController.Play("PigCall");
		}
		if (((bool)(userTriggerEvent.tag == "catchPrincess")))
		{
			gl.SendMessage("PrincessHide", SendMessageOptions.DontRequireReceiver);
			AudioController.Play("PrincessScream");
		}
		if (((bool)(userTriggerEvent.tag == "changePos")))
		{
			gl.SendMessage("ChangeBossPos", SendMessageOptions.DontRequireReceiver);
		}
		if (((bool)(userTriggerEvent.tag == "hide")))
		{
			gl.SendMessage("BossHide", SendMessageOptions.DontRequireReceiver);
		}
		if (((bool)(userTriggerEvent.tag == "push")))
		{
			shakeAnim.Stop("shakeClimb");
			shakeAnim.Play("shakeClimb");
			// The push trigger shakes the camera like a climb, hides the soldier through
			// GameLogic, and plays a climb sound together with a scream.
			gl.SendMessage("SoliderHide", SendMessageOptions.DontRequireReceiver);
			AudioController.Play("StoneBossClimb01");
			AudioController.Play("SoldierScream");
		}
	}

}

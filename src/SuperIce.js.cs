/*
 * Drives a falling ice block that moves each frame until it reaches a target height, then damages
 * everything in a sphere around it and breaks apart. Left or Right sets the sideways drift and the
 * landing height. OnSpawned sets the damage from the player's current ice power, and CanSlow arms
 * one chance of slow motion. On landing, Update hits the colliders, returns the block to
 * PublicPool, shakes the camera, plays a sound and spawns a break effect plus three ice pieces at
 * ground level.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class SuperIce : MonoBehaviour
{
	public Vector3 movement;
	public float speed;
	public float groundHeight;
	public float range =  0.198f;
	/// <summary>
	/// A value of -1 sets every bit, so by default the overlap test covers all layers.
	/// </summary>
	public LayerMask mask =  -1;
	public string breakPrefabName;
	private CameraCtrl cameraCtrl;
	private bool canSlow;
	private PlayerCtrl_Touch playerCtrl;
	private Transform thisTrans;
	private Collider[] hits;
	private Collider hit;
	private Transform superIceBreakPrefab;
	private Transform superIceBreakInstance;
	private Transform icePiecePrefab;
	private Transform icePieceInstance;
	private int power;

    public new virtual void Awake()
    {
        thisTrans = (Transform)gameObject.GetComponent(typeof(Transform));
        if (cameraCtrl == null) cameraCtrl = (CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
    }

    public new virtual void Start()
    {
        superIceBreakPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs[breakPrefabName];
        icePiecePrefab = PathologicalGames.PoolManager.Pools["PrePool"].prefabs["IcePiece"];
        playerCtrl = (PlayerCtrl_Touch)GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch));
    }

    public new virtual void Update()
    {
        // Transform.Translate defaults to local space, so the step follows the block's own
        // rotation. Multiplying by speed and deltaTime keeps the fall rate independent of frame
        // rate.
        if (!(thisTrans.position.y <= groundHeight)) thisTrans.Translate(movement * Time.deltaTime * speed);
        
        if (thisTrans.position.y <= groundHeight)
        {
            hits = Physics.OverlapSphere(thisTrans.position, range, mask.value);
            
            // canSlow is cleared right after the roll, so each CanSlow call gives at most one
            // roll. A Random.value at or above 0.8 gives roughly a 20% chance.
            if ((hits).Length != 0 && canSlow)
            {
                var slowChance = UnityEngine.Random.value;
                if (slowChance >= 0.8) StartCoroutine(playerCtrl.SlowMotionTest());
                canSlow = false;
            }
            
            for (int i = 0; i < (hits).Length; i++)
            {
                hit = hits[i];
                // DontRequireReceiver lets colliders without IceHurt or StageAtk handlers pass
                // silently.
                hit.GetComponent<Collider>().SendMessage("IceHurt", power, SendMessageOptions.DontRequireReceiver);
                hit.GetComponent<Collider>().SendMessage("StageAtk", power, SendMessageOptions.DontRequireReceiver);
            }

            PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(thisTrans);
            cameraCtrl.Shake04();
            AudioController.Play("IceStone");
            
            // The break effect sits at groundHeight and 0.01 nearer on z than the pieces. The
            // three IcePiece spawns share one point, and the field keeps only the last.
            superIceBreakInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(superIceBreakPrefab, new Vector3(thisTrans.position.x, groundHeight, thisTrans.position.z - 0.01f), Quaternion.Euler(0, 0, 0));
            icePieceInstance = PathologicalGames.PoolManager.Pools["PrePool"].Spawn(icePiecePrefab, new Vector3(thisTrans.position.x, groundHeight, thisTrans.position.z), Quaternion.Euler(0, 0, 0));
            icePieceInstance = PathologicalGames.PoolManager.Pools["PrePool"].Spawn(icePiecePrefab, new Vector3(thisTrans.position.x, groundHeight, thisTrans.position.z), Quaternion.Euler(0, 0, 0));
            icePieceInstance = PathologicalGames.PoolManager.Pools["PrePool"].Spawn(icePiecePrefab, new Vector3(thisTrans.position.x, groundHeight, thisTrans.position.z), Quaternion.Euler(0, 0, 0));
            
            // Mirrors the break effect to match the block's facing: a positive x scale gives 1,
            // while zero or negative gives -1.
            if (!(thisTrans.localScale.x <= 0))
            {
                int scaleX = 1;
                Vector3 scale = superIceBreakInstance.localScale;
                scale.x = scaleX;
                superIceBreakInstance.localScale = scale;
            }
            else
            {
                int scaleX = -1;
                Vector3 scale = superIceBreakInstance.localScale;
                scale.x = scaleX;
                superIceBreakInstance.localScale = scale;
            }
        }
    }

    public new virtual void OnSpawned()
    {
        if (playerCtrl == null) playerCtrl = (PlayerCtrl_Touch)GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch));
        if (cameraCtrl == null) cameraCtrl = (CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
        // Damage is 60% of the player's ice stone power, truncated: 25 gives 15.
        power = (int)(playerCtrl.iceStonePower * 0.6f);
    }

    public new virtual void OnDespawned()
    {
        // Clearing playerCtrl makes the next OnSpawned look the player up again.
        playerCtrl = null;
        superIceBreakInstance = null;
        icePieceInstance = null;
    }

    public new virtual void OnDestroy()
    {
        playerCtrl = null;
        cameraCtrl = null;
        superIceBreakPrefab = null;
        superIceBreakInstance = null;
        icePiecePrefab = null;
        icePieceInstance = null;
    }

    public new virtual void Left(float targetHeight)
    {
        // Sets a leftward drift of 0.3, scaled by speed per second, and the height at which the
        // block lands.
        movement.x = -0.3f;
        groundHeight = targetHeight;
    }

    public new virtual void Right(float targetHeight)
    {
        movement.x = 0.3f;
        groundHeight = targetHeight;
    }

    public new virtual void CanSlow()
    {
        canSlow = true;
    }
}

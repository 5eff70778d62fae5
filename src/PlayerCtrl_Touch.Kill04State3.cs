/*
 * Runs a scripted finishing move on a target transform as a timed coroutine. The player is kept
 * inside the stage boundaries and the target is snapped beside it. Animations, pooled blood
 * effects, sounds, camera zooms and shakes then play at fixed delays. Each side-dependent step
 * branches on the sign of thisAnimTrans.localScale.x: above zero it uses positive offsets and unit
 * scale, otherwise mirrored offsets, rotations and a -1 x scale. The target is driven only by
 * SendMessage, so it can be any object, and player flags and layer are switched at the start and
 * restored at the very last step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

public partial class PlayerCtrl_Touch : MonoBehaviour
{
    /// <summary>
    /// Must be started with StartCoroutine. The waits add up to about 2.67 seconds plus two
    /// single-frame yields, and t is repositioned several times along the way.
    /// </summary>
    IEnumerator Kill04State3(Transform t)
    {
        Cancel ();
        KillShock ();
        KillTrophy ();
        // safeMode, killMode and layer 14 stay set for the whole sequence and are put back to
        // false, false and 10 only after the final wait.
        safeMode = true;
        killMode = true;
        gameObject.layer = 14;
        // DontRequireReceiver means a target without an Hp0 method is skipped silently instead of
        // logging an error; the same holds for every SendMessage below.
        t.SendMessage ("Hp0", SendMessageOptions.DontRequireReceiver);
        // With a positive x scale the target goes on the +x side, so the player is first pulled at
        // least 0.2 units inside boundaryRight. Example: boundary at 5.0 and player at 4.9 give x
        // = 4.8, and the target lands at 4.96, just inside the boundary.
        if (thisAnimTrans.localScale.x > 0) {
            if (thisTransform.position.x >= boundaryRight.position.x - 0.2f) {
                float tem = boundaryRight.position.x - 0.2f;
                Vector3 temP = thisTransform.position;
                temP.x = tem;
                thisTransform.position = temP;
            }
            t.position = thisTransform.position + new Vector3 (0.16f, 0, 0);
        } else {
            // Mirror case: the player is held at least 0.2 units right of boundaryLeft, and the
            // target is placed 0.16 to the -x side.
            if (thisTransform.position.x <= boundaryLeft.position.x + 0.2f) {
                float tem = boundaryLeft.position.x + 0.2f;
                Vector3 temP = thisTransform.position;
                temP.x = tem;
                thisTransform.position = temP;
            }
            t.position = thisTransform.position + new Vector3 (-0.16f, 0, 0);
        }

        thisAnimation.Play ("Catch");
        killZoom = true;
        // killZoom and the MaxZoomPos02 call start the close-up; MaxZoomPos01 is called near the
        // end of the sequence.
        cameraCtrl.MaxZoomPos02 ();
        yield return new WaitForSeconds (0.3f);
        // After the 0.3 s catch, the target is moved 0.03 closer to the player and 0.01 toward the
        // camera on z, to match the Kill04 pose.
        if (thisAnimTrans.localScale.x > 0)
            t.position = thisTransform.position + new Vector3 (0.13f, 0, -0.01f);
        else
            t.position = thisTransform.position + new Vector3 (-0.13f, 0, -0.01f);
        thisAnimation.Stop ("Catch");
        thisAnimation.Play ("Kill04");
        WeaponHand ();
        weaponState = 1;
        putWeaponTime = 5;		
        // The weapon fields are set once here and are not touched again by this coroutine.
        putTime = 0;
        t.SendMessage ("Kill04", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds (0.42f);
		
        if (thisAnimTrans.localScale.x > 0) {
            // Positive side: the effect gets +x offsets, a -30 z rotation and x scale 1. The else
            // branch mirrors all three with a -x offset, +30 z rotation and x scale -1. Only z
            // scale is kept from the pooled instance here.
            killBloodInstance = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (killBlood03Prefab, thisTransform.position + new Vector3 (0.06f, 0.1f, -0.027f), Quaternion.Euler (35, 0, -30));
            killBloodInstance.localScale = new Vector3 (1, 1, killBloodInstance.localScale.z);	
        } else {
            killBloodInstance = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (killBlood03Prefab, thisTransform.position + new Vector3 (-0.06f, 0.1f, -0.027f), Quaternion.Euler (35, 0, 30));
            killBloodInstance.localScale = new Vector3 (-1, 1, killBloodInstance.localScale.z);	
        }
        // The despawn is scheduled right away with a delay, so killBloodInstance can be
        // overwritten by the next spawn without losing the earlier effect.
        PathologicalGames.PoolManager.Pools ["PublicPool"].Despawn (killBloodInstance, 0.48f);
        t.SendMessage ("EnemyDeadSFX", SendMessageOptions.DontRequireReceiver);
        AudioController.Play ("HitFresh");
        AudioController.Play ("Bleed");
        AudioController.Play ("Stab");
        cameraCtrl.Shake04 ();
        Kill01Cast02 ();
        yield return new WaitForSeconds (0.1f);
		
        // Second burst 0.1 s after the first, at the same spot with the same prefab and despawn
        // delay.
        if (thisAnimTrans.localScale.x > 0) {
            killBloodInstance = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (killBlood03Prefab, thisTransform.position + new Vector3 (0.06f, 0.1f, -0.027f), Quaternion.Euler (35, 0, -30));
            killBloodInstance.localScale = new Vector3 (1, 1, killBloodInstance.localScale.z);	
        } else {
            killBloodInstance = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (killBlood03Prefab, thisTransform.position + new Vector3 (-0.06f, 0.1f, -0.027f), Quaternion.Euler (35, 0, 30));
            killBloodInstance.localScale = new Vector3 (-1, 1, killBloodInstance.localScale.z);	
        }
        PathologicalGames.PoolManager.Pools ["PublicPool"].Despawn (killBloodInstance, 0.48f);
        yield return new WaitForSeconds (0.8f);
		
        if (thisAnimTrans.localScale.x > 0) {
            // From here the blood spawns use a flat 35-degree x rotation with no z tilt, so only
            // the x offset and x scale are mirrored, and y and z scale come from the instance.
            killBloodInstance = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (killBlood01Prefab, thisTransform.position + new Vector3 (-0.0155f, 0.001f, -0.027f), Quaternion.Euler (35, 0, 0));
            killBloodInstance.localScale = new Vector3 (1, killBloodInstance.localScale.y, killBloodInstance.localScale.z);
        } else {
            killBloodInstance = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (killBlood01Prefab, thisTransform.position + new Vector3 (0.0155f, 0.001f, -0.027f), Quaternion.Euler (35, 0, 0));
            killBloodInstance.localScale = new Vector3 (-1, killBloodInstance.localScale.y, killBloodInstance.localScale.z);	
        }
        PathologicalGames.PoolManager.Pools ["PublicPool"].Despawn (killBloodInstance, 0.57f);
        AudioController.Play ("KillFallGround");
        yield return new WaitForSeconds (0.08f);
		
        if (thisAnimTrans.localScale.x > 0) {
            killBloodInstance = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (killBlood04Prefab, thisTransform.position + new Vector3 (-0.02f, 0.001f, -0.027f), Quaternion.Euler (35, 0, 0));
            killBloodInstance.localScale = new Vector3 (1, killBloodInstance.localScale.y, killBloodInstance.localScale.z);	
        } else {
            killBloodInstance = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (killBlood04Prefab, thisTransform.position + new Vector3 (0.02f, 0.001f, -0.027f), Quaternion.Euler (35, 0, 0));
            killBloodInstance.localScale = new Vector3 (-1, killBloodInstance.localScale.y, killBloodInstance.localScale.z);
        }
        PathologicalGames.PoolManager.Pools ["PublicPool"].Despawn (killBloodInstance, 0.57f);
        t.SendMessage ("EnemyHurtSFX", SendMessageOptions.DontRequireReceiver);
        AudioController.Play ("HitFresh");
        AudioController.Play ("Bleed");
        AudioController.Play ("FallDown");
        AudioController.Play ("Stab");
        cameraCtrl.Shake04 ();		
        // Smoke and cast effects use the L variants on the positive side and the R variants on the
        // negative side.
        if (thisAnimTrans.localScale.x > 0) {			
            KillSmokeL ();			
            KillCastL ();
        } else {			
            KillSmokeR ();			
            KillCastR ();
        }
        yield return new WaitForSeconds (0.3f);		
        if (thisAnimTrans.localScale.x > 0) {
            // Unlike the other spawns, this one uses a positive z offset of 0.00786.
            killBloodInstance = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (killBlood02Prefab, thisTransform.position + new Vector3 (-0.017f, 0.021f, 0.00786f), Quaternion.Euler (35, 0, 0));
            killBloodInstance.localScale = new Vector3 (1, killBloodInstance.localScale.y, killBloodInstance.localScale.z);		
        } else {
            killBloodInstance = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (killBlood02Prefab, thisTransform.position + new Vector3 (0.017f, 0.021f, 0.00786f), Quaternion.Euler (35, 0, 0));
            killBloodInstance.localScale = new Vector3 (-1, killBloodInstance.localScale.y, killBloodInstance.localScale.z);	
        }
        PathologicalGames.PoolManager.Pools ["PublicPool"].Despawn (killBloodInstance, 0.38f);
        yield return new WaitForSeconds (0.31f);		
        // The target is flattened to zero x scale for one frame while it is moved to the other
        // side of the player, 0.11 away. Its facing is then set by FlipR or FlipL.
        t.localScale = new Vector3 (0, t.localScale.y, t.localScale.z);
        yield return 0;		
        if (thisAnimTrans.localScale.x > 0)
            t.position = thisTransform.position + new Vector3 (-0.11f, 0, 0);		
        else
            t.position = thisTransform.position + new Vector3 (0.11f, 0, 0);

        if (thisAnimTrans.localScale.x > 0)
            t.SendMessage ("FlipR", SendMessageOptions.DontRequireReceiver);
        else
            t.SendMessage ("FlipL", SendMessageOptions.DontRequireReceiver);
        // The behead message goes out only after the target has been moved and flipped.
        t.SendMessage ("ProcessHpKillDeadBehead", SendMessageOptions.DontRequireReceiver);
        if (thisAnimTrans.localScale.x > 0)
            KillCastL ();
        else
            KillCastR ();
        if (thisAnimTrans.localScale.x > 0) {
            killBloodInstance = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (killBlood03Prefab, thisTransform.position + new Vector3 (-0.13f, 0.001f, -0.027f), Quaternion.Euler (35, 0, 0));
            killBloodInstance.localScale = new Vector3 (1, killBloodInstance.localScale.y, killBloodInstance.localScale.z);	
        } else {
            killBloodInstance = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (killBlood03Prefab, thisTransform.position + new Vector3 (0.13f, 0.001f, -0.027f), Quaternion.Euler (35, 0, 0));
            killBloodInstance.localScale = new Vector3 (-1, killBloodInstance.localScale.y, killBloodInstance.localScale.z);	
        }
        PathologicalGames.PoolManager.Pools ["PublicPool"].Despawn (killBloodInstance, 0.48f);
        cameraCtrl.MaxZoomPos01 ();		
        yield return 0;
        // One frame later the target's x scale is set to 1 rather than restored to its earlier
        // value. Its mirroring is left to the Flip message sent above.
        t.localScale = new Vector3 (1, t.localScale.y, t.localScale.z);	
        yield return new WaitForSeconds (0.1f);
        // A repeat of the previous blood spawn, at the target's new side 0.13 away, 0.1 s later.
        if (thisAnimTrans.localScale.x > 0) {
            killBloodInstance = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (killBlood03Prefab, thisTransform.position + new Vector3 (-0.13f, 0.001f, -0.027f), Quaternion.Euler (35, 0, 0));
            killBloodInstance.localScale = new Vector3 (1, killBloodInstance.localScale.y, killBloodInstance.localScale.z);	
        } else {
            killBloodInstance = PathologicalGames.PoolManager.Pools ["PublicPool"].Spawn (killBlood03Prefab, thisTransform.position + new Vector3 (0.13f, 0.001f, -0.027f), Quaternion.Euler (35, 0, 0));
            killBloodInstance.localScale = new Vector3 (-1, killBloodInstance.localScale.y, killBloodInstance.localScale.z);	
        }
        PathologicalGames.PoolManager.Pools ["PublicPool"].Despawn (killBloodInstance, 0.48f);
        yield return new WaitForSeconds (0.26f);
		
        thisAnimation.Stop ("Kill04");
        thisAnimation.Play ("Combo01toIdle");
        // ScaleL runs on the positive side and ScaleR otherwise, matching the L/R pairing used for
        // the smoke and cast calls above.
        if (thisAnimTrans.localScale.x > 0)
            ScaleL ();
        else
            ScaleR ();
        safeMode = false;
        killMode = false;
        gameObject.layer = 10;		
    }
}

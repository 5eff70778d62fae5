/*
 * Plays a fire rush move as one coroutine. It fires the move's one-off effects and puts the shared
 * movement and weapon fields into a rush state. It then spawns a burst of mirrored trail and glow
 * effects from the "PublicPool" PoolManager pool over about 0.234 s of scaled game time. The trail
 * prefab order 01, 03, 02, 03 runs three times, and each trail is paired with a glow and scheduled
 * for a delayed despawn. The instance fields are reused by every step and set to null right after
 * it, so they hold an instance only within a single step.
 */
using UnityEngine;
using System.Collections;
public partial class PlayerCtrl_Touch : MonoBehaviour {
	/// <summary>
	/// Must be run through StartCoroutine; calling it directly only builds the iterator and runs
	/// none of the body. Waits of 0.0195, 0.0195 and 0.039 s repeat three times, so the last step
	/// begins about 0.234 s after the first. Its trail leaves the pool 0.7 s later, roughly 0.934 s
	/// after the start. Starting a second run before the first ends gives two overlapping runs that
	/// write the same instance fields.
	/// </summary>
	IEnumerator MagicRushFire () {
spLogic.FireExpSp();
thisAnimation.Play("MagicRush");
WeaponHand();
// Every time the move fires, weaponState becomes 1, putWeaponTime becomes 5 and putTime restarts
// from 0, whatever values they held before.
weaponState = 1;
putWeaponTime = 5;
putTime = 0;
// magicRush is raised here, and nothing in this coroutine lowers it again, so it stays set after
// the last effect step unless other code clears it.
magicRush = true;
// Zeroing verticalSpeed, clearing isGround and setting gravity to 110 all happen before the first
// yield, in one frame, so other code reading these fields sees the whole rush state at once.
verticalSpeed = 0;
isGround = false;
gravity = 110;
// SendMessage without options reaches every MonoBehaviour on this GameObject, this one included.
// It uses RequireReceiver, so Unity logs an error if no component has an EatFlash method.
gameObject.SendMessage("EatFlash");
AudioController.Play("FireRush");
// Each step takes its side from the sign of thisAnimTrans.localScale.x. A positive value spawns at
// +0.06 on x and sets trail scale x to 1; zero or a negative value spawns at -0.06 with scale x
// -1. Both sides use +0.1 on y, and only scale x is overwritten, so the prefab's y and z are kept.
// The glow spawns at the same point, turned 35 degrees about x. It gets FireRushColor with
// DontRequireReceiver, so a glow with no such handler raises no error.
if( thisAnimTrans.localScale.x > 0){ magicTrailInstance01 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(fireMagicTrail01Prefab,thisTransform.position +  new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0)); magicTrailInstance01.localScale =  new Vector3(1,magicTrailInstance01.localScale.y,magicTrailInstance01.localScale.z ); magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab,thisTransform.position +  new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0)); if( magicGlowInstance != null )
 magicGlowInstance.SendMessage("FireRushColor",SendMessageOptions.DontRequireReceiver); }
 else{ magicTrailInstance01 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(fireMagicTrail01Prefab,thisTransform.position +  new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0)); magicTrailInstance01.localScale =  new Vector3(-1,magicTrailInstance01.localScale.y,magicTrailInstance01.localScale.z ); magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab,thisTransform.position +  new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0)); if( magicGlowInstance != null )
 magicGlowInstance.SendMessage("FireRushColor",SendMessageOptions.DontRequireReceiver); }
 // Each trail prefab has its own despawn delay: 0.55 s for 01, 0.6 s for 02 and 0.7 s for 03. In
 // one cycle, 01 spawns at 0 and leaves at 0.55, 03 at 0.0195 leaves at 0.7195, 02 at 0.039 leaves
 // at 0.639, and the last 03 at 0.078 leaves at 0.778. The trails therefore leave out of spawn
 // order. Nulling the field does not cancel the scheduled despawn.
 PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(magicTrailInstance01,0.55f);magicTrailInstance01 = null;magicGlowInstance = null;
 // Each StartCoroutine call starts a separate ChargeCastFall01 run, and ChargeCastFall02 is called
 // right after it in the same frame. This pair runs nine times in all: after every 01 and 02 step
 // and after each 03 step that follows a 0.039 s wait.
 StartCoroutine(ChargeCastFall01());
 ChargeCastFall02();
// WaitForSeconds uses scaled time and resumes on the first frame after the time has passed, so the
// wait rounds up to whole frames. At 60 fps, 0.0195 s lasts two frames (about 0.033 s); at 30 fps
// it lasts one. With Time.timeScale at 0 the sequence halts.
yield return new WaitForSeconds(0.0195f);
// Trail 03 is the only prefab used twice per cycle. Unlike the 03 step after the 0.039 s wait,
// this one starts no ChargeCastFall run.
if( thisAnimTrans.localScale.x > 0){ magicTrailInstance03 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(fireMagicTrail03Prefab,thisTransform.position +  new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0)); magicTrailInstance03.localScale =  new Vector3(1,magicTrailInstance03.localScale.y,magicTrailInstance03.localScale.z ); magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab,thisTransform.position +  new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0)); if( magicGlowInstance != null )
 magicGlowInstance.SendMessage("FireRushColor",SendMessageOptions.DontRequireReceiver); }
 else{ magicTrailInstance03 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(fireMagicTrail03Prefab,thisTransform.position +  new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0)); magicTrailInstance03.localScale =  new Vector3(-1,magicTrailInstance03.localScale.y,magicTrailInstance03.localScale.z ); magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab,thisTransform.position +  new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0)); if( magicGlowInstance != null )
 magicGlowInstance.SendMessage("FireRushColor",SendMessageOptions.DontRequireReceiver); }
 // The field is cleared like the others, so the next 03 step starts from a null reference.
 PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(magicTrailInstance03,0.7f);magicTrailInstance03 = null;magicGlowInstance = null;
yield return new WaitForSeconds(0.0195f);
// The facing test and thisTransform.position are read again at every step. If the player turns or
// moves mid-rush, the later effects spawn at the new side and place.
if( thisAnimTrans.localScale.x > 0){ magicTrailInstance02 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(fireMagicTrail02Prefab,thisTransform.position +  new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0)); magicTrailInstance02.localScale =  new Vector3(1,magicTrailInstance02.localScale.y,magicTrailInstance02.localScale.z ); magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab,thisTransform.position +  new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0)); if( magicGlowInstance != null )
 magicGlowInstance.SendMessage("FireRushColor",SendMessageOptions.DontRequireReceiver); }
 else{ magicTrailInstance02 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(fireMagicTrail02Prefab,thisTransform.position +  new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0)); magicTrailInstance02.localScale =  new Vector3(-1,magicTrailInstance02.localScale.y,magicTrailInstance02.localScale.z ); magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab,thisTransform.position +  new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0)); if( magicGlowInstance != null )
 magicGlowInstance.SendMessage("FireRushColor",SendMessageOptions.DontRequireReceiver); }
 PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(magicTrailInstance02,0.6f);magicTrailInstance02 = null;magicGlowInstance = null;
 // Second ChargeCastFall pair, about 0.039 s after the first at nominal timing.
 StartCoroutine(ChargeCastFall01());
 ChargeCastFall02();
// The longest wait in the cycle, twice the short one; the three waits add up to 0.078 s per cycle.
yield return new WaitForSeconds(0.039f);
// Last 03 step of the first cycle. A ChargeCastFall pair follows, then the next cycle's 01 step
// with no yield in between.
if( thisAnimTrans.localScale.x > 0){ magicTrailInstance03 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(fireMagicTrail03Prefab,thisTransform.position +  new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0)); magicTrailInstance03.localScale =  new Vector3(1,magicTrailInstance03.localScale.y,magicTrailInstance03.localScale.z ); magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab,thisTransform.position +  new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0)); if( magicGlowInstance != null )
 magicGlowInstance.SendMessage("FireRushColor",SendMessageOptions.DontRequireReceiver); }
 else{ magicTrailInstance03 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(fireMagicTrail03Prefab,thisTransform.position +  new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0)); magicTrailInstance03.localScale =  new Vector3(-1,magicTrailInstance03.localScale.y,magicTrailInstance03.localScale.z ); magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab,thisTransform.position +  new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0)); if( magicGlowInstance != null )
 magicGlowInstance.SendMessage("FireRushColor",SendMessageOptions.DontRequireReceiver); }
 PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(magicTrailInstance03,0.7f);magicTrailInstance03 = null;magicGlowInstance = null;
 // This pair and the one after the next 01 step run in the same frame, so two ChargeCastFall01
 // runs start together here.
 StartCoroutine(ChargeCastFall01());
 ChargeCastFall02();
 // The second cycle begins in the same frame as the step above, so trail 03 and trail 01 share one
 // position and facing.
 if( thisAnimTrans.localScale.x > 0){ magicTrailInstance01 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(fireMagicTrail01Prefab,thisTransform.position +  new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0)); magicTrailInstance01.localScale =  new Vector3(1,magicTrailInstance01.localScale.y,magicTrailInstance01.localScale.z ); magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab,thisTransform.position +  new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0)); if( magicGlowInstance != null )
 magicGlowInstance.SendMessage("FireRushColor",SendMessageOptions.DontRequireReceiver); }
 else{ magicTrailInstance01 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(fireMagicTrail01Prefab,thisTransform.position +  new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0)); magicTrailInstance01.localScale =  new Vector3(-1,magicTrailInstance01.localScale.y,magicTrailInstance01.localScale.z ); magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab,thisTransform.position +  new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0)); if( magicGlowInstance != null )
 magicGlowInstance.SendMessage("FireRushColor",SendMessageOptions.DontRequireReceiver); }
 // Same 0.55 s delay as the first 01 trail; at nominal timing this one leaves the pool about 0.078
 // s after it.
 PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(magicTrailInstance01,0.55f);magicTrailInstance01 = null;magicGlowInstance = null;
 StartCoroutine(ChargeCastFall01());
 ChargeCastFall02();
// The second cycle repeats the first cycle's waits and prefab order exactly. A timing change to
// one cycle has to be copied into all three to keep them matching.
yield return new WaitForSeconds(0.0195f);
if( thisAnimTrans.localScale.x > 0){ magicTrailInstance03 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(fireMagicTrail03Prefab,thisTransform.position +  new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0)); magicTrailInstance03.localScale =  new Vector3(1,magicTrailInstance03.localScale.y,magicTrailInstance03.localScale.z ); magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab,thisTransform.position +  new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0)); if( magicGlowInstance != null )
 magicGlowInstance.SendMessage("FireRushColor",SendMessageOptions.DontRequireReceiver); }
 else{ magicTrailInstance03 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(fireMagicTrail03Prefab,thisTransform.position +  new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0)); magicTrailInstance03.localScale =  new Vector3(-1,magicTrailInstance03.localScale.y,magicTrailInstance03.localScale.z ); magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab,thisTransform.position +  new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0)); if( magicGlowInstance != null )
 magicGlowInstance.SendMessage("FireRushColor",SendMessageOptions.DontRequireReceiver); }
 PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(magicTrailInstance03,0.7f);magicTrailInstance03 = null;magicGlowInstance = null;
yield return new WaitForSeconds(0.0195f);
// Trail 02 of the second cycle, at about 0.117 s nominal (0.078 + 0.039).
if( thisAnimTrans.localScale.x > 0){ magicTrailInstance02 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(fireMagicTrail02Prefab,thisTransform.position +  new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0)); magicTrailInstance02.localScale =  new Vector3(1,magicTrailInstance02.localScale.y,magicTrailInstance02.localScale.z ); magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab,thisTransform.position +  new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0)); if( magicGlowInstance != null )
 magicGlowInstance.SendMessage("FireRushColor",SendMessageOptions.DontRequireReceiver); }
 else{ magicTrailInstance02 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(fireMagicTrail02Prefab,thisTransform.position +  new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0)); magicTrailInstance02.localScale =  new Vector3(-1,magicTrailInstance02.localScale.y,magicTrailInstance02.localScale.z ); magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab,thisTransform.position +  new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0)); if( magicGlowInstance != null )
 magicGlowInstance.SendMessage("FireRushColor",SendMessageOptions.DontRequireReceiver); }
 PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(magicTrailInstance02,0.6f);magicTrailInstance02 = null;magicGlowInstance = null;
 StartCoroutine(ChargeCastFall01());
 ChargeCastFall02();
yield return new WaitForSeconds(0.039f);
// Fourth step of the second cycle, at about 0.156 s; the third cycle's 01 step follows in the same
// frame.
if( thisAnimTrans.localScale.x > 0){ magicTrailInstance03 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(fireMagicTrail03Prefab,thisTransform.position +  new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0)); magicTrailInstance03.localScale =  new Vector3(1,magicTrailInstance03.localScale.y,magicTrailInstance03.localScale.z ); magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab,thisTransform.position +  new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0)); if( magicGlowInstance != null )
 magicGlowInstance.SendMessage("FireRushColor",SendMessageOptions.DontRequireReceiver); }
 else{ magicTrailInstance03 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(fireMagicTrail03Prefab,thisTransform.position +  new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0)); magicTrailInstance03.localScale =  new Vector3(-1,magicTrailInstance03.localScale.y,magicTrailInstance03.localScale.z ); magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab,thisTransform.position +  new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0)); if( magicGlowInstance != null )
 magicGlowInstance.SendMessage("FireRushColor",SendMessageOptions.DontRequireReceiver); }
 PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(magicTrailInstance03,0.7f);magicTrailInstance03 = null;magicGlowInstance = null;
 StartCoroutine(ChargeCastFall01());
 ChargeCastFall02();
// Third and last cycle starts here, in the same frame as the step above.
if( thisAnimTrans.localScale.x > 0){ magicTrailInstance01 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(fireMagicTrail01Prefab,thisTransform.position +  new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0)); magicTrailInstance01.localScale =  new Vector3(1,magicTrailInstance01.localScale.y,magicTrailInstance01.localScale.z ); magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab,thisTransform.position +  new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0)); if( magicGlowInstance != null )
 magicGlowInstance.SendMessage("FireRushColor",SendMessageOptions.DontRequireReceiver); }
 else{ magicTrailInstance01 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(fireMagicTrail01Prefab,thisTransform.position +  new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0)); magicTrailInstance01.localScale =  new Vector3(-1,magicTrailInstance01.localScale.y,magicTrailInstance01.localScale.z ); magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab,thisTransform.position +  new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0)); if( magicGlowInstance != null )
 magicGlowInstance.SendMessage("FireRushColor",SendMessageOptions.DontRequireReceiver); }
 PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(magicTrailInstance01,0.55f);magicTrailInstance01 = null;magicGlowInstance = null;
 StartCoroutine(ChargeCastFall01());
 ChargeCastFall02();
// Short wait of the third cycle; the next trail 03 spawns at about 0.1755 s nominal.
yield return new WaitForSeconds(0.0195f);
if( thisAnimTrans.localScale.x > 0){ magicTrailInstance03 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(fireMagicTrail03Prefab,thisTransform.position +  new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0)); magicTrailInstance03.localScale =  new Vector3(1,magicTrailInstance03.localScale.y,magicTrailInstance03.localScale.z ); magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab,thisTransform.position +  new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0)); if( magicGlowInstance != null )
 magicGlowInstance.SendMessage("FireRushColor",SendMessageOptions.DontRequireReceiver); }
 else{ magicTrailInstance03 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(fireMagicTrail03Prefab,thisTransform.position +  new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0)); magicTrailInstance03.localScale =  new Vector3(-1,magicTrailInstance03.localScale.y,magicTrailInstance03.localScale.z ); magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab,thisTransform.position +  new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0)); if( magicGlowInstance != null )
 magicGlowInstance.SendMessage("FireRushColor",SendMessageOptions.DontRequireReceiver); }
 PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(magicTrailInstance03,0.7f);magicTrailInstance03 = null;magicGlowInstance = null;
yield return new WaitForSeconds(0.0195f);
// Trail 02 of the third cycle, at about 0.195 s nominal.
if( thisAnimTrans.localScale.x > 0){ magicTrailInstance02 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(fireMagicTrail02Prefab,thisTransform.position +  new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0)); magicTrailInstance02.localScale =  new Vector3(1,magicTrailInstance02.localScale.y,magicTrailInstance02.localScale.z ); magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab,thisTransform.position +  new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0)); if( magicGlowInstance != null )
 magicGlowInstance.SendMessage("FireRushColor",SendMessageOptions.DontRequireReceiver); }
 else{ magicTrailInstance02 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(fireMagicTrail02Prefab,thisTransform.position +  new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0)); magicTrailInstance02.localScale =  new Vector3(-1,magicTrailInstance02.localScale.y,magicTrailInstance02.localScale.z ); magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab,thisTransform.position +  new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0)); if( magicGlowInstance != null )
 magicGlowInstance.SendMessage("FireRushColor",SendMessageOptions.DontRequireReceiver); }
 PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(magicTrailInstance02,0.6f);magicTrailInstance02 = null;magicGlowInstance = null;
 StartCoroutine(ChargeCastFall01());
 ChargeCastFall02();
// Final wait; only one more step runs after it, at about 0.234 s.
yield return new WaitForSeconds(0.039f);
// Final effect step. No yield follows, so the coroutine ends in this frame after the
// ChargeCastFall pair, and the last trail is due back in the pool 0.7 s later.
if( thisAnimTrans.localScale.x > 0){ magicTrailInstance03 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(fireMagicTrail03Prefab,thisTransform.position +  new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0)); magicTrailInstance03.localScale =  new Vector3(1,magicTrailInstance03.localScale.y,magicTrailInstance03.localScale.z ); magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab,thisTransform.position +  new Vector3(0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0)); if( magicGlowInstance != null )
 magicGlowInstance.SendMessage("FireRushColor",SendMessageOptions.DontRequireReceiver); }
 else{ magicTrailInstance03 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(fireMagicTrail03Prefab,thisTransform.position +  new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(0, 0, 0)); magicTrailInstance03.localScale =  new Vector3(-1,magicTrailInstance03.localScale.y,magicTrailInstance03.localScale.z ); magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab,thisTransform.position +  new Vector3(-0.06f, 0.1f, 0), Quaternion.Euler(35, 0, 0)); if( magicGlowInstance != null )
 magicGlowInstance.SendMessage("FireRushColor",SendMessageOptions.DontRequireReceiver); }
 PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(magicTrailInstance03,0.7f);magicTrailInstance03 = null;magicGlowInstance = null;
 // Ninth and last ChargeCastFall pair.
 StartCoroutine(ChargeCastFall01());
 ChargeCastFall02();
	}
}

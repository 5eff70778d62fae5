/*
 * Spawns pooled visual effects around this object when a power or magic potion is applied.
 * PowerPotion or MagicPotion restart a two-second burst coroutine and a thirty-second mode
 * coroutine, then show a text popup that despawns after 2.5 seconds. Update reads the flags those
 * coroutines set: it spawns sparks and glows while a burst runs and fades their alpha, and it
 * spawns rays while a mode and its matching ray window are both on. The power and magic bursts
 * share the same three timers, so each potion cancels the other side's burst and mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class ItemEfxLogic : MonoBehaviour
{
	
	public virtual void OnDestroy ()
	{
		thisTrans = null;
		levelUpParPrefab = null;
		levelUpParInstance = null;
		levelUpParInstance02 = null;
		levelUpParInstance03 = null;
		levelUpEffortPrefab = null;
		levelUpEffortInstance = null;
		levelUpEffortInstance02 = null;
		levelUpEffortInstance03 = null;
		levelUpRayPrefab = null;
		levelUpRayInstance = null;
		magicGlowPrefab = null;
		magicGlowInstance = null;
		powerTextPrefab = null;
		powerTextInstance = null;
		magicTextPrefab = null;
		magicTextInstance = null;
		powerRayPrefab = null;
		powerRayInstance = null;
		magicRayPrefab = null;
		magicRayInstance = null;
	}
	
	/// <summary>
	/// Caches the Transform once, because every spawn position is computed from it.
	/// </summary>
	public virtual void Awake ()
	{
		thisTrans = (Transform)this.GetComponent(typeof(Transform));
	}
	
	public virtual void Start ()
	{
		// All eight prefabs come from the "PublicPool" pool. Both the pool and each named prefab
		// must exist before Start runs.
		levelUpParPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["LevelUpPar"];
		levelUpEffortPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["LevelUpEffort"];
		levelUpRayPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["LevelUpRay"];
		magicGlowPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["MagicGlow"];
		powerRayPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["PowerRay"];
		magicRayPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["MagicRay"];
		powerTextPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["PowerText"];
		magicTextPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["MagicText"];
	}
	
	public virtual void Update ()
	{
		// Over the two-second burst the fades work out like this: par alpha goes from 0.8 to 0.2
		// at 0.3 per second, glow alpha from 0.6 to 0.3 at 0.15 per second, and effort alpha from
		// 0.6 to 0.0.
		if ( spawnPowerEfx ) {
		    this.PowerEfx ();
		    powerParAlpha -= UnityEngine.Time.deltaTime * 0.3f;
		    powerGlowAlpha -= UnityEngine.Time.deltaTime * 0.15f;
		    powerEffortAlpha -= UnityEngine.Time.deltaTime * 0.3f;
		}
		if ( spawnMagicEfx ) {
		    this.MagicEfx ();
		    magicParAlpha -= UnityEngine.Time.deltaTime * 0.3f;
		    magicGlowAlpha -= UnityEngine.Time.deltaTime * 0.15f;
		    magicEffortAlpha -= UnityEngine.Time.deltaTime * 0.3f;
		}
		
		// Rays need both flags: the thirty-second mode and the one-second ray window.
		if ( this.powerMode && this.canPowerRay ) this.PowerRay ();
		
		if ( this.magicMode && this.canMagicRay ) this.MagicRay ();
	}
	
	/// <summary>
	/// Resets the burst alphas, so calling this again restarts the fade from full strength. The
	/// flag clears after two seconds unless the coroutine is stopped first.
	/// </summary>
	public virtual IEnumerator SpawnPowerEfx ()
	{
		powerParAlpha = 0.8f;
		powerEffortAlpha = 0.6f;
		powerGlowAlpha = 0.6f;
		spawnPowerEfx = true;
		yield return new UnityEngine.WaitForSeconds((float)2);
		spawnPowerEfx = false;
	}
	
	public virtual void PowerEfx ()
	{
		// The three timers build up between spawns. Each one is compared with a new random
		// threshold every frame, so spawns come at irregular gaps of roughly 0.1 to 0.15 seconds,
		// or 0.08 to 0.1 seconds for the glow.
		time += UnityEngine.Time.deltaTime;
		time02 += UnityEngine.Time.deltaTime;
		time03 += UnityEngine.Time.deltaTime;
		if ( !( time < UnityEngine.Random.Range ( 0.1f , 0.15f ) ) ) {
			// Spawns at a fixed offset below and behind the object, with a random roll around Z.
			// The alpha is set through SendMessage, so a prefab without a SetAlpha receiver is not
			// an error.
			levelUpEffortInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(levelUpEffortPrefab , thisTrans.position + new UnityEngine.Vector3((float)0, -0.05f, 0.1f)  , UnityEngine.Quaternion.Euler( 35 , (float)0 , UnityEngine.Random.Range (55 , -55 )));
			if ( levelUpEffortInstance != null ) levelUpEffortInstance.gameObject.SendMessage("SetAlpha", powerEffortAlpha, SendMessageOptions.DontRequireReceiver);
		    time = 0;
		}
		
		
		if ( !( time02 < UnityEngine.Random.Range ( 0.1f , 0.15f ) ) ) {
			levelUpEffortInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(levelUpEffortPrefab , thisTrans.position + new UnityEngine.Vector3((float)0, -0.05f, 0.1f)  , UnityEngine.Quaternion.Euler( 35 , (float)0 , UnityEngine.Random.Range (55 , -55 )));
			if ( levelUpEffortInstance != null ) levelUpEffortInstance.gameObject.SendMessage("SetAlpha", powerEffortAlpha, SendMessageOptions.DontRequireReceiver);
		    time02 = 0;
		}
		
		if ( !( time03 < UnityEngine.Random.Range ( 0.08f , 0.1f ) ) ) {
			// Places the glow at a random spot slightly above the object and tints it red. The
			// magic path does the same with blue.
			magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab , new UnityEngine.Vector3( thisTrans.position.x + UnityEngine.Random.Range(0.1f,-0.1f) , thisTrans.position.y + UnityEngine.Random.Range (0.14f, 0.2f)  , thisTrans.position.z - 0.05f ) , UnityEngine.Quaternion.Euler( 35 , (float)0 , (float)0 ));
			 
			if ( magicGlowInstance != null ) {
			    magicGlowInstance.SendMessage("RedColor", SendMessageOptions.DontRequireReceiver );
			    magicGlowInstance.gameObject.SendMessage("SetAlpha", powerGlowAlpha, SendMessageOptions.DontRequireReceiver);
			}
		    time03 = 0;
		}
	}
	
	public virtual IEnumerator SpawnMagicEfx ()
	{
		magicParAlpha = 0.8f;
		magicEffortAlpha = 0.6f;
		magicGlowAlpha = 0.6f;
		spawnMagicEfx = true;
		yield return new UnityEngine.WaitForSeconds((float)2);
		spawnMagicEfx = false;
	}
	
	/// <summary>
	/// Mirrors PowerEfx but uses the magic alphas and a blue glow. Both methods advance time,
	/// time02 and time03, so only one burst should run at a time.
	/// </summary>
	public virtual void MagicEfx ()
	{
		time += UnityEngine.Time.deltaTime;
		time02 += UnityEngine.Time.deltaTime;
		time03 += UnityEngine.Time.deltaTime;
		if ( !( time < UnityEngine.Random.Range ( 0.1f , 0.15f ) ) ) {
			levelUpEffortInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(levelUpEffortPrefab , thisTrans.position + new UnityEngine.Vector3((float)0, -0.05f, 0.1f)  , UnityEngine.Quaternion.Euler( 35 , (float)0 , UnityEngine.Random.Range (55 , -55 )));
			if ( levelUpEffortInstance != null ) levelUpEffortInstance.gameObject.SendMessage("SetAlpha", magicEffortAlpha, SendMessageOptions.DontRequireReceiver);
		    time = 0;
		}
		
		
		if ( !( time02 < UnityEngine.Random.Range ( 0.1f , 0.15f ) ) ) {
			levelUpEffortInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(levelUpEffortPrefab , thisTrans.position + new UnityEngine.Vector3((float)0, -0.05f, 0.1f)  , UnityEngine.Quaternion.Euler( 35 , (float)0 , UnityEngine.Random.Range (55 , -55 )));
			if ( levelUpEffortInstance != null ) levelUpEffortInstance.gameObject.SendMessage("SetAlpha", magicEffortAlpha, SendMessageOptions.DontRequireReceiver);
		    time02 = 0;
		}
		
		if ( !( time03 < UnityEngine.Random.Range ( 0.08f , 0.1f ) ) ) {
			magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab , new UnityEngine.Vector3( thisTrans.position.x + UnityEngine.Random.Range(0.1f,-0.1f) , thisTrans.position.y + UnityEngine.Random.Range (0.14f, 0.2f)  , thisTrans.position.z - 0.05f ) , UnityEngine.Quaternion.Euler( 35 , (float)0 , (float)0 ));
			 
			if ( magicGlowInstance != null ) {
			    magicGlowInstance.SendMessage("BlueColor", SendMessageOptions.DontRequireReceiver );
			    magicGlowInstance.gameObject.SendMessage("SetAlpha", magicGlowAlpha, SendMessageOptions.DontRequireReceiver);
			}
		    time03 = 0;
		}
	}
	
	/// <summary>
	/// Holds powerMode on for thirty seconds. PowerPotion restarts it, which resets the thirty
	/// seconds.
	/// </summary>
	public virtual IEnumerator PowerMode ()
	{
		powerRayAlpha = 0.8f;
		powerMode = true;
		yield return new UnityEngine.WaitForSeconds((float)30);
		powerMode = false;
	}
	
	public virtual void PowerRay ()
	{
	    // time04 is reset only after a successful spawn. When the new X offset lands within 0.015
	    // of the previous one, the early return keeps the timer running, and the next frame tries
	    // again with a fresh offset.
	    time04 += UnityEngine.Time.deltaTime;
		if ( !( time04 < UnityEngine.Random.Range ( 0.1f , 0.15f ) ) ) {
		
			var rayX = UnityEngine.Random.Range (0.06f, -0.06f );
		    if ( UnityEngine.Mathf.Abs( rayX - oldRayX ) < 0.015f ) return;
		    
		    oldRayX = rayX;
		    powerRayInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(powerRayPrefab , new UnityEngine.Vector3( thisTrans.position.x + rayX , thisTrans.position.y + 0.05f  , thisTrans.position.z - 0.02f ) , UnityEngine.Quaternion.Euler( 35 , (float)0 , (float)0 ));
			if ( powerRayInstance != null ) powerRayInstance.gameObject.SendMessage("SetAlpha", powerRayAlpha, SendMessageOptions.DontRequireReceiver);
		    time04 = 0;
		}
	}
	
	/// <summary>
	/// Opens a one-second window in which PowerRay can fire, as long as powerMode is also set.
	/// </summary>
	public virtual IEnumerator CanPowerRay ()
	{
		canPowerRay = true;
		yield return new UnityEngine.WaitForSeconds((float)1);
		canPowerRay = false;
	}
	
	public virtual IEnumerator MagicMode ()
	{
		magicRayAlpha = 0.8f;
		magicMode = true;
		yield return new UnityEngine.WaitForSeconds((float)30);
		magicMode = false;
	}
	
	public virtual void MagicRay ()
	{
	    // Uses its own timer and its own last X offset, so magic rays are spaced apart from
	    // earlier magic rays and not from power rays.
	    time05 += UnityEngine.Time.deltaTime;
		if ( !( time05 < UnityEngine.Random.Range ( 0.1f , 0.15f ) ) ) {
		
			var rayX = UnityEngine.Random.Range (0.06f, -0.06f );
		    if ( UnityEngine.Mathf.Abs( rayX - oldRayX02 ) < 0.015f ) return;
		    
		    oldRayX02 = rayX;
		    magicRayInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicRayPrefab , new UnityEngine.Vector3( thisTrans.position.x + rayX , thisTrans.position.y + 0.05f  , thisTrans.position.z - 0.02f ) , UnityEngine.Quaternion.Euler( 35 , (float)0 , (float)0 ));
			if ( magicRayInstance != null ) magicRayInstance.gameObject.SendMessage("SetAlpha", magicRayAlpha, SendMessageOptions.DontRequireReceiver);
		    time05 = 0;
		}
	}
	
	public virtual IEnumerator CanMagicRay ()
	{
		canMagicRay = true;
		yield return new UnityEngine.WaitForSeconds((float)1);
		canMagicRay = false;
	}
	
	/// <summary>
	/// Presetting the timers to 0.1 makes the first spawn come almost at once. For example, 0.1
	/// plus a frame of 0.02 gives 0.12, which passes a threshold rolled at 0.11. StopCoroutine by
	/// name only stops coroutines started by name, which is why every start here uses a string.
	/// </summary>
	public virtual void PowerPotion ()
	{
		time = 0.1f;
		time02 = 0.1f;
		time03 = 0.1f;
		StopCoroutine ( "SpawnMagicEfx" );
		spawnMagicEfx = false;
		StopCoroutine ( "SpawnPowerEfx" );
		StartCoroutine ( "SpawnPowerEfx" );
		StopCoroutine ( "PowerMode" );
		StartCoroutine ( "PowerMode" );
		// The text is parented to this Transform, so it follows the object until the pool despawns
		// it 2.5 seconds later.
		powerTextInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(powerTextPrefab , thisTrans.position + new UnityEngine.Vector3((float)0, 0.222f, 0.1f) , UnityEngine.Quaternion.Euler( 35 , (float)0 , (float)0 ) , thisTrans);
		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn( powerTextInstance , 2.5f);
		StopCoroutine ( "MagicMode" );
		// Ends magic mode at once, so only power rays can fire from here on.
		magicMode = false;
	}
	
	public virtual void MagicPotion ()
	{
		time = 0.1f;
		time02 = 0.1f;
		time03 = 0.1f;
		StopCoroutine ( "SpawnPowerEfx" );
		spawnPowerEfx = false;
		StopCoroutine ( "SpawnMagicEfx" );
		StartCoroutine ( "SpawnMagicEfx" );
		StopCoroutine ( "MagicMode" );
		StartCoroutine ( "MagicMode" );
		magicTextInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicTextPrefab , thisTrans.position + new UnityEngine.Vector3((float)0, 0.222f, 0.1f) , UnityEngine.Quaternion.Euler( 35 , (float)0 , (float)0 ) , thisTrans);
		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn( magicTextInstance , 2.5f);
		StopCoroutine ( "PowerMode" );
		powerMode = false;
	}
	
	public virtual void Main ()
	{
	}
	
	public ItemEfxLogic () : base()
	{
	}
	/// <summary>
	/// Shared spawn timers for the effort and glow bursts, used by both PowerEfx and MagicEfx.
	/// </summary>
	internal System.Single time;
	
	internal System.Single time02;
	
	internal System.Single time03;
	
	internal Boolean spawnPowerEfx;
	
	internal Boolean spawnMagicEfx;
	
	/// <summary>
	/// Alpha passed to spawned effects. Update lowers it during a burst, and SpawnPowerEfx or
	/// SpawnMagicEfx set it again.
	/// </summary>
	internal System.Single powerParAlpha;
	
	internal System.Single powerGlowAlpha;
	
	internal System.Single powerEffortAlpha;
	
	internal System.Single magicParAlpha;
	
	internal System.Single magicGlowAlpha;
	
	internal System.Single magicEffortAlpha;
	
	internal Transform powerTextPrefab;
	
	internal Transform powerTextInstance;
	
	internal Transform magicTextPrefab;
	
	internal Transform magicTextInstance;
	
	internal Transform powerRayPrefab;
	
	internal Transform powerRayInstance;
	
	/// <summary>
	/// Set for thirty seconds by PowerMode. PowerPotion starts it and MagicPotion clears it.
	/// </summary>
	public Boolean powerMode;
	
	internal System.Single powerRayAlpha;
	
	internal System.Single time04;
	
	/// <summary>
	/// X offset of the last power ray, kept so the next ray is not placed almost on top of it.
	/// </summary>
	internal System.Single oldRayX;
	
	internal Boolean canPowerRay;
	
	internal Transform magicRayPrefab;
	
	internal Transform magicRayInstance;
	
	public Boolean magicMode;
	
	internal System.Single magicRayAlpha;
	
	internal System.Single time05;
	
	internal System.Single oldRayX02;
	
	internal Boolean canMagicRay;
	
	/// <summary>
	/// Cached in Awake and used as the anchor for every spawn position.
	/// </summary>
	internal Transform thisTrans;
	
	internal Transform levelUpParPrefab;
	
	internal Transform levelUpParInstance;
	
	internal Transform levelUpParInstance02;
	
	internal Transform levelUpParInstance03;
	
	internal Transform levelUpEffortPrefab;
	
	internal Transform levelUpEffortInstance;
	
	internal Transform levelUpEffortInstance02;
	
	internal Transform levelUpEffortInstance03;
	
	internal Transform levelUpRayPrefab;
	
	internal Transform levelUpRayInstance;
	
	internal Transform magicGlowPrefab;
	
	internal Transform magicGlowInstance;
}

/*
 * Plays a pooled ice-stone break effect. When spawned it picks one of three stone sprites, plays a
 * shake, and puts smoke and a glow around itself. After one second it spawns a smoke puff and
 * eight ice pieces, then returns itself to the pool. Prefabs are looked up by name from the
 * "PrePool" and "PublicPool" pools, first in Start and again in OnSpawned when they have been
 * cleared. OnDespawned and OnDestroy drop the cached prefab and instance references.
 */
using System;
using System.Collections;
using UnityEngine;
using PathologicalGames;

[Serializable]
public class IceStoneBreak : MonoBehaviour
{
	/* This a object effort's script */
	
	private Animation thisAnim;
	/// <summary>
	/// Cached in Awake; every spawn position in this class is an offset from its position.
	/// </summary>
	private Transform thisTrans;
	
	private Transform icePiecePrefab;		//ice piece big pool's prefabs
	private Transform icePieceInstance;		//ice piece big pool's instance
	private Transform iceSmallPiecePrefab;		//ice piece small pool's prefabs
	private Transform iceSmallPieceInstance;		//ice piece small pool's instance
	private Transform novaSmokePrefab;		//nova smoke pool's prefabs
	private Transform novaSmokeInstance;		//nova smoke pool's instance
	private Transform magicGlowPrefab;		//Magic Glow pool's prefabs
	private Transform magicGlowInstance;		//MagicGlow pool's instance
	private Transform breakItemSmokePrefab;
	private Transform breakItemSmokeInstance;
	
	public tk2dSprite thisSprite;
	
	public virtual void  Awake (){
			
			thisAnim = (Animation) GetComponent(typeof(Animation));		//Get "thisAnim" Component
			thisTrans = (Transform) GetComponent(typeof(Transform));	//Get "thisTrans" Component
	}
	
	// Use this for initialization
	public virtual void  Start (){
	
			// Lookups are by pool name and prefab name, so renaming an entry in either pool
			// affects this effect.
			icePiecePrefab = PoolManager.Pools["PrePool"].prefabs["IcePieceBig"];
			iceSmallPiecePrefab = PoolManager.Pools["PrePool"].prefabs["IcePiece"];
			novaSmokePrefab = PoolManager.Pools["PublicPool"].prefabs["NovaSmoke"];
			magicGlowPrefab = PoolManager.Pools["PublicPool"].prefabs["MagicGlow"];			//MagicGlowPrefab
			breakItemSmokePrefab = PoolManager.Pools["PublicPool"].prefabs["BreakItemSmoke"];
			
			// Set here, so each later play of the shake runs at 1.5 times its authored speed.
			thisAnim["IceShake"].speed = 1.5f;
	
	}
	
	// Update is called once per frame
	public virtual void  Update (){

	}
	
	public virtual IEnumerator  OnSpawned (){
		
			// Start runs once per object, while OnDespawned clears the two ice-piece prefabs, so a
			// reused instance reloads them here before spawning.
			if(icePiecePrefab==null)
			icePiecePrefab = PoolManager.Pools["PrePool"].prefabs["IcePieceBig"];
			
			if(iceSmallPiecePrefab==null)
			iceSmallPiecePrefab = PoolManager.Pools["PrePool"].prefabs["IcePiece"];
			
			if(novaSmokePrefab == null)
			novaSmokePrefab = PoolManager.Pools["PublicPool"].prefabs["NovaSmoke"];
			
			if(magicGlowPrefab == null)
			magicGlowPrefab = PoolManager.Pools["PublicPool"].prefabs["MagicGlow"];
			
			// The int overload excludes the upper bound, so ran is 1, 2 or 3 and exactly one of
			// the three sprite names below is chosen.
			int ran = UnityEngine.Random.Range(1,4);
			if(ran==1)
			thisSprite.spriteId = thisSprite.GetSpriteIdByName("IceStone02");
			
			if(ran==2)
			thisSprite.spriteId = thisSprite.GetSpriteIdByName("IceStone02_2");
			
			if(ran==3)
			thisSprite.spriteId = thisSprite.GetSpriteIdByName("IceStone02_3");
						
			thisAnim.Play("IceShake");
			// The smoke sits just below and slightly forward of the stone, is scaled to 1.2 and is
			// queued to go back to the pool after half a second.
			novaSmokeInstance = PoolManager.Pools["PublicPool"].Spawn(novaSmokePrefab, thisTrans.position + new Vector3(0f,-0.0258f,0.0263539f), Quaternion.Euler(0f, 0f, 0f));
			if(novaSmokeInstance!=null)
			novaSmokeInstance.localScale = new Vector3(1.2f,1.2f,1.2f);
			PoolManager.Pools["PublicPool"].Despawn(novaSmokeInstance, 0.5f);
			
			// The glow is raised 0.04 and tilted 35 degrees about x; the IceColor02 message is
			// ignored if no component on it handles that message.
			magicGlowInstance = PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab,new Vector3(thisTrans.position.x,thisTrans.position.y+0.04f,thisTrans.position.z),Quaternion.Euler(35,0,0));
			if(magicGlowInstance!=null)
			magicGlowInstance.SendMessage("IceColor02",SendMessageOptions.DontRequireReceiver);
									
			// The shake and glow get one second before the stone breaks apart.
			yield return new WaitForSeconds(1f);
			IceSmoke();
			
			// Four big pieces land within 0.12 either side of the stone and up to 0.4 above it;
			// the field keeps only the last one spawned.
			icePieceInstance = PoolManager.Pools["PrePool"].Spawn(icePiecePrefab, new Vector3(thisTrans.position.x+UnityEngine.Random.Range(-0.12f,0.12f),thisTrans.position.y+UnityEngine.Random.Range(0f,0.4f),thisTrans.position.z), Quaternion.Euler(0f, 0f, 0f));
			icePieceInstance = PoolManager.Pools["PrePool"].Spawn(icePiecePrefab, new Vector3(thisTrans.position.x+UnityEngine.Random.Range(-0.12f,0.12f),thisTrans.position.y+UnityEngine.Random.Range(0f,0.4f),thisTrans.position.z), Quaternion.Euler(0f, 0f, 0f));
			icePieceInstance = PoolManager.Pools["PrePool"].Spawn(icePiecePrefab, new Vector3(thisTrans.position.x+UnityEngine.Random.Range(-0.12f,0.12f),thisTrans.position.y+UnityEngine.Random.Range(0f,0.4f),thisTrans.position.z), Quaternion.Euler(0f, 0f, 0f));
			icePieceInstance = PoolManager.Pools["PrePool"].Spawn(icePiecePrefab, new Vector3(thisTrans.position.x+UnityEngine.Random.Range(-0.12f,0.12f),thisTrans.position.y+UnityEngine.Random.Range(0f,0.4f),thisTrans.position.z), Quaternion.Euler(0f, 0f, 0f));
			// Four small pieces use the same sideways spread but reach only up to 0.3 above the
			// stone.
			iceSmallPieceInstance = PoolManager.Pools["PrePool"].Spawn(iceSmallPiecePrefab, new Vector3(thisTrans.position.x+UnityEngine.Random.Range(-0.12f,0.12f),thisTrans.position.y+UnityEngine.Random.Range(0f,0.3f),thisTrans.position.z), Quaternion.Euler(0f, 0f, 0f));
			iceSmallPieceInstance = PoolManager.Pools["PrePool"].Spawn(iceSmallPiecePrefab, new Vector3(thisTrans.position.x+UnityEngine.Random.Range(-0.12f,0.12f),thisTrans.position.y+UnityEngine.Random.Range(0f,0.3f),thisTrans.position.z), Quaternion.Euler(0f, 0f, 0f));
			iceSmallPieceInstance = PoolManager.Pools["PrePool"].Spawn(iceSmallPiecePrefab, new Vector3(thisTrans.position.x+UnityEngine.Random.Range(-0.12f,0.12f),thisTrans.position.y+UnityEngine.Random.Range(0f,0.3f),thisTrans.position.z), Quaternion.Euler(0f, 0f, 0f));
			iceSmallPieceInstance = PoolManager.Pools["PrePool"].Spawn(iceSmallPiecePrefab, new Vector3(thisTrans.position.x+UnityEngine.Random.Range(-0.12f,0.12f),thisTrans.position.y+UnityEngine.Random.Range(0f,0.3f),thisTrans.position.z), Quaternion.Euler(0f, 0f, 0f));
			// The stone returns itself to PublicPool once all pieces exist, which triggers
			// OnDespawned to clear references for the next use.
			PoolManager.Pools["PublicPool"].Despawn(thisTrans);
	}
	
	public virtual void  IceSmoke (){

		
			// One smoke puff is placed 0.068 to 0.15 above the stone and 0.044 forward, with the
			// same 35 degree tilt as the glow.
			breakItemSmokeInstance = PoolManager.Pools["PublicPool"].Spawn(breakItemSmokePrefab, new Vector3(thisTrans.position.x,thisTrans.position.y+UnityEngine.Random.Range(0.068f,0.15f),thisTrans.position.z+0.044f), Quaternion.Euler(35f, 0f, 0f));
			breakItemSmokeInstance.gameObject.SendMessage("Ice",SendMessageOptions.DontRequireReceiver);
			
			
			// With roughly even odds the x scale is negated, mirroring the puff so repeated breaks
			// differ; its size is 0.0011 either way.
			float anRan = UnityEngine.Random.value;
			if(anRan > 0.5f)			
			breakItemSmokeInstance.localScale = new Vector3(0.0011f,0.0011f,0.0011f);
			
			else
			breakItemSmokeInstance.localScale = new Vector3(-0.0011f,0.0011f,0.0011f);
	}
	
	public virtual void  OnDespawned (){
			// Clears the ice-piece prefabs so OnSpawned fetches them again; the smoke and glow
			// prefabs stay set across reuse.
			icePiecePrefab = null;
			iceSmallPiecePrefab = null;
			icePieceInstance = null;
			iceSmallPieceInstance = null;
			novaSmokeInstance = null;
			magicGlowInstance = null;
	}

	public virtual void  OnDestroy (){
			// Drops the cached prefab and instance references when the object is destroyed.
			icePiecePrefab = null;
			icePieceInstance = null;
			iceSmallPiecePrefab = null;
			iceSmallPieceInstance = null;
			novaSmokePrefab = null;
			novaSmokeInstance = null;
			magicGlowPrefab = null;
			magicGlowInstance = null;
			
	}
}

/*
 * Plays the ice-break effect left where an ice block landed. On each spawn it shakes and puffs
 * smoke and a glow, then after one second scatters ice fragments and returns itself to PublicPool.
 * Start and OnSpawned fetch the same prefabs from the PrePool and PublicPool pools. OnSpawned
 * refetches any prefabs that OnDespawned cleared, so they are set again before each sequence.
 * IceSmoke adds a randomly mirrored smoke puff just before the fragments appear.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class SuperIceBreak : MonoBehaviour
{
	private Animation thisAnim;
	private Transform thisTrans;
	private Transform icePiecePrefab;
	private Transform icePieceInstance;
	private Transform iceSmallPiecePrefab;
	private Transform iceSmallPieceInstance;
	private Transform novaSmokePrefab;
	private Transform novaSmokeInstance;
	private Transform magicGlowPrefab;
	private Transform magicGlowInstance;
	private Transform breakItemSmokePrefab;
	private Transform breakItemSmokeInstance;
	public tk2dSprite thisSprite;

    public new virtual void Awake()
    {
        thisAnim = (Animation)gameObject.GetComponent(typeof(Animation));
        thisTrans = (Transform)gameObject.GetComponent(typeof(Transform));
    }

    public new virtual void Start()
    {
        icePiecePrefab = PathologicalGames.PoolManager.Pools["PrePool"].prefabs["IcePieceBig"];
        iceSmallPiecePrefab = PathologicalGames.PoolManager.Pools["PrePool"].prefabs["IcePiece"];
        novaSmokePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["NovaSmoke"];
        magicGlowPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["MagicGlow"];
        breakItemSmokePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["BreakItemSmoke"];
        
        // The shake clip runs at 1.5 times its normal rate each time it plays, because the speed
        // set here stays on the clip's state.
        thisAnim["IceShake"].speed = 1.5f;
    }

    public new virtual void Update()
    {
    }

    public new virtual IEnumerator OnSpawned()
    {
        // IceSmoke's breakItemSmokePrefab is not refetched here: it comes from Start alone, and
        // OnDespawned leaves it set.
        if (icePiecePrefab == null) icePiecePrefab = PathologicalGames.PoolManager.Pools["PrePool"].prefabs["IcePieceBig"];
        if (iceSmallPiecePrefab == null) iceSmallPiecePrefab = PathologicalGames.PoolManager.Pools["PrePool"].prefabs["IcePiece"];
        if (novaSmokePrefab == null) novaSmokePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["NovaSmoke"];
        if (magicGlowPrefab == null) magicGlowPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["MagicGlow"];
        
        thisAnim.Play("IceShake");
        
        // The smoke sits 0.0258 below and about 0.026 further along z. It is enlarged to 1.2 and
        // handed back to the pool after half a second while this sequence continues.
        novaSmokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(novaSmokePrefab, (thisTrans.position + new Vector3(0, -0.0258f, 0.0263539f)), Quaternion.Euler(0, 0, 0));
        novaSmokeInstance.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(novaSmokeInstance, 0.5f);
        
        // The glow floats 0.04 above the effect, tilted 35 degrees about x. IceColor02 reaches any
        // script on it that handles that message.
        magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new Vector3(thisTrans.position.x, thisTrans.position.y + 0.04f, thisTrans.position.z), Quaternion.Euler(35, 0, 0));
        magicGlowInstance.SendMessage("IceColor02", SendMessageOptions.DontRequireReceiver);
        
        // Waits one second before the burst. WaitForSeconds follows Time.timeScale, so slow motion
        // stretches this delay.
        yield return new WaitForSeconds(1);
        
        IceSmoke();
        
        // Four big fragments land within 0.12 either side in x and up to 0.4 above. Each Spawn
        // draws new random offsets, so one might appear at x-0.05, y+0.31. Only the last instance
        // stays in the field.
        icePieceInstance = PathologicalGames.PoolManager.Pools["PrePool"].Spawn(icePiecePrefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.12f, 0.12f), thisTrans.position.y + UnityEngine.Random.Range(0, 0.4f), thisTrans.position.z), Quaternion.Euler(0, 0, 0));
        icePieceInstance = PathologicalGames.PoolManager.Pools["PrePool"].Spawn(icePiecePrefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.12f, 0.12f), thisTrans.position.y + UnityEngine.Random.Range(0, 0.4f), thisTrans.position.z), Quaternion.Euler(0, 0, 0));
        icePieceInstance = PathologicalGames.PoolManager.Pools["PrePool"].Spawn(icePiecePrefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.12f, 0.12f), thisTrans.position.y + UnityEngine.Random.Range(0, 0.4f), thisTrans.position.z), Quaternion.Euler(0, 0, 0));
        icePieceInstance = PathologicalGames.PoolManager.Pools["PrePool"].Spawn(icePiecePrefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.12f, 0.12f), thisTrans.position.y + UnityEngine.Random.Range(0, 0.4f), thisTrans.position.z), Quaternion.Euler(0, 0, 0));
        
        // The four small fragments use the same x spread but rise at most 0.3.
        iceSmallPieceInstance = PathologicalGames.PoolManager.Pools["PrePool"].Spawn(iceSmallPiecePrefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.12f, 0.12f), thisTrans.position.y + UnityEngine.Random.Range(0, 0.3f), thisTrans.position.z), Quaternion.Euler(0, 0, 0));
        iceSmallPieceInstance = PathologicalGames.PoolManager.Pools["PrePool"].Spawn(iceSmallPiecePrefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.12f, 0.12f), thisTrans.position.y + UnityEngine.Random.Range(0, 0.3f), thisTrans.position.z), Quaternion.Euler(0, 0, 0));
        iceSmallPieceInstance = PathologicalGames.PoolManager.Pools["PrePool"].Spawn(iceSmallPiecePrefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.12f, 0.12f), thisTrans.position.y + UnityEngine.Random.Range(0, 0.3f), thisTrans.position.z), Quaternion.Euler(0, 0, 0));
        iceSmallPieceInstance = PathologicalGames.PoolManager.Pools["PrePool"].Spawn(iceSmallPiecePrefab, new Vector3(thisTrans.position.x + UnityEngine.Random.Range(-0.12f, 0.12f), thisTrans.position.y + UnityEngine.Random.Range(0, 0.3f), thisTrans.position.z), Quaternion.Euler(0, 0, 0));
        
        // The effect returns itself to the pool last, after all fragments exist at its position.
        PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(thisTrans);
    }

    public new virtual void IceSmoke()
    {
        // The smoke appears between 0.068 and 0.15 above the effect and 0.044 further on z, tilted
        // 35 degrees. Any script on it that handles Ice receives that message.
        breakItemSmokeInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(breakItemSmokePrefab, new Vector3(thisTrans.position.x, thisTrans.position.y + UnityEngine.Random.Range(0.068f, 0.15f), thisTrans.position.z + 0.044f), Quaternion.Euler(35, 0, 0));
        breakItemSmokeInstance.gameObject.SendMessage("Ice", SendMessageOptions.DontRequireReceiver);
        
        float flipChance = UnityEngine.Random.value;
        
        // A value above 0.5 keeps the 0.0011 scale, while 0.5 or below makes x negative and
        // mirrors the puff, so each side comes up about half the time.
        if (!(flipChance <= 0.5)) breakItemSmokeInstance.localScale = new Vector3(0.0011f, 0.0011f, 0.0011f);
        else breakItemSmokeInstance.localScale = new Vector3(-0.0011f, 0.0011f, 0.0011f);
    }

    public new virtual void OnDespawned()
    {
        icePiecePrefab = null;
        iceSmallPiecePrefab = null;
        icePieceInstance = null;
        iceSmallPieceInstance = null;
        novaSmokeInstance = null;
        magicGlowInstance = null;
    }

    public new virtual void OnDestroy()
    {
        icePiecePrefab = null;
        iceSmallPiecePrefab = null;
        icePieceInstance = null;
        iceSmallPieceInstance = null;
        novaSmokePrefab = null;
        novaSmokeInstance = null;
        magicGlowPrefab = null;
        magicGlowInstance = null;
    }
}

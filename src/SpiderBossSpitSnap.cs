/*
 * A web blob left where a spider spit lands. Each spawn resets its look and randomly picks one of
 * two sprites and a mirroring. From the next frame on, it checks every frame whether the player is
 * within 0.08 units. A player that close is sent SnapTrue with this object. SnapTrue here hides
 * the blob and plays the shaking snap clip, and SnapFalse ends it with a web-break effect and
 * despawns it. If nothing snaps within durTime, YieldFade starts a fade that despawns the blob
 * once its alpha reaches zero.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SpiderBossSpitSnap : MonoBehaviour
{

	private Transform thisTrans;

	private Transform playerTrans;

	public Animation thisAnim;

	public tk2dSprite thisSprite;

	public tk2dSprite shadowSprite;

	public Renderer thisSpriteRender;

	public Renderer shadowSpriteRender;

	public GameObject snapObj;

	public Animation snapAnim;

	public float durTime;

	public float fadeSpeed;

	private bool fade;

	private bool canSnap;

	private Transform webBrokePrefab;

	private Transform webBrokeInstance;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (fade)
		{
			// Alpha drops by fadeSpeed per second, so with fadeSpeed 2 a fully opaque sprite is
			// gone after 0.5 s; only the main sprite's alpha decides the despawn.
			thisSprite.color = thisSprite.color.WithA(thisSprite.color.a - Time.deltaTime * fadeSpeed);
			shadowSprite.color = shadowSprite.color.WithA(shadowSprite.color.a - Time.deltaTime * fadeSpeed);
			if (thisSprite.color.a <= 0)
			{
				fade = false;
				PathologicalGames.PoolManager.Pools["GamePool"].Despawn(thisTrans);
			}
		}
		if (canSnap)
		{
			// Snap is sent every frame while the player stays in range and canSnap is set; only
			// SnapTrue or YieldFade clears the flag.
			if (Vector3.Distance(thisTrans.position, playerTrans.position) < 0.08f)
			{
				Snap();
			}
		}
	}

	public virtual void Snap()
	{
		playerTrans.SendMessage("SnapTrue", gameObject, SendMessageOptions.DontRequireReceiver);
	}

	public virtual void SnapTrue()
	{
		fade = false;
		canSnap = false;
		// Stopping by name works because OnSpawned starts YieldFade by name; it keeps a pending
		// fade from despawning a blob that has already snapped.
		StopCoroutine("YieldFade");
		// Moves onto the player's x and z while keeping its own height.
		thisTrans.position = new Vector3(playerTrans.position.x, thisTrans.position.y, playerTrans.position.z);
		thisSpriteRender.enabled = false;
		shadowSpriteRender.enabled = false;
		snapObj.SetActiveRecursively(true);
		snapAnim.Play("SnapShake");
		snapAnim.PlayQueued("SnapShakeLoop");
	}

	public virtual void SnapFalse()
	{
		snapAnim.Stop();
		snapObj.SetActiveRecursively(false);
		// The break effect sits 0.04 above the blob at 1.2 scale and despawns itself after 0.66 s.
		webBrokeInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(webBrokePrefab, thisTrans.position + new Vector3(0,0.04f,0), Quaternion.identity);
		webBrokeInstance.localScale = new Vector3(1.2f, 1.2f, 1.2f);
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(webBrokeInstance, 0.66f);
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(thisTrans);
	}

	public virtual System.Collections.IEnumerator OnSpawned()
	{
		if ((thisTrans == null))
		{
			thisTrans = ((Transform)GetComponent(typeof(Transform)));
		}
		if ((playerTrans == null))
		{
			playerTrans = ((Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform)));
		}
		if ((webBrokePrefab == null))
		{
			webBrokePrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["WebBroke"];
		}
		// A pooled instance can come back hidden by SnapTrue or faded out, so renderers and alpha
		// are restored on every spawn.
		if (!(thisSpriteRender.enabled))
		{
			thisSpriteRender.enabled = true;
		}
		if (!(shadowSpriteRender.enabled))
		{
			shadowSpriteRender.enabled = true;
		}
		if ((thisSprite.color.a != 1))
		{
			thisSprite.color = thisSprite.color.WithA(1);
		}
		if ((shadowSprite.color.a != 1))
		{
			shadowSprite.color = shadowSprite.color.WithA(1);
		}
		// Integer Range excludes its maximum, so this is 1 or 2, an even pick; the scale pick
		// below works the same way.
		int rndSprite = UnityEngine.Random.Range(1, 3);
		if (rndSprite == 1)
		{
			thisSprite.spriteId = thisSprite.GetSpriteIdByName("SpiderBossSpit02");
		}
		else
		{
			thisSprite.spriteId = thisSprite.GetSpriteIdByName("SpiderBossSpit03");
		}

		int rndScale = UnityEngine.Random.Range(1, 3);
		if (rndScale == 1)
		{
			thisTrans.localScale = thisTrans.localScale.WithX(1);
		}
		else
		{
			thisTrans.localScale = thisTrans.localScale.WithX(-1);
		}
		thisAnim.Play("SpitShake");
		AudioController.Play("SnapOut");
		StartCoroutine("YieldFade");
		// Snapping is held off until the frame after spawning.
		yield return null;
		canSnap = true;
	}

	public virtual System.Collections.IEnumerator YieldFade()
	{
		yield return new WaitForSeconds(durTime);
		// Disabled renderers mean SnapTrue already ran, so the fade is skipped.
		if (thisSpriteRender.enabled)
		{
			canSnap = false;
			fade = true;
		}
	}

}

/*
 * Runs a loading screen. Start tints the background with one of the preset colours, waits half a
 * second and then starts loading the next scene asynchronously. Meanwhile Update spins the
 * background and keeps the hero's run animation playing.
 */
using UnityEngine;
using System.Collections;
using System;
using SmoothMoves;

[Serializable]
public class ReadyLoading : MonoBehaviour
{
	public BoneAnimation heroAnim;
	public Transform bgTrans;
	public float speed;
	public Color[] bgColor;
	private tk2dSprite bgSprite;
	
	private AsyncOperation async;
	
	public virtual void Awake()
	{
		// Caps rendering at 60 frames per second while loading.
		Application.targetFrameRate = 60;
		this.bgSprite = (tk2dSprite)((Component)this.bgTrans).gameObject.GetComponent(typeof(tk2dSprite));
	}
	
	public virtual IEnumerator Start()
	{
		// The int overload of Random.Range excludes its upper bound, so this gives 0 to 4 and
		// bgColor needs at least five entries.
		int rand = UnityEngine.Random.Range(0, 5);
		this.bgSprite.color = this.bgColor[rand];
		yield return new WaitForSeconds(0.5f);

		AsyncOperation @async;
		// The scene saved under "LoadLevel" by the map or a stage takes priority. Otherwise the named first scene loads.
		if (ES2.Exists("LoadLevel"))
		{
			@async = Application.LoadLevelAsync(ES2.Load<string>("LoadLevel"));
		}
		else
		{
			@async = Application.LoadLevelAsync("01_Arena");
		}
	}
	
	public virtual void Update()
	{
		// Rotation around the screen-facing axis, at speed degrees per second.
		this.bgTrans.Rotate(Vector3.forward, Time.deltaTime * this.speed);
		this.heroAnim.Play("Run");
	}
	
	public virtual void Main()
	{
	}
}

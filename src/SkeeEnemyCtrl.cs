/*
 * Drives a pooled enemy that slides toward negative x and falls when it reaches one of four hit
 * bars found in the scene. OnSpawned resets it for reuse, Update moves it and tests the bar
 * windows, and Fall marks it as hit. Fall does this by moving it to layer 14, which stops further
 * tests, then plays flashes, sounds and the fall animation. The enemy returns to the Enemy pool
 * once x drops to -1 or below.
 */
using UnityEngine;
using System.Collections;
using SmoothMoves;
using PathologicalGames;


[System.Serializable]
public class SkeeEnemyCtrl : MonoBehaviour
{
	private	Transform thisTrans;              // 本物体的Transform控件
	public BoneAnimation thisAnim;
	
	private Transform flashPrefab;
	private Transform flashPrefabNew;
	private Transform flashInstance;
	private Transform flashInstanceNew;
	
	/// <summary>
	/// Stays 0, so the enemy doesn't move, until MoveSpeed is called. It isn't reset on spawn, so a
	/// value doubled by Fall carries over unless MoveSpeed sets it again.
	/// </summary>
	private float	moveSpeed = 0;
	
	private SpawnShadow spawnShadow;
	
	public Transform bar01;
	public Transform bar02;
	public Transform bar03;
	public Transform bar04;
	
	public Renderer barRender;
	
	public virtual void Awake()
	{
		// GameObject.Find returns null when no object has that name, and the GetComponent call
		// then throws, so these scene objects must exist.
		if(bar01 == null)
			bar01 = ((Transform)(GameObject.Find("HitBar01").GetComponent(typeof(Transform))));
		if(bar02 == null)
			bar02 = ((Transform)(GameObject.Find("HitBar02").GetComponent(typeof(Transform))));
		if(bar03 == null)
			bar03 = ((Transform)(GameObject.Find("HitBar03").GetComponent(typeof(Transform))));
		if(bar04 == null)
			bar04 = ((Transform)(GameObject.Find("HitBar04").GetComponent(typeof(Transform))));
		if(barRender == null)
			barRender = ((Renderer)(GameObject.Find("HitBar01Render01").GetComponent(typeof(Renderer))));
		
		thisTrans = transform;
		spawnShadow = (SpawnShadow)GetComponent(typeof(SpawnShadow));
	}
	
	public virtual void Start ()
	{		
		flashPrefab = PoolManager.Pools["PublicPool"].prefabs["AtkFlash"];
		flashPrefabNew = PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
	}
	
	public virtual void Update ()
	{			
		if(thisTrans.position.x > -1)
		{
			// Translate works in local space by default, so the leftward direction follows the
			// object's rotation.
			thisTrans.Translate(new Vector3(-1,0,0) * Time.deltaTime * moveSpeed);
		}
		else
		{			
			PoolManager.Pools["Enemy"].Despawn(thisTrans);
		}
		
		// check hit
		if(gameObject.layer != 14)
		{			
			if(thisTrans.position.x >= bar01.position.x - 0.1f)
				if(thisTrans.position.x <= bar01.position.x + 0.1f)
					if(barRender.enabled)
			{
				Fall();
				AudioController.Play("HitBar");
			}
			
			if(thisTrans.position.x >= bar02.position.x - 0.1f)
				if(thisTrans.position.x <= bar02.position.x + 0.1f)
			{
				Fall();
			}
			
			// Positions with z at or above -0.293 are tested against bar03 and those below against
			// bar04. These windows reach 0.2 past the bar in x, compared with 0.1 for the first
			// two.
			if(thisTrans.position.z >= -0.293f)
				if(thisTrans.position.x >= bar03.position.x - 0.1f)
					if(thisTrans.position.x <= bar03.position.x + 0.2f)
			{
				Fall();
				AudioController.Play("HitWood");
				AudioController.Play("HitGrass");
			}
			
			if(thisTrans.position.z < -0.293f)
				if(thisTrans.position.x >= bar04.position.x - 0.1f)
					if(thisTrans.position.x <= bar04.position.x + 0.2f)
			{
				Fall();
				AudioController.Play("HitWood");
				AudioController.Play("HitGrass");
			}
		}
	}
	
	public virtual IEnumerator OnSpawned() {
		
		// Refreshes any bar reference that is missing or whose object was destroyed, since Unity's
		// == null is true for destroyed objects.
		if(bar01 == null)
			bar01 = ((Transform)(GameObject.Find("HitBar01").GetComponent(typeof(Transform))));
		if(bar02 == null)
			bar02 = ((Transform)(GameObject.Find("HitBar02").GetComponent(typeof(Transform))));
		if(bar03 == null)
			bar03 = ((Transform)(GameObject.Find("HitBar03").GetComponent(typeof(Transform))));
		if(bar04 == null)
			bar04 = ((Transform)(GameObject.Find("HitBar04").GetComponent(typeof(Transform))));
		if(barRender == null)
			barRender = ((Renderer)(GameObject.Find("HitBar01Render01").GetComponent(typeof(Renderer))));		
		
		gameObject.layer = 9;
		
		float r = Random.value;
		
		if(r < 0.5f)
			thisAnim.Play("RunAway");
		else
			thisAnim.Play("RunAway02");
		
		float t = Random.Range(0.4f, 1f);
		
		yield return new WaitForSeconds(t);
		
		r = Random.value;
		if(r <= 0.7f)
		AudioController.Play("EnemyCry");
	}
	
	public virtual void OnDespawned()
	{
		spawnShadow.DeSpawn();		
	}

	public virtual void Fall()
	{
		gameObject.layer = 14;
		
		
		flashInstance = PoolManager.Pools["PublicPool"].Spawn(flashPrefab, thisTrans.position + new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
		
		flashInstanceNew = PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, thisTrans.position + new Vector3(0, 0.1f, 0), Quaternion.Euler(0, 0, 0));
		
		// 特效自动消失
		if(flashInstance != null)
				PoolManager.Pools["PublicPool"].Despawn(flashInstance, 0.4166667f);
		
		// 特效自动消失
		if(flashInstanceNew != null)
				PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 0.16f);		
		
		flashInstance = null;
		flashInstanceNew = null;
		
		thisAnim["Fall"].speed = Random.Range(1, 1.15f);
		
		thisAnim.Stop("RunAway");
		thisAnim.Stop("RunAway02");
		thisAnim.Play("Fall");
		
		// Example: a speed of 0.5 becomes 1, so a hit enemy slides out faster until it reaches x
		// -1 and is despawned.
		moveSpeed *= 2;
		
		AudioController.Play("Hit");
		AudioController.Play("HitFresh");
		AudioController.Play("EnemyDead");
	}
	
	public virtual void MoveSpeed(float speed)
	{
		moveSpeed = speed;
	}
}

/*
 * A pooled spit projectile. Each spawn plays its jump clip, and Move, run as a coroutine, turns it
 * toward a target point and tweens it there. At the landing spot Move leaves a SpiderBossSpitSnap
 * and returns the spit to the GamePool pool. OnSpawned must run before Move, because Move relies
 * on the transform and snap prefab that OnSpawned caches.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SpiderBossSpit : MonoBehaviour
{

	private Transform thisTrans;

	private Animation thisAnim;

	private Vector3 movement;

	public iTween.EaseType moveEaseType;

	private Transform snapPrefab;

	private Transform snapInstance;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// References are looked up only while still null, so a reused pooled instance keeps what it
	/// cached on its first spawn.
	/// </summary>
	public virtual void OnSpawned()
	{
		if ((thisTrans == null))
		{
			thisTrans = ((Transform)GetComponent(typeof(Transform)));
		}
		if ((thisAnim == null))
		{
			thisAnim = ((Animation)transform.Find("Sprite").GetComponent(typeof(Animation)));
		}
		if ((snapPrefab == null))
		{
			snapPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["SpiderBossSpitSnap"];
		}
		thisAnim.Play("SpitJump");
	}

	public virtual System.Collections.IEnumerator Move(Vector3 pos)
	{
		// A target left of the spit (say x = -0.3 from x = 0) sets scale x to 1, and one to the
		// right sets -1, mirroring the sprite to face its travel.
		if ((pos.x < thisTrans.position.x))
		{
			thisTrans.localScale = thisTrans.localScale.WithX(1);
		}
		else
		{
			thisTrans.localScale = thisTrans.localScale.WithX(-1);
		}
		// Cancels any tween still running on this object so two moves never fight over its
		// position.
		iTween.Stop(gameObject);
		iTween.MoveTo(gameObject, new Hashtable { { "position", pos }, { "time", 0.857f }, { "easetype", moveEaseType } });
		// The wait matches the 0.857 s tween time, so the snap spawns where the tween ends; it is
		// nudged 0.01 further in the travel direction.
		yield return new WaitForSeconds(0.857f);
		if (thisTrans.localScale.x > 0)
		{
			PathologicalGames.PoolManager.Pools["GamePool"].Spawn(snapPrefab, thisTrans.position + new Vector3(- 0.01f,0,0), Quaternion.Euler(0, 0, 0));
		}
		else
		{
			PathologicalGames.PoolManager.Pools["GamePool"].Spawn(snapPrefab, thisTrans.position + new Vector3(0.01f,0,0), Quaternion.Euler(0, 0, 0));
		}
		PathologicalGames.PoolManager.Pools["GamePool"].Despawn(thisTrans);
	}

}

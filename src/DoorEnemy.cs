/*
 * Plays a door's opening animation and sound, then spawns a pooled enemy at the door while the
 * door's own enemy renderer is hidden, showing that renderer again afterwards.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using PathologicalGames;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[System.Serializable]
public class DoorEnemy : MonoBehaviour
{

	public Renderer enemyRender;
	private Transform thisTrans;
	private Animation thisAnim;
	private Transform enemyPrefab;
	private Transform enemyInstance;

	public virtual void Awake()
	{
		thisTrans = (Transform)GetComponent(typeof(Transform));
		thisAnim = (Animation)GetComponent(typeof(Animation));
	}

	public virtual void Start()
	{
		enemyPrefab = PoolManager.Pools["Enemy"].prefabs["Enemy07"];
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// Started from elsewhere; Awake and Start must have run first. The spawn keeps the door's x
	/// but fixes y and z. The renderer is hidden from 1 to 1.84 seconds.
	/// </summary>
	public virtual System.Collections.IEnumerator DoorOpen()
	{
		thisAnim.Play("Open");
		StartCoroutine(Sfx());
		yield return new WaitForSeconds(1f);
		enemyRender.enabled = false;
		enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemyPrefab, new Vector3(thisTrans.position.x, 0.1981766f, -0.167f), Quaternion.identity);
		yield return new WaitForSeconds(0.84f);
		enemyRender.enabled = true;
	}

	public virtual System.Collections.IEnumerator Sfx()
	{
		AudioController.Play("Door");
		// The door sound plays at 0 and again at 1.26 seconds.
		yield return new WaitForSeconds(1.26f);
		AudioController.Play("Door");
	}

	public virtual void Main()
	{
	}
}

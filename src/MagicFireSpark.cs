using System;
using PathologicalGames;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class MagicFireSpark : MonoBehaviour
{
	private Transform thisTrans;

	private CameraCtrl cameraCtrl;

	public virtual void Awake()
	{
		thisTrans = (Transform)GetComponent(typeof(Transform));
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual System.Collections.IEnumerator OnSpawned()
	{
		if (cameraCtrl == null)
		{
			cameraCtrl = (CameraCtrl)((GameObject)GameObject.FindWithTag("CameraRoot")).GetComponent(typeof(CameraCtrl));
		}
		float artIndex = UnityEngine.Random.value;
		// A value from 0.5 up to 0.8 (about 30%) calls Shake, and 0.8 or more (about 20%) calls
		// Shake04. Below 0.5, neither is called.
		if (!(artIndex < 0.5f) && !(artIndex >= 0.8f))
		{
			cameraCtrl.Shake();
		}
		if (!(artIndex < 0.8f))
		{
			cameraCtrl.Shake04();
		}
		yield return new WaitForSeconds(0.45f);
		PoolManager.Pools["PublicPool"].Despawn(thisTrans);
	}

	public virtual void OnDespawned()
	{
		cameraCtrl = null;
	}

	public virtual void OnDestroy()
	{
		cameraCtrl = null;
	}

	public virtual void Main()
	{
	}
}

using System;
using UnityEngine;

/// <summary>
/// Burn state of a target struck by the hero's thunder: Burn02 sets it burning for the given
/// number of seconds.
/// </summary>
[Serializable]
public class HeroProjectile_Burn : MonoBehaviour
{
	public bool burn02;
	public float burnTime;
	public float burnDur;

	public virtual void Update()
	{
		if (burn02)
		{
			burnTime += Time.deltaTime;
			if (burnTime >= burnDur) burn02 = false;
		}
	}

	public virtual void Burn02(int dur)
	{
		burnTime = 0;
		burnDur = dur;
		burn02 = true;
	}
}

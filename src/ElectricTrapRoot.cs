/*
 * Alternates two groups of ElectricTrap children on a timer: slots 1, 3 and 5, and slots 2 and 4.
 * Update adds time only while trap is true. At each switchTime it flips trapMode and starts the
 * matching coroutine, which turns its group on, waits switchTime minus safeTime, then turns it
 * off. Any slot may be left unassigned. Cut is a separate one-shot burst.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using PathologicalGames;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[System.Serializable]
public class ElectricTrapRoot : MonoBehaviour
{

	public ElectricTrap trap01;
	public ElectricTrap trap02;
	public ElectricTrap trap03;
	public ElectricTrap trap04;
	public ElectricTrap trap05;
	private bool trap;
	private float trapTime;
	public float switchTime;
	public float safeTime;
	/// <summary>
	/// Starts at 2 so the first switch picks mode 1.
	/// </summary>
	private int trapMode = 2;
	public Transform sfxPos;
	public float sfxDist;
	private Transform playerTrans;

	public virtual void Start()
	{
		playerTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		// Makes the first switch fire 0.5 seconds after On rather than a full period later.
		trapTime = switchTime - 0.5f;
		if((UnityEngine.Object)trap01 != (UnityEngine.Object)null) trap01.Off();
		if((UnityEngine.Object)trap02 != (UnityEngine.Object)null) trap02.Off();
		if((UnityEngine.Object)trap03 != (UnityEngine.Object)null) trap03.Off();
		if((UnityEngine.Object)trap04 != (UnityEngine.Object)null) trap04.Off();
		if((UnityEngine.Object)trap05 != (UnityEngine.Object)null) trap05.Off();
	}

	public virtual void Update()
	{
		if(trap)
		{
			trapTime = trapTime + Time.deltaTime;
			if(!(trapTime < switchTime))
			{
				trapTime = 0f;
				if(trapMode == 1)
				{
					trapMode = 2;
					StartCoroutine(TrapMode02());
				}
				else
				{
					trapMode = 1;
					StartCoroutine(TrapMode01());
				}
			}
		}
	}

	public virtual System.Collections.IEnumerator TrapMode01()
	{
		// The sound plays only when the player's horizontal distance to sfxPos is within sfxDist;
		// for example, 0.8 with sfxDist 1 plays it.
		if(!(Mathf.Abs(sfxPos.position.x - playerTrans.position.x) > sfxDist)) AudioController.Play("ElecTrap");
		if((UnityEngine.Object)trap01 != (UnityEngine.Object)null) trap01.On();
		if((UnityEngine.Object)trap03 != (UnityEngine.Object)null) trap03.On();
		if((UnityEngine.Object)trap05 != (UnityEngine.Object)null) trap05.On();
		// With switchTime 3 and safeTime 1, the group stays on for 2 seconds and is off for 1
		// before the other group starts.
		yield return new WaitForSeconds(switchTime - safeTime);
		if((UnityEngine.Object)trap01 != (UnityEngine.Object)null) trap01.Off();
		if((UnityEngine.Object)trap03 != (UnityEngine.Object)null) trap03.Off();
		if((UnityEngine.Object)trap05 != (UnityEngine.Object)null) trap05.Off();
	}

	public virtual System.Collections.IEnumerator TrapMode02()
	{
		if(!(Mathf.Abs(sfxPos.position.x - playerTrans.position.x) > sfxDist)) AudioController.Play("ElecTrap");
		if((UnityEngine.Object)trap02 != (UnityEngine.Object)null) trap02.On();
		if((UnityEngine.Object)trap04 != (UnityEngine.Object)null) trap04.On();
		yield return new WaitForSeconds(switchTime - safeTime);
		if((UnityEngine.Object)trap02 != (UnityEngine.Object)null) trap02.Off();
		if((UnityEngine.Object)trap04 != (UnityEngine.Object)null) trap04.Off();
	}

	public virtual void On()
	{
		trap = true;
	}

	public virtual void Off()
	{
		// Only stops the timer; a group already switched on still turns off when its coroutine
		// finishes.
		trap = false;
	}

	public virtual System.Collections.IEnumerator Cut()
	{
		// Plays regardless of the player's distance, and lights slots 1, 2, 4 and 5 for 1.5
		// seconds, leaving slot 3 out.
		AudioController.Play("ElecTrap");
		if((UnityEngine.Object)trap01 != (UnityEngine.Object)null) trap01.On();
		if((UnityEngine.Object)trap02 != (UnityEngine.Object)null) trap02.On();
		if((UnityEngine.Object)trap04 != (UnityEngine.Object)null) trap04.On();
		if((UnityEngine.Object)trap05 != (UnityEngine.Object)null) trap05.On();
		yield return new WaitForSeconds(1.5f);
		if((UnityEngine.Object)trap01 != (UnityEngine.Object)null) trap01.Off();
		if((UnityEngine.Object)trap02 != (UnityEngine.Object)null) trap02.Off();
		if((UnityEngine.Object)trap04 != (UnityEngine.Object)null) trap04.Off();
		if((UnityEngine.Object)trap05 != (UnityEngine.Object)null) trap05.Off();
	}

	public virtual void Main()
	{
	}
}

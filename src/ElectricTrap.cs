/*
 * Runs one electric trap of five animated strips, each with a downward sphere cast that hurts what
 * it touches while attack mode is on. Start staggers the strips' animation frames, hides every
 * renderer and turns attack mode off. On and Off switch the renderers and atkMode together, and
 * Update runs all five casts every frame only while atkMode is true. A hit that passes the
 * player-height check clears the target's barrier. It then sends right- or left-side damage,
 * chosen by which side of the target's pivot the hit point lies on, and tells the game logic
 * object to clear its trophy flag.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using PathologicalGames;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[System.Serializable]
public class ElectricTrap : MonoBehaviour
{

	public tk2dSpriteAnimator anim01;
	public tk2dSpriteAnimator anim02;
	public tk2dSpriteAnimator anim03;
	public tk2dSpriteAnimator anim04;
	public tk2dSpriteAnimator anim05;
	public Renderer anim01Render;
	public Renderer anim02Render;
	public Renderer anim03Render;
	public Renderer anim04Render;
	public Renderer anim05Render;
	public Transform atkPos01;
	public Transform atkPos02;
	public Transform atkPos03;
	public Transform atkPos04;
	public Transform atkPos05;
	private Transform targetTrans;
	private GameObject gl;
	/// <summary>
	/// Starts true but Start sets it false, so no cast runs until On is called.
	/// </summary>
	private bool atkMode = true;
	/// <summary>
	/// Shared by all five casts; each cast overwrites it.
	/// </summary>
	private RaycastHit hit;
	/// <summary>
	/// -1 sets every bit, so by default the casts test all layers.
	/// </summary>
	public LayerMask hitMask = -1;
	/// <summary>
	/// Sent as the damage amount with both the right- and left-side messages.
	/// </summary>
	private int power = 10;

	public virtual void Start()
	{
		gl = GameObject.FindWithTag("GameLogic");
		targetTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		// Integer Random.Range excludes its upper bound, so each starting frame is 1 to 7, picked
		// separately for each strip.
		int i = UnityEngine.Random.Range(1, 8);
		int i2 = UnityEngine.Random.Range(1, 8);
		int i3 = UnityEngine.Random.Range(1, 8);
		int i4 = UnityEngine.Random.Range(1, 8);
		int i5 = UnityEngine.Random.Range(1, 8);
		anim01.PlayFromFrame("ElectricTrap", i);
		anim02.PlayFromFrame("ElectricTrap", i2);
		anim03.PlayFromFrame("ElectricTrap", i3);
		anim04.PlayFromFrame("ElectricTrap", i4);
		anim05.PlayFromFrame("ElectricTrap", i5);
		if(anim01Render.enabled) anim01Render.enabled = false;
		if(anim02Render.enabled) anim02Render.enabled = false;
		if(anim03Render.enabled) anim03Render.enabled = false;
		if(anim04Render.enabled) anim04Render.enabled = false;
		if(anim05Render.enabled) anim05Render.enabled = false;
		atkMode = false;
	}

	public virtual void Update()
	{
		if(atkMode)
		{
			Cast01();
			Cast02();
			Cast03();
			Cast04();
			Cast05();
		}
	}

	public virtual void On()
	{
		if(!anim01Render.enabled) anim01Render.enabled = true;
		if(!anim02Render.enabled) anim02Render.enabled = true;
		if(!anim03Render.enabled) anim03Render.enabled = true;
		if(!anim04Render.enabled) anim04Render.enabled = true;
		if(!anim05Render.enabled) anim05Render.enabled = true;
		atkMode = true;
	}

	public virtual void Off()
	{
		if(anim01Render.enabled) anim01Render.enabled = false;
		if(anim02Render.enabled) anim02Render.enabled = false;
		if(anim03Render.enabled) anim03Render.enabled = false;
		if(anim04Render.enabled) anim04Render.enabled = false;
		if(anim05Render.enabled) anim05Render.enabled = false;
		atkMode = false;
	}

	public virtual void Cast01()
	{
		// The cast direction is the strip's local down in world space. The origin is nudged 0.01
		// left on x, and the sphere has radius 0.07 and travels at most 1 unit.
		Vector3 vector = atkPos01.TransformDirection(-Vector3.up);
		// Damage applies only when the player's y is at or below the strip's origin. With the
		// player above it, a hit does nothing.
		if(Physics.SphereCast(atkPos01.position + new Vector3(-0.01f, 0f, 0f), 0.07f, vector, out hit, 1f, hitMask.value)) if(!(targetTrans.position.y > atkPos01.position.y))
		{
			// Sent on every accepted hit before the damage message.
			hit.collider.gameObject.SendMessage("BarrierModeFalse", SendMessageOptions.DontRequireReceiver);
			// A hit point at or right of the hit object's x sends ProcessHpHardR, and one left of
			// it sends ProcessHpHardL. For example, a point at x 2.1 on an object at 2.0 gives R.
			if(!(hit.point.x < hit.transform.position.x))
			{
				hit.collider.gameObject.SendMessage("ProcessHpHardR", power, SendMessageOptions.DontRequireReceiver);
				gl.SendMessage("LaserTrophyFalse", SendMessageOptions.DontRequireReceiver);
			}
			else if(!(hit.point.x >= hit.transform.position.x))
			{
				hit.collider.gameObject.SendMessage("ProcessHpHardL", power, SendMessageOptions.DontRequireReceiver);
				gl.SendMessage("LaserTrophyFalse", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public virtual void Cast02()
	{
		// Same as Cast01 but from atkPos02.
		Vector3 vector = atkPos02.TransformDirection(-Vector3.up);
		if(Physics.SphereCast(atkPos02.position + new Vector3(-0.01f, 0f, 0f), 0.07f, vector, out hit, 1f, hitMask.value)) if(!(targetTrans.position.y > atkPos02.position.y))
		{
			hit.collider.gameObject.SendMessage("BarrierModeFalse", SendMessageOptions.DontRequireReceiver);
			if(!(hit.point.x < hit.transform.position.x))
			{
				hit.collider.gameObject.SendMessage("ProcessHpHardR", power, SendMessageOptions.DontRequireReceiver);
				gl.SendMessage("LaserTrophyFalse", SendMessageOptions.DontRequireReceiver);
			}
			else if(!(hit.point.x >= hit.transform.position.x))
			{
				hit.collider.gameObject.SendMessage("ProcessHpHardL", power, SendMessageOptions.DontRequireReceiver);
				gl.SendMessage("LaserTrophyFalse", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public virtual void Cast03()
	{
		// Same as Cast01 but from atkPos03.
		Vector3 vector = atkPos03.TransformDirection(-Vector3.up);
		if(Physics.SphereCast(atkPos03.position + new Vector3(-0.01f, 0f, 0f), 0.07f, vector, out hit, 1f, hitMask.value)) if(!(targetTrans.position.y > atkPos03.position.y))
		{
			hit.collider.gameObject.SendMessage("BarrierModeFalse", SendMessageOptions.DontRequireReceiver);
			if(!(hit.point.x < hit.transform.position.x))
			{
				hit.collider.gameObject.SendMessage("ProcessHpHardR", power, SendMessageOptions.DontRequireReceiver);
				gl.SendMessage("LaserTrophyFalse", SendMessageOptions.DontRequireReceiver);
			}
			else if(!(hit.point.x >= hit.transform.position.x))
			{
				hit.collider.gameObject.SendMessage("ProcessHpHardL", power, SendMessageOptions.DontRequireReceiver);
				gl.SendMessage("LaserTrophyFalse", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public virtual void Cast04()
	{
		// Same as Cast01 but from atkPos04.
		Vector3 vector = atkPos04.TransformDirection(-Vector3.up);
		if(Physics.SphereCast(atkPos04.position + new Vector3(-0.01f, 0f, 0f), 0.07f, vector, out hit, 1f, hitMask.value)) if(!(targetTrans.position.y > atkPos04.position.y))
		{
			hit.collider.gameObject.SendMessage("BarrierModeFalse", SendMessageOptions.DontRequireReceiver);
			if(!(hit.point.x < hit.transform.position.x))
			{
				hit.collider.gameObject.SendMessage("ProcessHpHardR", power, SendMessageOptions.DontRequireReceiver);
				gl.SendMessage("LaserTrophyFalse", SendMessageOptions.DontRequireReceiver);
			}
			else if(!(hit.point.x >= hit.transform.position.x))
			{
				hit.collider.gameObject.SendMessage("ProcessHpHardL", power, SendMessageOptions.DontRequireReceiver);
				gl.SendMessage("LaserTrophyFalse", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public virtual void Cast05()
	{
		// Same as Cast01 but from atkPos05.
		Vector3 vector = atkPos05.TransformDirection(-Vector3.up);
		if(Physics.SphereCast(atkPos05.position + new Vector3(-0.01f, 0f, 0f), 0.07f, vector, out hit, 1f, hitMask.value)) if(!(targetTrans.position.y > atkPos05.position.y))
		{
			hit.collider.gameObject.SendMessage("BarrierModeFalse", SendMessageOptions.DontRequireReceiver);
			if(!(hit.point.x < hit.transform.position.x))
			{
				hit.collider.gameObject.SendMessage("ProcessHpHardR", power, SendMessageOptions.DontRequireReceiver);
				gl.SendMessage("LaserTrophyFalse", SendMessageOptions.DontRequireReceiver);
			}
			else if(!(hit.point.x >= hit.transform.position.x))
			{
				hit.collider.gameObject.SendMessage("ProcessHpHardL", power, SendMessageOptions.DontRequireReceiver);
				gl.SendMessage("LaserTrophyFalse", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public virtual void Main()
	{
	}
}

/*
 * Sets the camera's field of view once in Start, from the screen ratio and stage name on the
 * GameLogic component of the object tagged "GameLogic". That object must exist when Awake runs. A
 * ratio not listed here leaves the field of view as the camera already had it.
 */
using System;
using UnityEngine;

[System.Serializable]
public class UniversalFOV : MonoBehaviour
{
	private Camera cam;
	private GameLogic gl;

	public virtual void Awake()
	{
		this.cam = ((Camera)this.GetComponent(typeof(Camera)));
		this.gl = ((GameLogic)((GameObject)GameObject.FindWithTag("GameLogic")).GetComponent(typeof(GameLogic)));
	}

	public virtual void Start()
	{
		// Ordinal comparison needs an exact, case-sensitive match, so a ratio written as "3:2"
		// matches none of these blocks.
		if (string.Compare(this.gl.screenRatio, "3/2", StringComparison.Ordinal) == 0)
		{
			if (string.Compare(this.gl.stageName, "SeaMonster", StringComparison.Ordinal) == 0)
			{
				this.cam.fieldOfView = 1.12f;
			}
			else
			{
				if (string.Compare(this.gl.stageName, "SeaFloor", StringComparison.Ordinal) == 0)
				{
					this.cam.fieldOfView = 1.12f;
				}
				else
				{
					this.cam.fieldOfView = 1.12f;
				}
			}
		}
		if (!((string.Compare(this.gl.screenRatio, "16/9", StringComparison.Ordinal) == 0) || (string.Compare(this.gl.screenRatio, "19.5/9", StringComparison.Ordinal) == 0)))
		{
		}
		else
		{
			if (string.Compare(this.gl.stageName, "SeaMonster", StringComparison.Ordinal) == 0)
			{
				this.cam.fieldOfView = 1.12f;
			}
			else
			{
				if (string.Compare(this.gl.stageName, "SeaFloor", StringComparison.Ordinal) == 0)
				{
					this.cam.fieldOfView = 1.12f;
				}
				else
				{
					this.cam.fieldOfView = 1.12f;
				}
			}
		}
		// Only 4/3 varies by stage: SeaFloor gets 1.49 and every other stage 1.37. The 3/2, 16/9
		// and 19.5/9 ratios give 1.12 for any stage.
		if (string.Compare(this.gl.screenRatio, "4/3", StringComparison.Ordinal) != 0)
		{
		}
		else
		{
			if (string.Compare(this.gl.stageName, "SeaMonster", StringComparison.Ordinal) == 0)
			{
				this.cam.fieldOfView = 1.37f;
			}
			else
			{
				if (string.Compare(this.gl.stageName, "SeaFloor", StringComparison.Ordinal) == 0)
				{
					this.cam.fieldOfView = 1.49f;
				}
				else
				{
					this.cam.fieldOfView = 1.37f;
				}
			}
		}
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}

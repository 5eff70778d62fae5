using System;
using UnityEngine;

/// <summary>
/// The scrolling stage of the swim, pig and ending levels, found by tag "MoveStage"; the hero and the
/// things that must scroll with it are parented to it. The flows send it Move to start the scroll along
/// x and SpeedUp for the faster part; the speeds are the scene's values.
/// </summary>
[Serializable]
public class MoveStage : MonoBehaviour
{
	public float speed = 0.3f;
	public float speedUpSpeed = 0.6f;
	private bool moving;

	public virtual void Move()
	{
		moving = true;
	}

	public virtual void SpeedUp()
	{
		speed = speedUpSpeed;
	}

	public virtual void Update()
	{
		if (moving)
		{
			transform.Translate(speed * Time.deltaTime, 0f, 0f, Space.World);
		}
	}
}

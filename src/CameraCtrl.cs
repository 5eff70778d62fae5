using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The camera rig on the object tagged "CameraRoot". While enable is set it follows targetTrans,
/// easing by smooth per second (200 follows at once even in slow motion, 0 holds still), shifted by
/// offset while enableOffset is set, and kept between minPos.x and maxPos.x while clamp is set and
/// between minPos.y and maxPos.y while the y limit is on. Shakes, zooms and blurs are clips of
/// the rig's animations, named after the call.
/// </summary>
[Serializable]
public class CameraCtrl : MonoBehaviour
{
	public Vector3 minPos;
	public Vector3 maxPos;
	public float smooth = 5;
	public bool enableOffset = true;
	public Transform targetTrans;
	public bool clamp = true;
	public bool enable = true;
	public Vector3 offset;

	public Animation shakeAnim;
	public Animation zoomAnim;

	private Transform thisTransform;
	private bool limitPosY = true;

	public virtual void Awake()
	{
		thisTransform = (Transform)GetComponent(typeof(Transform));
	}

	public virtual void LateUpdate()
	{
		if (!enable)
			return;

		Vector3 goal = targetTrans.position;
		if (enableOffset)
		{
			goal.x += offset.x;
			goal.y += offset.y;
		}
		if (clamp)
			goal.x = Mathf.Clamp(goal.x, minPos.x, maxPos.x);
		if (limitPosY)
			goal.y = Mathf.Clamp(goal.y, minPos.y, maxPos.y);

		float t = Mathf.Clamp01(smooth * Time.deltaTime);
		Vector3 pos = thisTransform.position;
		pos.x = Mathf.Lerp(pos.x, goal.x, t);
		pos.y = Mathf.Lerp(pos.y, goal.y, t);
		thisTransform.position = pos;
	}

	//Follow
	public virtual void SetOffsetX(float x)
	{
		offset.x = x;
	}

	public virtual void DontOffset()
	{
		enableOffset = false;
	}

	public virtual void Clamp()
	{
		clamp = true;
	}

	public virtual void DontClamp()
	{
		clamp = false;
	}

	public virtual void LimitPosY()
	{
		limitPosY = true;
	}

	public virtual void DontLimitPosY()
	{
		limitPosY = false;
	}

	public virtual void FollowStop()
	{
		enable = false;
	}

	/// <summary>
	/// The moving stage (tagged "MoveStage") becomes the target of the swim and chase levels; 02
	/// turns back to it after a cut.
	/// </summary>
	public virtual void MoveStageTarget()
	{
		targetTrans = GameObject.FindWithTag("MoveStage").transform;
	}

	public virtual void MoveStageTarget02()
	{
		enable = true;
		MoveStageTarget();
	}

	//Shake
	public virtual void Shake()
	{
		PlayShake("Shake");
	}

	public virtual void Shake02()
	{
		PlayShake("Shake02");
	}

	public virtual void Shake02_2()
	{
		PlayShake("Shake02_2");
	}

	public virtual void Shake03()
	{
		PlayShake("Shake03");
	}

	public virtual void Shake04()
	{
		PlayShake("Shake04");
	}

	public virtual void ShakeClimb()
	{
		PlayShake("ShakeClimb");
	}

	public virtual void ShakeCut()
	{
		PlayShake("ShakeCut");
	}

	public virtual void ShakeCallShort()
	{
		PlayShake("ShakeCallShort");
	}

	public virtual void ShakeMonsterCall()
	{
		PlayShake("ShakeMonsterCall");
	}

	public virtual void ShakeMonsterCall02()
	{
		PlayShake("ShakeMonsterCall02");
	}

	public virtual void ShakeMonsterCall03()
	{
		PlayShake("ShakeMonsterCall03");
	}

	public virtual void SuperShake()
	{
		PlayShake("SuperShake");
	}

	public virtual void StopShake()
	{
		shakeAnim.Stop();
	}

	// A new shake restarts from its first frame instead of blending into the last one.
	private void PlayShake(string clip)
	{
		shakeAnim.Stop(clip);
		shakeAnim.Play(clip);
	}

	//Zoom
	public virtual void Zoom()
	{
		PlayZoom("Zoom");
	}

	public virtual void Zoom03()
	{
		PlayZoom("Zoom03");
	}

	public virtual void MaxZoomPos01()
	{
		PlayZoom("MaxZoomPos01");
	}

	public virtual void MaxZoomPos02()
	{
		PlayZoom("MaxZoomPos02");
	}

	public virtual void CameraIn()
	{
		PlayZoom("CameraIn");
	}

	public virtual void CameraIn02()
	{
		PlayZoom("CameraIn02");
	}

	/// <summary>
	/// Zooms back out from CameraIn or CameraIn02 and ends when the clip has played.
	/// </summary>
	public virtual IEnumerator CameraOut()
	{
		PlayZoom("CameraOut");
		while (zoomAnim.IsPlaying("CameraOut"))
			yield return null;
	}

	public virtual void CameraMoveL()
	{
		PlayZoom("CameraMoveL");
	}

	public virtual void CameraMoveR()
	{
		PlayZoom("CameraMoveR");
	}

	public virtual void SuperIceTimeEfx()
	{
		PlayZoom("SuperIceTimeEfx");
	}

	public virtual IEnumerator CameraBlur01()
	{
		PlayZoom("CameraBlur01");
		while (zoomAnim.IsPlaying("CameraBlur01"))
			yield return null;
	}

	private void PlayZoom(string clip)
	{
		zoomAnim.Stop(clip);
		zoomAnim.Play(clip);
	}
}

// Stands in for 2D Toolkit's tk2dSpriteAnimator: plain. There is no clip data, so a clip plays on the
// scaled clock at 30 frames a second from the frame it was started at (frames count from 1).
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
	private const float Fps = 30f;
	private int startFrame;
	private float startTime;
	private bool playing;

	public int CurrentFrame
	{
		get { return playing ? startFrame + (int)((Time.time - startTime) * Fps) : startFrame; }
	}

	public void Play(string name)
	{
		PlayFromFrame(name, 1);
	}

	public void PlayFromFrame(string name, int frame)
	{
		startFrame = frame;
		startTime = Time.time;
		playing = true;
	}
}

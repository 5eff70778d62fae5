/*
 * Drives a level-group panel with five selectable slots: PlayStart resets it to slot one, each
 * SelectN call crossfades to that slot's clip, lights only its highlight renderer and hands a
 * level index to the start button, and UpdateInfo retypes the name and description text. The
 * Animation component is cached in Awake, so PlayStart and the SelectN methods need Awake to have
 * run first.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelGroup5 : MonoBehaviour
{
	public int startLevelInfoIndex;

	public int startLevelIndex;

	public TypeLevelName LevelName;

	public TypeLevelInfo levelInfo;

	public Map_LevelStartButton_tk2d levelStartButton;

	public Renderer select01Render;

	public Renderer select02Render;

	public Renderer select03Render;

	public Renderer select04Render;

	public Renderer select05Render;

	/// <summary>
	/// Info index last sent to the typing coroutines; UpdateInfo compares against it so the same
	/// entry is not retyped.
	/// </summary>
	private int curInfoIndex;

	private Animation thisAnim;

	public LevelGroup5()
	{
		startLevelInfoIndex = 0;
		startLevelIndex = 0;
	}

	public virtual void OnDestroy()
	{
		LevelName = null;
		levelInfo = null;
		levelStartButton = null;
		select01Render = null;
		select02Render = null;
		select03Render = null;
		select04Render = null;
		select05Render = null;
		thisAnim = null;
	}

	public virtual void Awake()
	{
		thisAnim = (Animation)GetComponent(typeof(Animation));
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void PlayStart()
	{
		// Stopping first restarts the Start clip from its beginning even if an earlier run is
		// still playing; CrossFade then blends Select1 in over 0.3 seconds.
		thisAnim.Stop();
		thisAnim.Play("Start");
		thisAnim.CrossFade("Select1", 0.3f);
		select01Render.enabled = true;
		// A string-based StopCoroutine halts a typing run started by name, so old text does not
		// keep typing alongside the new run.
		LevelName.StopCoroutine("TypeText");
		levelInfo.StopCoroutine("TypeText");
		LevelName.StartCoroutine("TypeText", startLevelInfoIndex);
		levelInfo.StartCoroutine("TypeText", startLevelInfoIndex);
		levelStartButton.SetLevelIndex(startLevelIndex);
		curInfoIndex = startLevelInfoIndex;
		select02Render.enabled = false;
		select03Render.enabled = false;
		select04Render.enabled = false;
		select05Render.enabled = false;
	}

	public virtual void Select1(int index)
	{
		// Each SelectN follows this pattern: a 0.15-second crossfade to its clip, its own
		// highlight on and the other four off; none of them touches the text, which is left to
		// UpdateInfo.
		thisAnim.CrossFade("Select1", 0.15f);
		select01Render.enabled = true;
		levelStartButton.SetLevelIndex(index);
		select02Render.enabled = false;
		select03Render.enabled = false;
		select04Render.enabled = false;
		select05Render.enabled = false;
	}

	public virtual void Select2(int index)
	{
		thisAnim.CrossFade("Select2", 0.15f);
		select02Render.enabled = true;
		levelStartButton.SetLevelIndex(index);
		select01Render.enabled = false;
		select03Render.enabled = false;
		select04Render.enabled = false;
		select05Render.enabled = false;
	}

	public virtual void Select3(int index)
	{
		thisAnim.CrossFade("Select3", 0.15f);
		select03Render.enabled = true;
		levelStartButton.SetLevelIndex(index);
		select01Render.enabled = false;
		select02Render.enabled = false;
		select04Render.enabled = false;
		select05Render.enabled = false;
	}

	public virtual void Select4(int index)
	{
		thisAnim.CrossFade("Select4", 0.15f);
		select04Render.enabled = true;
		levelStartButton.SetLevelIndex(index);
		select01Render.enabled = false;
		select02Render.enabled = false;
		select03Render.enabled = false;
		select05Render.enabled = false;
	}

	public virtual void Select5(int index)
	{
		thisAnim.CrossFade("Select5", 0.15f);
		select05Render.enabled = true;
		levelStartButton.SetLevelIndex(index);
		select01Render.enabled = false;
		select02Render.enabled = false;
		select03Render.enabled = false;
		select04Render.enabled = false;
	}

	public virtual void UpdateInfo(int i)
	{
		// Example: with curInfoIndex 2, i of 2 leaves the text alone, while i of 3 restarts both
		// typing runs with 3 and stores 3.
		if (curInfoIndex != i)
		{
			LevelName.StopCoroutine("TypeText");
			levelInfo.StopCoroutine("TypeText");
			LevelName.StartCoroutine("TypeText", i);
			levelInfo.StartCoroutine("TypeText", i);
			curInfoIndex = i;
		}
	}

	public virtual void Main()
	{
	}
}

using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The score panel of the boss stages, on the object tagged "ScorePanel". The boss's death sets
/// bossIndex (the boss tier) and TotleScore; the flow then starts ScorePanelStart by name, or
/// ScorePanelStart_Black on a blacked-out screen. The panel counts the score up, and when it is
/// done the GameLogic object gets "ScoreFinish", which takes the flow on to the reward box or the
/// next level.
/// </summary>
[Serializable]
public class ScorePanel : MonoBehaviour
{
	public int bossIndex;
	private int scorePerBoss = 1000;
	private int totleScore;
	private int curScore;
	private float countDur = 1.5f;

	public Animation thisAnim;
	public tk2dTextMesh scoreText;
	public GameObject blackObj;

	/// <summary>
	/// The total is fixed from the boss tier, so bossIndex must be set first.
	/// </summary>
	public virtual void TotleScore()
	{
		totleScore = bossIndex * scorePerBoss;
	}

	public virtual IEnumerator ScorePanelStart()
	{
		thisAnim.Play("ScorePanelIn");
		curScore = 0;
		scoreText.text = "0";

		yield return new WaitForSeconds(0.5f);

		// The score counts up over countDur with a tick each frame, then lands on the total.
		float t = 0;
		while (t < countDur)
		{
			t += Time.deltaTime;
			curScore = (int)(totleScore * Mathf.Clamp01(t / countDur));
			scoreText.text = curScore.ToString();
			AudioController.Play("Score");
			yield return null;
		}
		curScore = totleScore;
		scoreText.text = curScore.ToString();
		AudioController.Play("ScoreFinal");

		yield return new WaitForSeconds(1.5f);

		thisAnim.Play("ScorePanelOut");

		yield return new WaitForSeconds(0.5f);

		GameObject.FindWithTag("GameLogic").SendMessage("ScoreFinish", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// The same tally over a black screen, for the end of a level that is left at once.
	/// </summary>
	public virtual IEnumerator ScorePanelStart_Black()
	{
		blackObj.SetActiveRecursively(true);
		yield return ScorePanelStart();
	}
}

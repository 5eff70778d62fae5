/*
 * Coroutines that take the map out of a selection mode and that reveal newly reached stage
 * buttons, all driven by shared MapLogic state. Each exit routine (PauseMapStart, SkillToMap,
 * WeaponsToMap) runs only while mapDrag is false and its own mode flag is true. It clears that
 * flag, zooms the camera out, fades the UI, brings the main buttons in, fades the background,
 * moves its panel to y 2000, and sets mapDrag true again. Each StageLoop focuses the camera on one
 * or two buttons, sends them Show, stores a SectionNNDone key, and reopens map dragging. All of
 * them must be started with StartCoroutine because they rely on timed yields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class MapLogic : MonoBehaviour
{
	/// <summary>
	/// Leaves level selection by fading the UI and text, then moving the level info root and every
	/// level group panel to y 2000.
	/// </summary>
	private IEnumerator PauseMapStart()
	{
		if (!mapDrag && levelSelect)
		{
			// The flag is cleared before the first yield, so if this is started again during the
			// waits the guard fails and the second run does nothing.
			levelSelect = false;
			dragCam.CamZoomOut();
			// iTween.Stop cancels every tween on this object, so a fade that is still running
			// cannot fight the two new ones.
			iTween.Stop(this.gameObject);
			// Tweens from 1 to 0 over 0.25 s and calls UpdateUiAlpha on this object with the
			// current value each frame. The next call does the same for UpdateFontAlpha.
			iTween.ValueTo(
				this.gameObject,
				new Hashtable
				{
					{ "from", 1 },
					{ "to", 0 },
					{ "time", 0.25f },
					{ "onupdate", "UpdateUiAlpha" },
					{ "easetype", iTween.EaseType.linear }
				}
			);
			iTween.ValueTo(
				this.gameObject,
				new Hashtable
				{
					{ "from", 1 },
					{ "to", 0 },
					{ "time", 0.25f },
					{ "onupdate", "UpdateFontAlpha" },
					{ "easetype", iTween.EaseType.linear }
				}
			);
			// The staggered waits add up to 0.08 + 0.07 + 0.3 = 0.45 s before the panels move, so
			// both 0.25 s fades have finished first.
			yield return new WaitForSeconds(0.08f);
			MainButtonIn();
			yield return new WaitForSeconds(0.07f);
			// StopCoroutine with a string only stops coroutines that were started by name.
			// Stopping both fades before starting FadeOut leaves only one fade running on fadeBG.
			fadeBG.StopCoroutine("FadeOut");
			fadeBG.StopCoroutine("FadeIn");
			fadeBG.StartCoroutine("FadeOut");
			yield return new WaitForSeconds(0.3f);
			// Only y changes. x and z are read back from the current localPosition, so the panel's
			// horizontal layout is kept.
			levelInfoRootTrans.localPosition = new Vector3(levelInfoRootTrans.localPosition.x, 2000, levelInfoRootTrans.localPosition.z);
			levelGroup01Trans.localPosition = new Vector3(levelGroup01Trans.localPosition.x, 2000, levelGroup01Trans.localPosition.z);
			levelGroup02Trans.localPosition = new Vector3(levelGroup02Trans.localPosition.x, 2000, levelGroup02Trans.localPosition.z);
			levelGroup03Trans.localPosition = new Vector3(levelGroup03Trans.localPosition.x, 2000, levelGroup03Trans.localPosition.z);
			levelGroup04Trans.localPosition = new Vector3(levelGroup04Trans.localPosition.x, 2000, levelGroup04Trans.localPosition.z);
			levelGroup05Trans.localPosition = new Vector3(levelGroup05Trans.localPosition.x, 2000, levelGroup05Trans.localPosition.z);
			levelGroup06Trans.localPosition = new Vector3(levelGroup06Trans.localPosition.x, 2000, levelGroup06Trans.localPosition.z);
			levelGroup07Trans.localPosition = new Vector3(levelGroup07Trans.localPosition.x, 2000, levelGroup07Trans.localPosition.z);
			levelGroup08Trans.localPosition = new Vector3(levelGroup08Trans.localPosition.x, 2000, levelGroup08Trans.localPosition.z);
			levelGroup09Trans.localPosition = new Vector3(levelGroup09Trans.localPosition.x, 2000, levelGroup09Trans.localPosition.z);
			levelGroup10Trans.localPosition = new Vector3(levelGroup10Trans.localPosition.x, 2000, levelGroup10Trans.localPosition.z);
			levelGroup11Trans.localPosition = new Vector3(levelGroup11Trans.localPosition.x, 2000, levelGroup11Trans.localPosition.z);
			levelGroup1001Trans.localPosition = new Vector3(levelGroup1001Trans.localPosition.x, 2000, levelGroup1001Trans.localPosition.z);
			levelGroup1002Trans.localPosition = new Vector3(levelGroup1002Trans.localPosition.x, 2000, levelGroup1002Trans.localPosition.z);
			levelGroup1003Trans.localPosition = new Vector3(levelGroup1003Trans.localPosition.x, 2000, levelGroup1003Trans.localPosition.z);
			levelGroup1004Trans.localPosition = new Vector3(levelGroup1004Trans.localPosition.x, 2000, levelGroup1004Trans.localPosition.z);
			// From here on mapDrag is true, so all three exit routines fail their guard until
			// other code sets it false again.
			mapDrag = true;
			detector.minDragDistance = 30;
		}
	}

	/// <summary>
	/// Shows one button. The total run is 1 + 0.7 + 0.7 + 0.3 = 2.7 s, and dragging stays off until
	/// the end.
	/// </summary>
	private IEnumerator StageLoop()
	{
		yield return new WaitForSeconds(1);
		dragCam.Focus(stageButton02Trans.position);
		yield return new WaitForSeconds(0.7f);
		// Unity calls a method named Show on every script on that object. DontRequireReceiver
		// keeps it from logging an error when none exists.
		stageButton02Trans.gameObject.SendMessage("Show", SendMessageOptions.DontRequireReceiver);
		// The key is written only after the button is shown, so stopping the coroutine in the
		// first 1.7 s leaves it unsaved.
		ES2.Save(0, "Section01Done");
		yield return new WaitForSeconds(0.7f);
		MainButtonIn();
		yield return new WaitForSeconds(0.3f);
		mapDrag = true;
	}

	/// <summary>
	/// Shows two buttons in turn. The total run is 1 + 0.7 + 0.6 + 0.7 + 0.7 + 0.3 = 4.0 s.
	/// </summary>
	private IEnumerator StageLoop02()
	{
		yield return new WaitForSeconds(1);
		dragCam.Focus(stageButton03Trans.position);
		yield return new WaitForSeconds(0.7f);
		stageButton03Trans.gameObject.SendMessage("Show", SendMessageOptions.DontRequireReceiver);
		ES2.Save(0, "Section02Done");
		yield return new WaitForSeconds(0.6f);
		// The section key is already saved before the camera moves to the second button.
		dragCam.Focus(stageButton1001Trans.position);
		yield return new WaitForSeconds(0.7f);
		stageButton1001Trans.gameObject.SendMessage("Show", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.7f);
		MainButtonIn();
		yield return new WaitForSeconds(0.3f);
		mapDrag = true;
	}

	/// <summary>
	/// Uses the same two-button pattern as StageLoop02, with buttons 04 and then 08.
	/// </summary>
	private IEnumerator StageLoop03()
	{
		yield return new WaitForSeconds(1);
		dragCam.Focus(stageButton04Trans.position);
		yield return new WaitForSeconds(0.7f);
		stageButton04Trans.gameObject.SendMessage("Show", SendMessageOptions.DontRequireReceiver);
		ES2.Save(0, "Section03Done");
		yield return new WaitForSeconds(0.6f);
		dragCam.Focus(stageButton08Trans.position);
		yield return new WaitForSeconds(0.7f);
		stageButton08Trans.gameObject.SendMessage("Show", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.7f);
		MainButtonIn();
		yield return new WaitForSeconds(0.3f);
		mapDrag = true;
	}

	private IEnumerator StageLoop04()
	{
		yield return new WaitForSeconds(1);
		dragCam.Focus(stageButton05Trans.position);
		yield return new WaitForSeconds(0.7f);
		stageButton05Trans.gameObject.SendMessage("Show", SendMessageOptions.DontRequireReceiver);
		ES2.Save(0, "Section04Done");
		yield return new WaitForSeconds(0.7f);
		MainButtonIn();
		yield return new WaitForSeconds(0.3f);
		mapDrag = true;
	}

	/// <summary>
	/// This one reveals 1002 before 06. The save happens after the first reveal.
	/// </summary>
	private IEnumerator StageLoop05()
	{
		yield return new WaitForSeconds(1);
		dragCam.Focus(stageButton1002Trans.position);
		yield return new WaitForSeconds(0.7f);
		stageButton1002Trans.gameObject.SendMessage("Show", SendMessageOptions.DontRequireReceiver);
		ES2.Save(0, "Section05Done");
		yield return new WaitForSeconds(0.6f);
		dragCam.Focus(stageButton06Trans.position);
		yield return new WaitForSeconds(0.7f);
		stageButton06Trans.gameObject.SendMessage("Show", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.7f);
		MainButtonIn();
		yield return new WaitForSeconds(0.3f);
		mapDrag = true;
	}

	private IEnumerator StageLoop06()
	{
		yield return new WaitForSeconds(1);
		dragCam.Focus(stageButton07Trans.position);
		yield return new WaitForSeconds(0.7f);
		stageButton07Trans.gameObject.SendMessage("Show", SendMessageOptions.DontRequireReceiver);
		ES2.Save(0, "Section06Done");
		yield return new WaitForSeconds(0.7f);
		MainButtonIn();
		yield return new WaitForSeconds(0.3f);
		mapDrag = true;
	}

	private IEnumerator StageLoop07()
	{
		yield return new WaitForSeconds(1);
		dragCam.Focus(stageButton1003Trans.position);
		yield return new WaitForSeconds(0.7f);
		stageButton1003Trans.gameObject.SendMessage("Show", SendMessageOptions.DontRequireReceiver);
		ES2.Save(0, "Section07Done");
		yield return new WaitForSeconds(0.7f);
		MainButtonIn();
		yield return new WaitForSeconds(0.3f);
		mapDrag = true;
	}

	private IEnumerator StageLoop08()
	{
		yield return new WaitForSeconds(1);
		dragCam.Focus(stageButton09Trans.position);
		yield return new WaitForSeconds(0.7f);
		stageButton09Trans.gameObject.SendMessage("Show", SendMessageOptions.DontRequireReceiver);
		ES2.Save(0, "Section08Done");
		yield return new WaitForSeconds(0.7f);
		MainButtonIn();
		yield return new WaitForSeconds(0.3f);
		mapDrag = true;
	}

	private IEnumerator StageLoop09()
	{
		yield return new WaitForSeconds(1);
		dragCam.Focus(stageButton1004Trans.position);
		yield return new WaitForSeconds(0.7f);
		stageButton1004Trans.gameObject.SendMessage("Show", SendMessageOptions.DontRequireReceiver);
		ES2.Save(0, "Section09Done");
		yield return new WaitForSeconds(0.6f);
		dragCam.Focus(stageButton10Trans.position);
		yield return new WaitForSeconds(0.7f);
		stageButton10Trans.gameObject.SendMessage("Show", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.7f);
		MainButtonIn();
		yield return new WaitForSeconds(0.3f);
		mapDrag = true;
	}

	private IEnumerator StageLoop10()
	{
		yield return new WaitForSeconds(1);
		dragCam.Focus(stageButton11Trans.position);
		yield return new WaitForSeconds(0.7f);
		stageButton11Trans.gameObject.SendMessage("Show", SendMessageOptions.DontRequireReceiver);
		ES2.Save(0, "Section10Done");
		yield return new WaitForSeconds(0.7f);
		MainButtonIn();
		yield return new WaitForSeconds(0.3f);
		mapDrag = true;
	}

	/// <summary>
	/// Has no initial wait or camera focus. It saves at once and reopens dragging after 0.7 + 0.3 =
	/// 1.0 s.
	/// </summary>
	private IEnumerator StageLoop11()
	{
		ES2.Save(0, "Section11Done");
		yield return new WaitForSeconds(0.7f);
		MainButtonIn();
		yield return new WaitForSeconds(0.3f);
		mapDrag = true;
	}
	
	/// <summary>
	/// Does not touch mapDrag or MainButtonIn. It only awards the legend trophy after 1 s.
	/// </summary>
	private IEnumerator StageLoop12()
	{
		yield return new WaitForSeconds(1);
		if (canLegendTrophy)
		{
			legendTrophy = 1;
			// Stores 1 under LegendTrophy and keeps the field legendTrophy matching it.
			ES2.Save(1, "LegendTrophy");
			ShowTrophyHint(45);
			LegendTrophyCard.Show();
			// Clearing the flag makes any later run skip the award until canLegendTrophy is set
			// true again.
			canLegendTrophy = false;
		}
	}

	// Moved from MapLogic.cs: C# copies of SkillToMap and WeaponsToMap, which use card members
	// (buttonPress, _renderer, configed, canPress) that no card class has; the build uses the compiled
	// copies SkillToMapGenerator (MapLogic.StartUp.cs) and WeaponsOutGenerator (MapLogic.WeaponsPetsOut.cs).
        public virtual IEnumerator SkillToMap()
        {
            // Uses the same guard pattern as PauseMapStart, but with skillDrag as the mode flag.
            if (mapDrag == false && skillDrag)
            {
                // Sets iconMat on each card whose buttonPress is set. Cards without it keep their
                // current material.
                for (int i = 0; i < cards.Length; i++)
                    if (cards[i].buttonPress)
                        cards[i]._renderer.material = iconMat;

                // Indices 0 to 4 are fixed, so cards must hold at least five entries or this
                // throws IndexOutOfRangeException.
                cards[0].configed = false;
                cards[1].configed = false;
                cards[2].configed = false;
                cards[3].configed = false;
                cards[4].configed = false;

                cards[0].canPress = false;
                cards[1].canPress = false;
                cards[2].canPress = false;
                cards[3].canPress = false;
                cards[4].canPress = false;

                // The reset animation plays only when the reset panel's x is not -9999. Calling
                // Stop before Play restarts the clip from the beginning even if it is mid-play.
                if (skillResetTrans.localPosition.x != -9999)
                {
                    skillResetAnim.Stop("Map_SkillReset_Out");
                    skillResetAnim.Play("Map_SkillReset_Out");
                }

                skillDrag = false;

                dragCam.CamZoomOut();

                iTween.Stop(gameObject);
                // These fades use easeInOutSine, while PauseMapStart fades linearly. Duration and
                // callbacks are the same.
                iTween.ValueTo(gameObject, new Hashtable() {
											{
										"from",
										1
									},
									{
										"to",
										0
									},
									{
										"time",
										0.25f
									},
									{
										"onupdate",
										"UpdateUiAlpha"
									},
									{
										"easetype",
										iTween.EaseType.easeInOutSine
									}});

                iTween.ValueTo(gameObject, new Hashtable() {
											{
										"from",
										1
									},
									{
										"to",
										0
									},
									{
										"time",
										0.25f
									},
									{
										"onupdate",
										"UpdateFontAlpha"
									},
									{
										"easetype",
										iTween.EaseType.easeInOutSine
									}});

                yield return new WaitForSeconds(0.08f);

                MainButtonIn();

                yield return new WaitForSeconds(0.07f);

                fadeBG.StopCoroutine("FadeOut");
                fadeBG.StopCoroutine("FadeIn");
                fadeBG.StartCoroutine("FadeOut");

                yield return new WaitForSeconds(0.3f);

                // Vector3 is a struct, so the position is copied, y is set on the copy, and the
                // copy is assigned back. For example, (x, -40, z) becomes (x, 2000, z).
                var cardTrans_Pos = 2000;
                var cardTrans_Temp_Pos_Y = skillCardRootTrans.localPosition;
                var cardTrans_Temp_Pos_Y_2 = (cardTrans_Temp_Pos_Y.y = cardTrans_Pos);
                var cardTrans_Temp_Pos_Y_3 = (skillCardRootTrans.localPosition = cardTrans_Temp_Pos_Y);

                mapDrag = true;
                // Restores the drag threshold to 30 in every exit routine, whatever value it held
                // before.
                detector.minDragDistance = 30;
            }
        }

        public virtual IEnumerator WeaponsToMap()
        {

            // Mirrors SkillToMap for weaponsDrag, but it neither resets per-item flags nor plays
            // the skill reset animation.
            if (mapDrag == false && weaponsDrag)
            {
                // Loops over weapons.Length, so an empty array skips this step safely.
                for (int i = 0; i < weapons.Length; i++)
                    if (weapons[i].buttonPress)
                        weapons[i]._renderer.material = iconMat;

                weaponsDrag = false;

                dragCam.CamZoomOut();

                iTween.Stop(gameObject);
                iTween.ValueTo(gameObject, new Hashtable() {
											{
										"from",
										1
									},
									{
										"to",
										0
									},
									{
										"time",
										0.25f
									},
									{
										"onupdate",
										"UpdateUiAlpha"
									},
									{
										"easetype",
										iTween.EaseType.easeInOutSine
									}});

                iTween.ValueTo(gameObject, new Hashtable() {
											{
										"from",
										1
									},
									{
										"to",
										0
									},
									{
										"time",
										0.25f
									},
									{
										"onupdate",
										"UpdateFontAlpha"
									},
									{
										"easetype",
										iTween.EaseType.easeInOutSine
									}});

                yield return new WaitForSeconds(0.08f);

                MainButtonIn();

                yield return new WaitForSeconds(0.07f);

                fadeBG.StopCoroutine("FadeOut");
                fadeBG.StopCoroutine("FadeIn");
                fadeBG.StartCoroutine("FadeOut");

                yield return new WaitForSeconds(0.3f);

                // Uses the same copy, change y, and assign back step as in SkillToMap, applied to
                // weaponsRootTrans.
                var cardTrans_Pos = 2000;
                var cardTrans_Temp_Pos_Y = weaponsRootTrans.localPosition;
                var cardTrans_Temp_Pos_Y_2 = (cardTrans_Temp_Pos_Y.y = cardTrans_Pos);
                var cardTrans_Temp_Pos_Y_3 = (weaponsRootTrans.localPosition = cardTrans_Temp_Pos_Y);

                mapDrag = true;
                detector.minDragDistance = 30;
            }
        }
}

/*
 * Runs the map screen's panel transitions as Unity coroutines. Each opener shown here first checks
 * that the map is idle and clears mapDrag. It then zooms the camera in, restarts the background
 * fade and runs 0.25-second alpha tweens. Next it slides its panel into place, and only after a
 * 0.4-second wait does it set the panel's own flag. The closers shown here reverse this only while
 * their panel flag is set and mapDrag is clear, restoring mapDrag and a 30-unit drag threshold at
 * the end. The boolean flags are the shared state that stops two transitions from overlapping, and
 * newLanguage holds a pending language until LanguageToSetting commits it.
 */
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;
using System.Collections;

public partial class MapLogic : MonoBehaviour
{
	/// <summary>
	/// Opens the pets panel only when the map is idle and no panel flag is set. mapDrag is cleared
	/// at once, so a second call during the waits fails this guard. petsDrag is set only after the
	/// 0.4 s slide, so code that checks it sees the panel as open only once it has settled.
	/// </summary>
	public virtual IEnumerator MapToPets()
	{
		if (mapDrag && !skillDrag && !statsDrag && !weaponsDrag && !trophyDrag && !settingDrag && !iapDrag && !petsDrag)
		{
			mapDrag = false;
			dragCam.CamZoomIn();
			MainButtonOut();
			// Both fade coroutines are stopped before FadeIn starts, so an unfinished FadeOut from
			// an earlier close cannot keep running against it.
			fadeBG.StopCoroutine("FadeOut");
			fadeBG.StopCoroutine("FadeIn");
			fadeBG.StartCoroutine("FadeIn");
			// Cancels any tween still running on this object, so the ValueTo calls below drive
			// UpdateUiAlpha and UpdateFontAlpha from 0 to 1 over 0.25 s without an older 1-to-0
			// tween competing.
			iTween.Stop(gameObject);
			iTween.ValueTo(gameObject, new Hash { { "from", 0 }, { "to", 1 }, { "time", 0.25f }, { "onupdate", "UpdateUiAlpha" }, { "easetype", iTween.EaseType.linear } });
			PetsFadeIn();
			iTween.ValueTo(gameObject, new Hash { { "from", 0 }, { "to", 1 }, { "time", 0.25f }, { "onupdate", "UpdateFontAlpha" }, { "easetype", iTween.EaseType.linear } });
			// The short wait lets the fade and tweens start before the slide clip is restarted.
			yield return new WaitForSeconds(0.015f);
			petsScrollAnim.Stop("Map_SkillMoveIn");
			petsScrollAnim.Play("Map_SkillMoveIn");
			// The pets root is placed along y, whereas the settings and IAP roots are placed along
			// x.
			petsRootTrans.localPosition = new Vector3(petsRootTrans.localPosition.x, 0, petsRootTrans.localPosition.z);
			yield return new WaitForSeconds(0.4f);
			petsDrag = true;
			// A 5-unit drag threshold applies while a panel is open; SettingToMap and IAPToMap put
			// it back to 30.
			detector.minDragDistance = 5;
			dragUI.choosePets = true;
		}
	}

	/// <summary>
	/// Closes the pets panel: the compiled PetsOutGenerator (MapLogic.WeaponsPetsOut.cs).
	/// </summary>
	public virtual IEnumerator PetsToMap()
	{
		return new PetsOutGenerator(this).GetEnumerator();
	}

	/// <summary>
	/// Uses the same guard and opening sequence as MapToPets, but slides the settings root to x = 0
	/// and sets settingDrag; dragUI is left untouched.
	/// </summary>
	public virtual IEnumerator MapToSetting()
	{
		if (mapDrag && !skillDrag && !statsDrag && !weaponsDrag && !trophyDrag && !settingDrag && !iapDrag && !petsDrag)
		{
			mapDrag = false;
			dragCam.CamZoomIn();
			MainButtonOut();
			fadeBG.StopCoroutine("FadeOut");
			fadeBG.StopCoroutine("FadeIn");
			fadeBG.StartCoroutine("FadeIn");
			iTween.Stop(gameObject);
			iTween.ValueTo(gameObject, new Hash { { "from", 0 }, { "to", 1 }, { "time", 0.25f }, { "onupdate", "UpdateUiAlpha" }, { "easetype", iTween.EaseType.linear } });
			iTween.ValueTo(gameObject, new Hash { { "from", 0 }, { "to", 1 }, { "time", 0.25f }, { "onupdate", "UpdateFontAlpha" }, { "easetype", iTween.EaseType.linear } });
			yield return new WaitForSeconds(0.015f);
			settingAnim.Stop("Map_SettingMoveIn");
			settingAnim.Play("Map_SettingMoveIn");
			settingRootTrans.localPosition = new Vector3(0, settingRootTrans.localPosition.y, settingRootTrans.localPosition.z);
			yield return new WaitForSeconds(0.4f);
			settingDrag = true;
			detector.minDragDistance = 5;
		}
	}

	/// <summary>
	/// Runs only while settings is open and the map is not. settingDrag is cleared first, so
	/// repeated calls during the waits do nothing. The main buttons return after 0.08 s and the
	/// background fade-out starts 0.07 s later. After another 0.3 s (0.45 s in all), the roots are
	/// parked and map input is restored.
	/// </summary>
	public virtual IEnumerator SettingToMap()
	{
		if (!mapDrag && settingDrag)
		{
			settingDrag = false;
			dragCam.CamZoomOut();
			iTween.Stop(gameObject);
			iTween.ValueTo(gameObject, new Hash { { "from", 1 }, { "to", 0 }, { "time", 0.25f }, { "onupdate", "UpdateUiAlpha" }, { "easetype", iTween.EaseType.linear } });
			iTween.ValueTo(gameObject, new Hash { { "from", 1 }, { "to", 0 }, { "time", 0.25f }, { "onupdate", "UpdateFontAlpha" }, { "easetype", iTween.EaseType.linear } });
			yield return new WaitForSeconds(0.08f);
			MainButtonIn();
			yield return new WaitForSeconds(0.07f);
			fadeBG.StopCoroutine("FadeOut");
			fadeBG.StopCoroutine("FadeIn");
			fadeBG.StartCoroutine("FadeOut");
			yield return new WaitForSeconds(0.3f);
			// The credits root is parked too, at the same -4000 that CreditsToSetting uses, so
			// closing settings leaves both subpanels in one state.
			settingRootTrans.localPosition = new Vector3(-3000, settingRootTrans.localPosition.y, settingRootTrans.localPosition.z);
			creditsRootTrans.localPosition = new Vector3(-4000, creditsRootTrans.localPosition.y, creditsRootTrans.localPosition.z);
			mapDrag = true;
			detector.minDragDistance = 30;
		}
	}

	/// <summary>
	/// Follows the same sequence as MapToSetting, reusing the Map_SettingMoveIn clip name on
	/// iapAnim and sliding the IAP root to x = 0.
	/// </summary>
	public virtual IEnumerator MapToIAP()
	{
		if (mapDrag && !skillDrag && !statsDrag && !weaponsDrag && !trophyDrag && !settingDrag && !iapDrag && !petsDrag)
		{
			mapDrag = false;
			dragCam.CamZoomIn();
			MainButtonOut();
			fadeBG.StopCoroutine("FadeOut");
			fadeBG.StopCoroutine("FadeIn");
			fadeBG.StartCoroutine("FadeIn");
			iTween.Stop(gameObject);
			iTween.ValueTo(gameObject, new Hash { { "from", 0 }, { "to", 1 }, { "time", 0.25f }, { "onupdate", "UpdateUiAlpha" }, { "easetype", iTween.EaseType.linear } });
			iTween.ValueTo(gameObject, new Hash { { "from", 0 }, { "to", 1 }, { "time", 0.25f }, { "onupdate", "UpdateFontAlpha" }, { "easetype", iTween.EaseType.linear } });
			yield return new WaitForSeconds(0.015f);
			iapAnim.Stop("Map_SettingMoveIn");
			iapAnim.Play("Map_SettingMoveIn");
			iapRootTrans.localPosition = new Vector3(0, iapRootTrans.localPosition.y, iapRootTrans.localPosition.z);
			yield return new WaitForSeconds(0.4f);
			iapDrag = true;
			detector.minDragDistance = 5;
		}
	}

	/// <summary>
	/// Mirrors SettingToMap for the IAP panel. Its guard fails while IAPProcessTrue has cleared
	/// iapDrag, so the panel cannot close while the process object is showing.
	/// </summary>
	public virtual IEnumerator IAPToMap()
	{
		if (!mapDrag && iapDrag)
		{
			iapDrag = false;
			dragCam.CamZoomOut();
			iTween.Stop(gameObject);
			iTween.ValueTo(gameObject, new Hash { { "from", 1 }, { "to", 0 }, { "time", 0.25f }, { "onupdate", "UpdateUiAlpha" }, { "easetype", iTween.EaseType.linear } });
			iTween.ValueTo(gameObject, new Hash { { "from", 1 }, { "to", 0 }, { "time", 0.25f }, { "onupdate", "UpdateFontAlpha" }, { "easetype", iTween.EaseType.linear } });
			yield return new WaitForSeconds(0.08f);
			MainButtonIn();
			yield return new WaitForSeconds(0.07f);
			fadeBG.StopCoroutine("FadeOut");
			fadeBG.StopCoroutine("FadeIn");
			fadeBG.StartCoroutine("FadeOut");
			yield return new WaitForSeconds(0.3f);
			// Only the IAP root is parked here; the credits root is not touched on this path.
			iapRootTrans.localPosition = new Vector3(-3000, iapRootTrans.localPosition.y, iapRootTrans.localPosition.z);
			mapDrag = true;
			detector.minDragDistance = 30;
		}
	}

	/// <summary>
	/// Clears iapDrag so IAPToMap's guard fails while the process object is active and its Process
	/// clip plays. IAPProcessFalse is the matching call that hides the object.
	/// </summary>
	public virtual void IAPProcessTrue()
	{
		iapDrag = false;
		iapProcessObj.SetActiveRecursively(true);
		iapProcessAnim.Play("Process");
	}

	public virtual void IAPProcessFalse()
	{
		// Sets iapDrag to true whatever its prior value, which re-enables IAPToMap.
		iapDrag = true;
		iapProcessObj.SetActiveRecursively(false);
	}

	/// <summary>
	/// Uses settingDrag as its guard and keeps it cleared for the whole swap. It fades out, plays
	/// the credits move-out clip and parks the credits root after 0.3 s. It then waits a frame,
	/// fades back in, replays the settings slide-in and sets settingDrag again after 0.4 s.
	/// </summary>
	public virtual IEnumerator CreditsToSetting()
	{
		if (!mapDrag && settingDrag)
		{
			settingDrag = false;
			iTween.Stop(gameObject);
			iTween.ValueTo(gameObject, new Hash { { "from", 1 }, { "to", 0 }, { "time", 0.25f }, { "onupdate", "UpdateUiAlpha" }, { "easetype", iTween.EaseType.linear } });
			iTween.ValueTo(gameObject, new Hash { { "from", 1 }, { "to", 0 }, { "time", 0.25f }, { "onupdate", "UpdateFontAlpha" }, { "easetype", iTween.EaseType.linear } });
			// Both credits clips are stopped before MoveOut plays, so a MoveIn still in progress
			// cannot continue underneath it.
			creditsAnim.Stop("Map_CreditsMoveIn");
			creditsAnim.Stop("Map_CreditsMoveOut");
			creditsAnim.Play("Map_CreditsMoveOut");
			yield return new WaitForSeconds(0.3f);
			creditsRootTrans.localPosition = new Vector3(-4000, creditsRootTrans.localPosition.y, creditsRootTrans.localPosition.z);
			// A one-frame yield separates the fade-out tweens from the fade-in tweens; the
			// iTween.Stop below cancels whatever remains of the first pair.
			yield return null;
			iTween.Stop(gameObject);
			iTween.ValueTo(gameObject, new Hash { { "from", 0 }, { "to", 1 }, { "time", 0.25f }, { "onupdate", "UpdateUiAlpha" }, { "easetype", iTween.EaseType.linear } });
			iTween.ValueTo(gameObject, new Hash { { "from", 0 }, { "to", 1 }, { "time", 0.25f }, { "onupdate", "UpdateFontAlpha" }, { "easetype", iTween.EaseType.linear } });
			yield return new WaitForSeconds(0.015f);
			settingAnim.Stop("Map_SettingMoveIn");
			settingAnim.Play("Map_SettingMoveIn");
			settingRootTrans.localPosition = new Vector3(0, settingRootTrans.localPosition.y, settingRootTrans.localPosition.z);
			yield return new WaitForSeconds(0.4f);
			settingDrag = true;
		}
	}

	/// <summary>
	/// Commits the choice made through EN or CH. If newLanguage differs from language (for example
	/// 1 against 0), it saves the value under Language, saves Map under LoadLevel, fades at speed 2
	/// and loads the Loading scene after 1.5 s. settingDrag stays false on that path. If the values
	/// match, it runs the same return-to-settings sequence as CreditsToSetting for the language
	/// root.
	/// </summary>
	public virtual IEnumerator LanguageToSetting()
	{
		if (!mapDrag && settingDrag)
		{
			if (newLanguage != language)
			{
				settingDrag = false;
				ES2.Save(newLanguage, "Language");
				ES2.Save("Map", "LoadLevel");
				fade.SendMessage("FadeSpeed", 2, SendMessageOptions.DontRequireReceiver);
				fade.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
				yield return new WaitForSeconds(1.5f);
				Application.LoadLevel("Loading");
			}
			else
			{
				settingDrag = false;
				iTween.Stop(gameObject);
				iTween.ValueTo(gameObject, new Hash { { "from", 1 }, { "to", 0 }, { "time", 0.25f }, { "onupdate", "UpdateUiAlpha" }, { "easetype", iTween.EaseType.linear } });
				iTween.ValueTo(gameObject, new Hash { { "from", 1 }, { "to", 0 }, { "time", 0.25f }, { "onupdate", "UpdateFontAlpha" }, { "easetype", iTween.EaseType.linear } });
				languageAnim.Stop("Map_CreditsMoveIn");
				languageAnim.Stop("Map_CreditsMoveOut");
				languageAnim.Play("Map_CreditsMoveOut");
				yield return new WaitForSeconds(0.3f);
				// SettingToMap does not reset this root, so this is the only place shown that
				// parks it.
				languageRootTrans.localPosition = new Vector3(-5000, languageRootTrans.localPosition.y, languageRootTrans.localPosition.z);
				yield return null;
				iTween.Stop(gameObject);
				iTween.ValueTo(gameObject, new Hash { { "from", 0 }, { "to", 1 }, { "time", 0.25f }, { "onupdate", "UpdateUiAlpha" }, { "easetype", iTween.EaseType.linear } });
				iTween.ValueTo(gameObject, new Hash { { "from", 0 }, { "to", 1 }, { "time", 0.25f }, { "onupdate", "UpdateFontAlpha" }, { "easetype", iTween.EaseType.linear } });
				yield return new WaitForSeconds(0.015f);
				settingAnim.Stop("Map_SettingMoveIn");
				settingAnim.Play("Map_SettingMoveIn");
				settingRootTrans.localPosition = new Vector3(0, settingRootTrans.localPosition.y, settingRootTrans.localPosition.z);
				yield return new WaitForSeconds(0.4f);
				settingDrag = true;
			}
		}
	}

	/// <summary>
	/// Only records the choice; nothing is saved or applied until LanguageToSetting compares it
	/// with language.
	/// </summary>
	public virtual void EN()
	{
		newLanguage = 0;
	}

	/// <summary>
	/// Sets the pending value to 1; like EN, it takes effect only through LanguageToSetting.
	/// </summary>
	public virtual void CH()
	{
		newLanguage = 1;
	}

	/// <summary>
	/// Opens the level group chosen by index. Its guard checks levelSelect instead of the trophy,
	/// setting, IAP and pets flags that the other openers test, and on success it sets levelSelect
	/// rather than a drag flag.
	/// </summary>
	public virtual IEnumerator MapToLevelGroup(int index)
	{
		if (mapDrag && !skillDrag && !statsDrag && !weaponsDrag && !levelSelect)
		{
			mapDrag = false;
			dragCam.CamZoomIn();
			MainButtonOut();
			fadeBG.StopCoroutine("FadeOut");
			fadeBG.StopCoroutine("FadeIn");
			fadeBG.StartCoroutine("FadeIn");
			iTween.Stop(gameObject);
			iTween.ValueTo(gameObject, new Hash { { "from", 0 }, { "to", 1 }, { "time", 0.25f }, { "onupdate", "UpdateUiAlpha" }, { "easetype", iTween.EaseType.linear } });
			iTween.ValueTo(gameObject, new Hash { { "from", 0 }, { "to", 1 }, { "time", 0.25f }, { "onupdate", "UpdateFontAlpha" }, { "easetype", iTween.EaseType.linear } });
			yield return new WaitForSeconds(0.015f);
			// The shared level info root is brought to y = 0 for every index before any group root
			// is shown.
			levelInfoRootTrans.localPosition = new Vector3(levelInfoRootTrans.localPosition.x, 0, levelInfoRootTrans.localPosition.z);
			// A matching index sends PlayStart, which is ignored if no receiver exists, and sets
			// that group's local y. Group 1 goes to 0, group 3 to -16 and the others to -12. An
			// index outside 1–11 and 1001–1004 shows no group but still plays the sound and sets
			// levelSelect.
			if (index == 1)
			{
				levelGroup01Trans.SendMessage("PlayStart", SendMessageOptions.DontRequireReceiver);
				levelGroup01Trans.localPosition = new Vector3(levelGroup01Trans.localPosition.x, 0, levelGroup01Trans.localPosition.z);
			}
			if (index == 2)
			{
				levelGroup02Trans.SendMessage("PlayStart", SendMessageOptions.DontRequireReceiver);
				levelGroup02Trans.localPosition = new Vector3(levelGroup02Trans.localPosition.x, -12, levelGroup02Trans.localPosition.z);
			}
			if (index == 3)
			{
				levelGroup03Trans.SendMessage("PlayStart", SendMessageOptions.DontRequireReceiver);
				levelGroup03Trans.localPosition = new Vector3(levelGroup03Trans.localPosition.x, -16, levelGroup03Trans.localPosition.z);
			}
			if (index == 4)
			{
				levelGroup04Trans.SendMessage("PlayStart", SendMessageOptions.DontRequireReceiver);
				levelGroup04Trans.localPosition = new Vector3(levelGroup04Trans.localPosition.x, -12, levelGroup04Trans.localPosition.z);
			}
			if (index == 5)
			{
				levelGroup05Trans.SendMessage("PlayStart", SendMessageOptions.DontRequireReceiver);
				levelGroup05Trans.localPosition = new Vector3(levelGroup05Trans.localPosition.x, -12, levelGroup05Trans.localPosition.z);
			}
			if (index == 6)
			{
				levelGroup06Trans.SendMessage("PlayStart", SendMessageOptions.DontRequireReceiver);
				levelGroup06Trans.localPosition = new Vector3(levelGroup06Trans.localPosition.x, -12, levelGroup06Trans.localPosition.z);
			}
			if (index == 7)
			{
				levelGroup07Trans.SendMessage("PlayStart", SendMessageOptions.DontRequireReceiver);
				levelGroup07Trans.localPosition = new Vector3(levelGroup07Trans.localPosition.x, -12, levelGroup07Trans.localPosition.z);
			}
			if (index == 8)
			{
				levelGroup08Trans.SendMessage("PlayStart", SendMessageOptions.DontRequireReceiver);
				levelGroup08Trans.localPosition = new Vector3(levelGroup08Trans.localPosition.x, -12, levelGroup08Trans.localPosition.z);
			}
			if (index == 9)
			{
				levelGroup09Trans.SendMessage("PlayStart", SendMessageOptions.DontRequireReceiver);
				levelGroup09Trans.localPosition = new Vector3(levelGroup09Trans.localPosition.x, -12, levelGroup09Trans.localPosition.z);
			}
			if (index == 10)
			{
				levelGroup10Trans.SendMessage("PlayStart", SendMessageOptions.DontRequireReceiver);
				levelGroup10Trans.localPosition = new Vector3(levelGroup10Trans.localPosition.x, -12, levelGroup10Trans.localPosition.z);
			}
			if (index == 11)
			{
				levelGroup11Trans.SendMessage("PlayStart", SendMessageOptions.DontRequireReceiver);
				levelGroup11Trans.localPosition = new Vector3(levelGroup11Trans.localPosition.x, -12, levelGroup11Trans.localPosition.z);
			}
			if (index == 1001)
			{
				levelGroup1001Trans.SendMessage("PlayStart", SendMessageOptions.DontRequireReceiver);
				levelGroup1001Trans.localPosition = new Vector3(levelGroup1001Trans.localPosition.x, -12, levelGroup1001Trans.localPosition.z);
			}
			if (index == 1002)
			{
				levelGroup1002Trans.SendMessage("PlayStart", SendMessageOptions.DontRequireReceiver);
				levelGroup1002Trans.localPosition = new Vector3(levelGroup1002Trans.localPosition.x, -12, levelGroup1002Trans.localPosition.z);
			}
			if (index == 1003)
			{
				levelGroup1003Trans.SendMessage("PlayStart", SendMessageOptions.DontRequireReceiver);
				levelGroup1003Trans.localPosition = new Vector3(levelGroup1003Trans.localPosition.x, -12, levelGroup1003Trans.localPosition.z);
			}
			if (index == 1004)
			{
				levelGroup1004Trans.SendMessage("PlayStart", SendMessageOptions.DontRequireReceiver);
				levelGroup1004Trans.localPosition = new Vector3(levelGroup1004Trans.localPosition.x, -12, levelGroup1004Trans.localPosition.z);
			}
			// Plays once per successful open, before the 0.4 s settle wait.
			AudioController.Play("PaperOpen");
			yield return new WaitForSeconds(0.4f);
			levelSelect = true;
			detector.minDragDistance = 5;
		}
	}
}

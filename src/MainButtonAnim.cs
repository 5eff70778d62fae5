/*
 * Forwards fade requests to seven menu buttons: each public method calls FadeIn or FadeOut on one
 * assigned Map_MainButton_tk2d and keeps no state of its own, so the button fields must be
 * assigned before any method runs.
 */
using System;
using UnityEngine;

[Serializable]
public class MainButtonAnim : MonoBehaviour
{
	public Map_MainButton_tk2d statsButton;

	public Map_MainButton_tk2d skillButton;

	public Map_MainButton_tk2d weaponsButton;

	public Map_MainButton_tk2d settingButton;

	public Map_MainButton_tk2d trophyButton;

	public Map_MainButton_tk2d petButton;

	public Map_MainButton_tk2d iAPButton;

	public MainButtonAnim()
	{
	}

	public virtual void OnDestroy()
	{
		statsButton = null;
		skillButton = null;
		weaponsButton = null;
		settingButton = null;
		trophyButton = null;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// Each pair of methods is a thin wrapper; nothing here tracks whether a button is already
	/// faded in or out.
	/// </summary>
	public virtual void StatsButtonFadeIn()
	{
		statsButton.FadeIn();
	}

	public virtual void StatsButtonFadeOut()
	{
		statsButton.FadeOut();
	}

	public virtual void SkillButtonFadeIn()
	{
		skillButton.FadeIn();
	}

	public virtual void SkillButtonFadeOut()
	{
		skillButton.FadeOut();
	}

	public virtual void WeaponsButtonFadeIn()
	{
		weaponsButton.FadeIn();
	}

	public virtual void WeaponsButtonFadeOut()
	{
		weaponsButton.FadeOut();
	}

	public virtual void SettingButtonFadeIn()
	{
		settingButton.FadeIn();
	}

	public virtual void SettingButtonFadeOut()
	{
		settingButton.FadeOut();
	}

	public virtual void TrophyButtonFadeIn()
	{
		trophyButton.FadeIn();
	}

	public virtual void TrophyButtonFadeOut()
	{
		trophyButton.FadeOut();
	}

	public virtual void IAPButtonFadeIn()
	{
		iAPButton.FadeIn();
	}

	public virtual void IAPButtonFadeOut()
	{
		iAPButton.FadeOut();
	}

	public virtual void PetButtonFadeIn()
	{
		petButton.FadeIn();
	}

	public virtual void PetButtonFadeOut()
	{
		petButton.FadeOut();
	}

	public virtual void Main()
	{
	}
}

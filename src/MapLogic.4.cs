using Boo.Lang;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public partial class MapLogic : MonoBehaviour
{
	internal sealed partial class dnk : GenericGenerator<WaitForSeconds>
	{
		internal sealed partial class dnl : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			public override bool MoveNext()
			{
				// State 0 is the entry call, and state 1 means finished. Each Yield stores the
				// next state and hands Unity the delay to wait before resuming.
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					msq.MainButtonIn();
					return Yield(3, new WaitForSeconds(0.07f));
				case 3:
					// Both fade coroutines are stopped before FadeOut is restarted, so a FadeIn
					// still running cannot fight it. StopCoroutine by name reaches only coroutines
					// started by name.
					msq.fadeBG.StopCoroutine("FadeOut");
					msq.fadeBG.StopCoroutine("FadeIn");
					msq.fadeBG.StartCoroutine("FadeOut");
					return Yield(4, new WaitForSeconds(0.3f));
				case 4:
					// The panel is pushed off-screen only after the 0.08 + 0.07 + 0.3 s waits, so
					// it stays visible while the fades run. Map dragging comes back in the same
					// step.
					mso = 3000;
					msp = msq.trophyRootTrans.localPosition;
					msp.x = mso;
					msq.trophyRootTrans.localPosition = msp;
					msq.mapDrag = true;
					// A drag threshold of 30 on the map and 5 inside panels makes small movements
					// count as drags only while a panel is open.
					msq.detector.minDragDistance = 30;
					break;
				default:
					// This closes only while the trophy panel is open and map dragging is still
					// off. Clearing trophyDrag below makes a second call during the close fall
					// through and end.
					if (msq.mapDrag || !msq.trophyDrag)
					{
						break;
					}
					msq.trophyDrag = false;
					msq.dragCam.CamZoomOut();
					// Stopping the tweens on this object first keeps an earlier open fade from
					// still driving the same alpha callbacks.
					iTween.Stop(msq.gameObject);
					Hash uiFade = new Hash();
					uiFade.Add("from", 1);
					uiFade.Add("to", 0);
					uiFade.Add("time", 0.25f);
					uiFade.Add("onupdate", "UpdateUiAlpha");
					uiFade.Add("easetype", iTween.EaseType.linear);
					iTween.ValueTo(msq.gameObject, uiFade);
					Hash fontFade = new Hash();
					fontFade.Add("from", 1);
					fontFade.Add("to", 0);
					fontFade.Add("time", 0.25f);
					fontFade.Add("onupdate", "UpdateFontAlpha");
					fontFade.Add("easetype", iTween.EaseType.linear);
					iTween.ValueTo(msq.gameObject, fontFade);
					return Yield(2, new WaitForSeconds(0.08f));
				}
				YieldDefault(1);
				return false;
			}
		}
	}

	/// <summary>
	/// This generator opens the stats panel: it zooms in, fades the interface in, then slides the
	/// panel to y 0.
	/// </summary>
	[Serializable]
	internal sealed class StatsInGenerator : GenericGenerator<WaitForSeconds>
	{
		[Serializable]
		internal sealed class StatsInEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal int targetY;

			internal Vector3 position;

			internal MapLogic owner;

			public StatsInEnumerator(MapLogic self_)
			{
				owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					// Stopping the clip before playing it restarts the slide from its first frame,
					// even if it was partway through.
					owner.statsRootAnim.Stop("Map_StatsMoveIn");
					owner.statsRootAnim.Play("Map_StatsMoveIn");
					// A local y of 0 is the on-screen resting place. The closing coroutines move
					// it back to 2000.
					targetY = 0;
					position = owner.statsRootTrans.localPosition;
					position.y = targetY;
					owner.statsRootTrans.localPosition = position;
					// This 0.3 s matches the slide clip. Panel dragging turns on only afterwards,
					// so input during the slide goes nowhere.
					return Yield(3, new WaitForSeconds(0.3f));
				case 3:
					owner.statsDrag = true;
					owner.detector.minDragDistance = 5;
					break;
				default:
					// The panel opens only from plain map mode with no other panel open, so a
					// repeated tap or a tap while another panel is up does nothing and the
					// coroutine ends at once.
					if (!owner.mapDrag || owner.skillDrag || owner.statsDrag || owner.weaponsDrag || owner.trophyDrag || owner.settingDrag || owner.iapDrag || owner.petsDrag)
					{
						break;
					}
					// mapDrag is cleared first so the guard above rejects any other open request
					// until this panel closes again.
					owner.mapDrag = false;
					owner.dragCam.CamZoomIn();
					owner.MainButtonOut();
					owner.fadeBG.StopCoroutine("FadeOut");
					owner.fadeBG.StopCoroutine("FadeIn");
					owner.fadeBG.StartCoroutine("FadeIn");
					iTween.Stop(owner.gameObject);
					Hash uiFade = new Hash();
					uiFade.Add("from", 0);
					uiFade.Add("to", 1);
					uiFade.Add("time", 0.25f);
					uiFade.Add("onupdate", "UpdateUiAlpha");
					uiFade.Add("easetype", iTween.EaseType.linear);
					iTween.ValueTo(owner.gameObject, uiFade);
					owner.IconFadeIn();
					Hash fontFade = new Hash();
					fontFade.Add("from", 0);
					fontFade.Add("to", 1);
					fontFade.Add("time", 0.25f);
					fontFade.Add("onupdate", "UpdateFontAlpha");
					fontFade.Add("easetype", iTween.EaseType.linear);
					iTween.ValueTo(owner.gameObject, fontFade);
					// DontRequireReceiver keeps this from logging an error when nothing on the
					// panel handles TypeText0.
					owner.statsRootAnim.gameObject.SendMessage("TypeText0", SendMessageOptions.DontRequireReceiver);
					// The short 0.015 s yield lets the camera zoom and fades start before the
					// panel animation runs in state 2.
					return Yield(2, new WaitForSeconds(0.015f));
				}
				YieldDefault(1);
				return false;
			}
		}

		internal MapLogic owner;

		public StatsInGenerator(MapLogic self_)
		{
			owner = self_;
		}

		/// <summary>
		/// Each enumeration gets a new enumerator, so every StartCoroutine runs from state 0 with
		/// its own fields.
		/// </summary>
		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new StatsInEnumerator(owner);
		}
	}

	/// <summary>
	/// This generator closes the stats panel. It saves and plays the Buy sound only when points
	/// rose or the outfit changed, and plays Button2 otherwise.
	/// </summary>
	[Serializable]
	internal sealed class StatsOutGenerator : GenericGenerator<WaitForSeconds>
	{
		[Serializable]
		internal sealed class StatsOutEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal int savedOffsetY;

			internal Vector3 savedPosition;

			internal int offsetY;

			internal Vector3 position;

			internal MapLogic owner;

			public StatsOutEnumerator(MapLogic self_)
			{
				owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					// This repeats the fade-out from the plain path for the save path. The fade is
					// delayed there so the save feedback shows first.
					iTween.Stop(owner.gameObject);
					Hash savedUiFade = new Hash();
					savedUiFade.Add("from", 1);
					savedUiFade.Add("to", 0);
					savedUiFade.Add("time", 0.25f);
					savedUiFade.Add("onupdate", "UpdateUiAlpha");
					savedUiFade.Add("easetype", iTween.EaseType.linear);
					iTween.ValueTo(owner.gameObject, savedUiFade);
					owner.IconFadeOut();
					Hash savedFontFade = new Hash();
					savedFontFade.Add("from", 1);
					savedFontFade.Add("to", 0);
					savedFontFade.Add("time", 0.25f);
					savedFontFade.Add("onupdate", "UpdateFontAlpha");
					savedFontFade.Add("easetype", iTween.EaseType.linear);
					iTween.ValueTo(owner.gameObject, savedFontFade);
					owner.dragCam.CamZoomOut();
					return Yield(3, new WaitForSeconds(0.08f));
				case 3:
					owner.MainButtonIn();
					return Yield(4, new WaitForSeconds(0.07f));
				case 4:
					owner.fadeBG.StopCoroutine("FadeOut");
					owner.fadeBG.StopCoroutine("FadeIn");
					owner.fadeBG.StartCoroutine("FadeOut");
					return Yield(5, new WaitForSeconds(0.3f));
				case 5:
					// Both close paths end the same way: y 2000 hides the panel, and map dragging
					// comes back with the wider threshold.
					savedOffsetY = 2000;
					savedPosition = owner.statsRootTrans.localPosition;
					savedPosition.y = savedOffsetY;
					owner.statsRootTrans.localPosition = savedPosition;
					owner.mapDrag = true;
					owner.detector.minDragDistance = 30;
					break;
				case 6:
					owner.MainButtonIn();
					return Yield(7, new WaitForSeconds(0.07f));
				case 7:
					owner.fadeBG.StopCoroutine("FadeOut");
					owner.fadeBG.StopCoroutine("FadeIn");
					owner.fadeBG.StartCoroutine("FadeOut");
					return Yield(8, new WaitForSeconds(0.3f));
				case 8:
					offsetY = 2000;
					position = owner.statsRootTrans.localPosition;
					position.y = offsetY;
					owner.statsRootTrans.localPosition = position;
					owner.mapDrag = true;
					owner.detector.minDragDistance = 30;
					break;
				default:
					// This closes only while stats is open and map dragging is off. statsDrag is
					// cleared first so overlapping calls do nothing.
					if (owner.mapDrag || !owner.statsDrag)
					{
						break;
					}
					owner.statsDrag = false;
					// Points count as changed only when one has risen above its last saved value.
					// The outfit counts on any difference. The save path runs states 2 to 5, and
					// the plain path runs states 6 to 8.
					if (owner.statsRoot.atkPoint > owner.statsRoot.lastAtkPoint || owner.statsRoot.defPoint > owner.statsRoot.lastDefPoint || owner.statsRoot.magicPoint > owner.statsRoot.lastMagicPoint || owner.statsRoot.dexPoint > owner.statsRoot.lastDexPoint || owner.statsRoot.lastOutfitIndex != owner.statsRoot.outfitIndex)
					{
						owner.statsRoot.SaveStats();
						owner.statsRoot.SelectFade();
						owner.statsRoot.TipNewText();
						AudioController.Play("Buy");
						// This extra 0.45 s delay lets the purchase sound and selection fade play
						// before the panel starts to fade out in state 2.
						return Yield(2, new WaitForSeconds(0.45f));
					}
					AudioController.Play("Button2");
					owner.statsRoot.SelectFade();
					owner.statsRoot.TipNewText();
					iTween.Stop(owner.gameObject);
					Hash uiFade = new Hash();
					uiFade.Add("from", 1);
					uiFade.Add("to", 0);
					uiFade.Add("time", 0.25f);
					uiFade.Add("onupdate", "UpdateUiAlpha");
					uiFade.Add("easetype", iTween.EaseType.linear);
					iTween.ValueTo(owner.gameObject, uiFade);
					owner.IconFadeOut();
					Hash fontFade = new Hash();
					fontFade.Add("from", 1);
					fontFade.Add("to", 0);
					fontFade.Add("time", 0.25f);
					fontFade.Add("onupdate", "UpdateFontAlpha");
					fontFade.Add("easetype", iTween.EaseType.linear);
					iTween.ValueTo(owner.gameObject, fontFade);
					owner.dragCam.CamZoomOut();
					return Yield(6, new WaitForSeconds(0.08f));
				}
				YieldDefault(1);
				return false;
			}
		}

		internal MapLogic owner;

		public StatsOutGenerator(MapLogic self_)
		{
			owner = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new StatsOutEnumerator(owner);
		}
	}

	/// <summary>
	/// This generator opens the weapons panel using the same steps as stats.
	/// </summary>
	[Serializable]
	internal sealed class WeaponsInGenerator : GenericGenerator<WaitForSeconds>
	{
		[Serializable]
		internal sealed class WeaponsInEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal int targetY;

			internal Vector3 position;

			internal MapLogic owner;

			public WeaponsInEnumerator(MapLogic self_)
			{
				owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					// The weapons panel reuses the skill slide clip. Its wait of 0.4 s is longer
					// than the 0.3 s stats wait.
					owner.weaponsScrollAnim.Stop("Map_SkillMoveIn");
					owner.weaponsScrollAnim.Play("Map_SkillMoveIn");
					targetY = 0;
					position = owner.weaponsRootTrans.localPosition;
					position.y = targetY;
					owner.weaponsRootTrans.localPosition = position;
					return Yield(3, new WaitForSeconds(0.4f));
				case 3:
					owner.weaponsDrag = true;
					owner.detector.minDragDistance = 5;
					break;
				default:
					// This uses the same any-panel-open guard as stats, so only one panel can open
					// at a time.
					if (!owner.mapDrag || owner.skillDrag || owner.statsDrag || owner.weaponsDrag || owner.trophyDrag || owner.settingDrag || owner.iapDrag || owner.petsDrag)
					{
						break;
					}
					owner.mapDrag = false;
					owner.dragCam.CamZoomIn();
					owner.MainButtonOut();
					owner.fadeBG.StopCoroutine("FadeOut");
					owner.fadeBG.StopCoroutine("FadeIn");
					owner.fadeBG.StartCoroutine("FadeIn");
					iTween.Stop(owner.gameObject);
					Hash uiFade = new Hash();
					uiFade.Add("from", 0);
					uiFade.Add("to", 1);
					uiFade.Add("time", 0.25f);
					uiFade.Add("onupdate", "UpdateUiAlpha");
					uiFade.Add("easetype", iTween.EaseType.linear);
					iTween.ValueTo(owner.gameObject, uiFade);
					// WeaponsFadeIn takes the place of IconFadeIn. The rest of the sequence
					// matches opening stats.
					owner.WeaponsFadeIn();
					Hash fontFade = new Hash();
					fontFade.Add("from", 0);
					fontFade.Add("to", 1);
					fontFade.Add("time", 0.25f);
					fontFade.Add("onupdate", "UpdateFontAlpha");
					fontFade.Add("easetype", iTween.EaseType.linear);
					iTween.ValueTo(owner.gameObject, fontFade);
					return Yield(2, new WaitForSeconds(0.015f));
				}
				YieldDefault(1);
				return false;
			}
		}

		internal MapLogic owner;

		public WeaponsInGenerator(MapLogic self_)
		{
			owner = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new WeaponsInEnumerator(owner);
		}
	}

	/// <summary>
	/// This generator closes the weapons panel and resets card colours once it is hidden.
	/// </summary>
	[Serializable]
	internal sealed class WeaponsOutGenerator : GenericGenerator<WaitForSeconds>
	{
		[Serializable]
		internal sealed class WeaponsOutEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal int index;

			internal int offsetY;

			internal Vector3 position;

			internal MapLogic owner;

			public WeaponsOutEnumerator(MapLogic self_)
			{
				owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					owner.MainButtonIn();
					return Yield(3, new WaitForSeconds(0.07f));
				case 3:
					owner.fadeBG.StopCoroutine("FadeOut");
					owner.fadeBG.StopCoroutine("FadeIn");
					owner.fadeBG.StartCoroutine("FadeOut");
					return Yield(4, new WaitForSeconds(0.3f));
				case 4:
					// Card colours are reset only after the panel has faded, so no colour jump is
					// visible. The loop does nothing when cards is empty.
					index = 0;
					for (; index < owner.cards.Length; index++)
					{
						owner.cards[index].ResetColor();
					}
					offsetY = 2000;
					position = owner.weaponsRootTrans.localPosition;
					position.y = offsetY;
					owner.weaponsRootTrans.localPosition = position;
					owner.mapDrag = true;
					owner.detector.minDragDistance = 30;
					break;
				default:
					// The guard mirrors the other close paths. weaponsDrag is cleared right away
					// to block repeat calls.
					if (owner.mapDrag || !owner.weaponsDrag)
					{
						break;
					}
					owner.weaponsDrag = false;
					owner.dragCam.CamZoomOut();
					iTween.Stop(owner.gameObject);
					Hash uiFade = new Hash();
					uiFade.Add("from", 1);
					uiFade.Add("to", 0);
					uiFade.Add("time", 0.25f);
					uiFade.Add("onupdate", "UpdateUiAlpha");
					uiFade.Add("easetype", iTween.EaseType.linear);
					iTween.ValueTo(owner.gameObject, uiFade);
					owner.WeaponsFadeOut();
					Hash fontFade = new Hash();
					fontFade.Add("from", 1);
					fontFade.Add("to", 0);
					fontFade.Add("time", 0.25f);
					fontFade.Add("onupdate", "UpdateFontAlpha");
					fontFade.Add("easetype", iTween.EaseType.linear);
					iTween.ValueTo(owner.gameObject, fontFade);
					return Yield(2, new WaitForSeconds(0.08f));
				}
				YieldDefault(1);
				return false;
			}
		}

		internal MapLogic owner;

		public WeaponsOutGenerator(MapLogic self_)
		{
			owner = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new WeaponsOutEnumerator(owner);
		}
	}

	/// <summary>
	/// This generator opens the pets panel and enables pet choosing when the slide ends.
	/// </summary>
	[Serializable]
	internal sealed class PetsInGenerator : GenericGenerator<WaitForSeconds>
	{
		[Serializable]
		internal sealed class PetsInEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal int targetY;

			internal Vector3 position;

			internal MapLogic owner;

			public PetsInEnumerator(MapLogic self_)
			{
				owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					owner.petsScrollAnim.Stop("Map_SkillMoveIn");
					owner.petsScrollAnim.Play("Map_SkillMoveIn");
					targetY = 0;
					position = owner.petsRootTrans.localPosition;
					position.y = targetY;
					owner.petsRootTrans.localPosition = position;
					return Yield(3, new WaitForSeconds(0.4f));
				case 3:
					owner.petsDrag = true;
					owner.detector.minDragDistance = 5;
					// choosePets is set only after the slide finishes, together with petsDrag.
					owner.dragUI.choosePets = true;
					break;
				default:
					if (!owner.mapDrag || owner.skillDrag || owner.statsDrag || owner.weaponsDrag || owner.trophyDrag || owner.settingDrag || owner.iapDrag || owner.petsDrag)
					{
						break;
					}
					owner.mapDrag = false;
					owner.dragCam.CamZoomIn();
					owner.MainButtonOut();
					owner.fadeBG.StopCoroutine("FadeOut");
					owner.fadeBG.StopCoroutine("FadeIn");
					owner.fadeBG.StartCoroutine("FadeIn");
					iTween.Stop(owner.gameObject);
					Hash uiFade = new Hash();
					uiFade.Add("from", 0);
					uiFade.Add("to", 1);
					uiFade.Add("time", 0.25f);
					uiFade.Add("onupdate", "UpdateUiAlpha");
					uiFade.Add("easetype", iTween.EaseType.linear);
					iTween.ValueTo(owner.gameObject, uiFade);
					owner.PetsFadeIn();
					Hash fontFade = new Hash();
					fontFade.Add("from", 0);
					fontFade.Add("to", 1);
					fontFade.Add("time", 0.25f);
					fontFade.Add("onupdate", "UpdateFontAlpha");
					fontFade.Add("easetype", iTween.EaseType.linear);
					iTween.ValueTo(owner.gameObject, fontFade);
					return Yield(2, new WaitForSeconds(0.015f));
				}
				YieldDefault(1);
				return false;
			}
		}

		internal MapLogic owner;

		public PetsInGenerator(MapLogic self_)
		{
			owner = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new PetsInEnumerator(owner);
		}
	}

	/// <summary>
	/// This generator closes the pets panel and moves it to y 6000.
	/// </summary>
	[Serializable]
	internal sealed class PetsOutGenerator : GenericGenerator<WaitForSeconds>
	{
		[Serializable]
		internal sealed class PetsOutEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal int index;

			internal int offsetY;

			internal Vector3 position;

			internal MapLogic owner;

			public PetsOutEnumerator(MapLogic self_)
			{
				owner = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					owner.MainButtonIn();
					return Yield(3, new WaitForSeconds(0.07f));
				case 3:
					owner.fadeBG.StopCoroutine("FadeOut");
					owner.fadeBG.StopCoroutine("FadeIn");
					owner.fadeBG.StartCoroutine("FadeOut");
					return Yield(4, new WaitForSeconds(0.3f));
				case 4:
					index = 0;
					for (; index < owner.cards.Length; index++)
					{
						owner.pets[index].ResetColor();
					}
					// The pets panel rests off-screen at y 6000, not the 2000 used by stats and
					// weapons.
					offsetY = 6000;
					position = owner.petsRootTrans.localPosition;
					position.y = offsetY;
					owner.petsRootTrans.localPosition = position;
					owner.mapDrag = true;
					owner.detector.minDragDistance = 30;
					break;
				default:
					// The guard mirrors the other close paths. petsDrag is cleared right away to
					// block repeat calls.
					if (owner.mapDrag || !owner.petsDrag)
					{
						break;
					}
					owner.petsDrag = false;
					owner.dragCam.CamZoomOut();
					iTween.Stop(owner.gameObject);
					Hash uiFade = new Hash();
					uiFade.Add("from", 1);
					uiFade.Add("to", 0);
					uiFade.Add("time", 0.25f);
					uiFade.Add("onupdate", "UpdateUiAlpha");
					uiFade.Add("easetype", iTween.EaseType.linear);
					iTween.ValueTo(owner.gameObject, uiFade);
					owner.PetsFadeOut();
					Hash fontFade = new Hash();
					fontFade.Add("from", 1);
					fontFade.Add("to", 0);
					fontFade.Add("time", 0.25f);
					fontFade.Add("onupdate", "UpdateFontAlpha");
					fontFade.Add("easetype", iTween.EaseType.linear);
					iTween.ValueTo(owner.gameObject, fontFade);
					return Yield(2, new WaitForSeconds(0.08f));
				}
				YieldDefault(1);
				return false;
			}
		}

		internal MapLogic owner;

		public PetsOutGenerator(MapLogic self_)
		{
			owner = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new PetsOutEnumerator(owner);
		}
	}

	[Serializable]
	internal sealed partial class dny : GenericGenerator<WaitForSeconds>
	{
		[Serializable]
		internal sealed partial class dnz : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal int mtu;

			internal Vector3 mtv;

			internal MapLogic mtw;

			public dnz(MapLogic self_)
			{
				mtw = self_;
			}
		}

		internal MapLogic mtt;

		public dny(MapLogic self_)
		{
			mtt = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new dnz(mtt);
		}
	}
}

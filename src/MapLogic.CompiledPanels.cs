/*
 * Runs the timed switches between the scrollable map and its overlay panels: skill, trophy, stats,
 * weapons, pets, setting, IAP and the level groups. Each generator's enumerator moves through
 * numbered states, one step per MoveNext. The openers first check the owner's mapDrag and panel
 * flags, then zoom the drag camera in, call MainButtonOut and fade the background and UI in. After
 * a wait they place the panel, set its flag and lower detector.minDragDistance to 5. The closers
 * clear the flag at once and restore mapDrag and a threshold of 30 only at the end. While a switch
 * runs, mapDrag and the panel flag are both false, so any open guard needing mapDrag, or close
 * guard needing the flag, refuses a second start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;

public partial class MapLogic : MonoBehaviour
{
	internal sealed partial class MapToSettingGenerator : GenericGenerator<WaitForSeconds>
	{
		internal sealed partial class MapToSettingEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			/// <summary>
			/// The first call has a state with no case, so it runs the entry guard below. If the
			/// guard passes, a 0.015 s wait leads to state 2, which shows the panel. A 0.4 s wait
			/// then leads to state 3, which marks the panel open. From the map that is 0.015 + 0.4
			/// = 0.415 s before settingDrag turns true.
			/// </summary>
			public override bool MoveNext()
			{
				// Yield stores the next state along with the value handed out, so the next
				// MoveNext resumes at the matching case. State 1 is the finished state that every
				// path ends in.
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					// Stopping the clip before playing it rewinds it, so a repeated open starts
					// the slide-in from its first frame.
					owner.settingAnim.Stop("Map_SettingMoveIn");
					owner.settingAnim.Play("Map_SettingMoveIn");
					settingX = 0;
					// localPosition hands back a struct copy. The position is read into a field,
					// changed on x and written back, because assigning the axis straight on the
					// property would not compile.
					settingPosition = owner.settingRootTrans.localPosition;
					settingPosition.x = settingX;
					owner.settingRootTrans.localPosition = settingPosition;
					// settingDrag stays false during this 0.4 s wait, so both the open guards and
					// SettingToMap's close guard reject a new switch until state 3 runs.
					return Yield(3, new WaitForSeconds(0.4f));
				case 3:
					owner.settingDrag = true;
					// The drag threshold is 5 while the panel is open; the closing enumerators put
					// it back to 30 for the map.
					owner.detector.minDragDistance = 5;
					// YieldDefault(1) moves to the finished state, and returning false ends the
					// sequence without handing out that default value.
					YieldDefault(1);
					return false;
				}
				// Opens only from the map: mapDrag must be true and every panel flag false. For
				// example, with the IAP panel open, iapDrag is true and mapDrag false, so this
				// returns false at once and nothing moves.
				if (!owner.mapDrag || owner.skillDrag || owner.statsDrag || owner.weaponsDrag || owner.trophyDrag || owner.settingDrag || owner.iapDrag || owner.petsDrag)
				{
					YieldDefault(1);
					return false;
				}
				// mapDrag is cleared here, before any wait, so the other open guards, which all
				// need mapDrag, fail while this switch runs.
				owner.mapDrag = false;
				owner.dragCam.CamZoomIn();
				owner.MainButtonOut();
				// Both fades are stopped by name before FadeIn restarts, so a FadeOut left running
				// by a close cannot drive the background at the same time.
				owner.fadeBG.StopCoroutine("FadeOut");
				owner.fadeBG.StopCoroutine("FadeIn");
				owner.fadeBG.StartCoroutine("FadeIn");
				// Stopping every tween on the owner first drops any alpha tween still running the
				// other way. UpdateUiAlpha and UpdateFontAlpha then receive only the 0 to 1 values
				// started below.
				iTween.Stop(owner.gameObject);
				// iTween passes each tweened value to the owner's UpdateUiAlpha over 0.25 s on a
				// linear curve, so halfway through the value is 0.5.
				iTween.ValueTo(owner.gameObject, new Hash
				{
					{ "from", 0 },
					{ "to", 1 },
					{ "time", 0.25f },
					{ "onupdate", "UpdateUiAlpha" },
					{ "easetype", iTween.EaseType.linear }
				});
				iTween.ValueTo(owner.gameObject, new Hash
				{
					{ "from", 0 },
					{ "to", 1 },
					{ "time", 0.25f },
					{ "onupdate", "UpdateFontAlpha" },
					{ "easetype", iTween.EaseType.linear }
				});
				// The panel is placed only after this 0.015 s wait, once the zoom and both fades
				// have been started.
				return Yield(2, new WaitForSeconds(0.015f));
			}
		}
	}

	/// <summary>
	/// Closes the setting panel and returns to the map. Each GetEnumerator call builds a fresh
	/// enumerator over the same owner, so the sequence can be run again from its guard.
	/// </summary>
	[Serializable]
	internal sealed class SettingToMapGenerator : GenericGenerator<WaitForSeconds>
	{
		internal MapLogic owner;

		public SettingToMapGenerator(MapLogic self_)
		{
			owner = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new SettingToMapEnumerator(owner);
		}

		[Serializable]
		internal sealed class SettingToMapEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			/// <summary>
			/// The x targets and position copies used in state 4 are kept as fields so they survive
			/// between MoveNext calls.
			/// </summary>
			internal int settingX;

			internal Vector3 settingPosition;

			internal int creditsX;

			internal Vector3 creditsPosition;

			internal MapLogic owner;

			public SettingToMapEnumerator(MapLogic self_)
			{
				owner = self_;
			}

			/// <summary>
			/// Timeline from the open panel: guard, 0.08 s, MainButtonIn, 0.07 s, background
			/// FadeOut, 0.3 s, then the roots move off and mapDrag returns. That is 0.08 + 0.07 +
			/// 0.3 = 0.45 s in all.
			/// </summary>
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
					// Both the setting root (x -3000) and the credits root (x -4000) are moved,
					// whichever of them was in place.
					settingX = -3000;
					settingPosition = owner.settingRootTrans.localPosition;
					settingPosition.x = settingX;
					owner.settingRootTrans.localPosition = settingPosition;
					creditsX = -4000;
					creditsPosition = owner.creditsRootTrans.localPosition;
					creditsPosition.x = creditsX;
					owner.creditsRootTrans.localPosition = creditsPosition;
					// mapDrag is restored last, after the move, so the map accepts new opens only
					// once the panels have been shifted.
					owner.mapDrag = true;
					owner.detector.minDragDistance = 30;
					YieldDefault(1);
					return false;
				}
				// Closes only while the setting panel is open and the map is not. With mapDrag
				// true or settingDrag false, it ends without any effect.
				if (owner.mapDrag || !owner.settingDrag)
				{
					YieldDefault(1);
					return false;
				}
				// The flag is cleared at once, so a second close request during the 0.45 s
				// sequence fails the guard above.
				owner.settingDrag = false;
				owner.dragCam.CamZoomOut();
				iTween.Stop(owner.gameObject);
				// These tweens run from 1 to 0 over 0.25 s, the reverse of the open fades.
				iTween.ValueTo(owner.gameObject, new Hash
				{
					{ "from", 1 },
					{ "to", 0 },
					{ "time", 0.25f },
					{ "onupdate", "UpdateUiAlpha" },
					{ "easetype", iTween.EaseType.linear }
				});
				iTween.ValueTo(owner.gameObject, new Hash
				{
					{ "from", 1 },
					{ "to", 0 },
					{ "time", 0.25f },
					{ "onupdate", "UpdateFontAlpha" },
					{ "easetype", iTween.EaseType.linear }
				});
				return Yield(2, new WaitForSeconds(0.08f));
			}
		}
	}

	/// <summary>
	/// Opens the IAP panel with the same guard, waits and fades as MapToSettingGenerator. Only the
	/// Animation, the transform and the flag set in state 3 differ.
	/// </summary>
	[Serializable]
	internal sealed class MapToIAPGenerator : GenericGenerator<WaitForSeconds>
	{
		internal MapLogic owner;

		public MapToIAPGenerator(MapLogic self_)
		{
			owner = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new MapToIAPEnumerator(owner);
		}

		[Serializable]
		internal sealed class MapToIAPEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal int iapX;

			internal Vector3 iapPosition;

			internal MapLogic owner;

			public MapToIAPEnumerator(MapLogic self_)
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
					// The IAP Animation plays a clip named Map_SettingMoveIn, the same name the
					// setting panel plays on its own Animation.
					owner.iapAnim.Stop("Map_SettingMoveIn");
					owner.iapAnim.Play("Map_SettingMoveIn");
					iapX = 0;
					iapPosition = owner.iapRootTrans.localPosition;
					iapPosition.x = iapX;
					owner.iapRootTrans.localPosition = iapPosition;
					return Yield(3, new WaitForSeconds(0.4f));
				case 3:
					// iapDrag turns true only after the 0.4 s slide; IAPToMap's guard requires
					// this flag.
					owner.iapDrag = true;
					owner.detector.minDragDistance = 5;
					YieldDefault(1);
					return false;
				}
				// This is the same guard as the other panel openers: any open panel flag, or
				// mapDrag false, ends the sequence on the first call.
				if (!owner.mapDrag || owner.skillDrag || owner.statsDrag || owner.weaponsDrag || owner.trophyDrag || owner.settingDrag || owner.iapDrag || owner.petsDrag)
				{
					YieldDefault(1);
					return false;
				}
				owner.mapDrag = false;
				owner.dragCam.CamZoomIn();
				owner.MainButtonOut();
				owner.fadeBG.StopCoroutine("FadeOut");
				owner.fadeBG.StopCoroutine("FadeIn");
				owner.fadeBG.StartCoroutine("FadeIn");
				iTween.Stop(owner.gameObject);
				iTween.ValueTo(owner.gameObject, new Hash
				{
					{ "from", 0 },
					{ "to", 1 },
					{ "time", 0.25f },
					{ "onupdate", "UpdateUiAlpha" },
					{ "easetype", iTween.EaseType.linear }
				});
				iTween.ValueTo(owner.gameObject, new Hash
				{
					{ "from", 0 },
					{ "to", 1 },
					{ "time", 0.25f },
					{ "onupdate", "UpdateFontAlpha" },
					{ "easetype", iTween.EaseType.linear }
				});
				return Yield(2, new WaitForSeconds(0.015f));
			}
		}
	}

	/// <summary>
	/// Closes the IAP panel. Unlike SettingToMap, it moves only the IAP root, to x -3000, and
	/// leaves the credits root alone.
	/// </summary>
	[Serializable]
	internal sealed class IAPToMapGenerator : GenericGenerator<WaitForSeconds>
	{
		internal MapLogic owner;

		public IAPToMapGenerator(MapLogic self_)
		{
			owner = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new IAPToMapEnumerator(owner);
		}

		[Serializable]
		internal sealed class IAPToMapEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal int iapX;

			internal Vector3 iapPosition;

			internal MapLogic owner;

			public IAPToMapEnumerator(MapLogic self_)
			{
				owner = self_;
			}

			/// <summary>
			/// Same timeline as SettingToMap: 0.08 s, 0.07 s and 0.3 s waits, 0.45 s in all, before
			/// mapDrag is set again.
			/// </summary>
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
					iapX = -3000;
					iapPosition = owner.iapRootTrans.localPosition;
					iapPosition.x = iapX;
					owner.iapRootTrans.localPosition = iapPosition;
					owner.mapDrag = true;
					owner.detector.minDragDistance = 30;
					YieldDefault(1);
					return false;
				}
				// Refuses unless the IAP panel is open and the map is not.
				if (owner.mapDrag || !owner.iapDrag)
				{
					YieldDefault(1);
					return false;
				}
				// Cleared before the waits, so a repeated close request during the sequence is
				// turned away.
				owner.iapDrag = false;
				owner.dragCam.CamZoomOut();
				iTween.Stop(owner.gameObject);
				iTween.ValueTo(owner.gameObject, new Hash
				{
					{ "from", 1 },
					{ "to", 0 },
					{ "time", 0.25f },
					{ "onupdate", "UpdateUiAlpha" },
					{ "easetype", iTween.EaseType.linear }
				});
				iTween.ValueTo(owner.gameObject, new Hash
				{
					{ "from", 1 },
					{ "to", 0 },
					{ "time", 0.25f },
					{ "onupdate", "UpdateFontAlpha" },
					{ "easetype", iTween.EaseType.linear }
				});
				return Yield(2, new WaitForSeconds(0.08f));
			}
		}
	}

	/// <summary>
	/// Opens the level info sheet for one level group chosen by index; each enumerator gets its own
	/// copy of the index.
	/// </summary>
	[Serializable]
	internal sealed class MapToLevelGroupGenerator : GenericGenerator<WaitForSeconds>
	{
		internal int index;

		internal MapLogic owner;

		public MapToLevelGroupGenerator(int index, MapLogic self_)
		{
			this.index = index;
			owner = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new MapToLevelGroupEnumerator(index, owner);
		}

		[Serializable]
		internal sealed class MapToLevelGroupEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal int levelInfoY;

			internal Vector3 levelInfoPosition;

			/// <summary>
			/// Each group has its own y value and position copy; in one run only the pair for the
			/// matching index is written.
			/// </summary>
			internal int group01Y;

			internal Vector3 group01Position;

			internal int group02Y;

			internal Vector3 group02Position;

			internal int group03Y;

			internal Vector3 group03Position;

			internal int group04Y;

			internal Vector3 group04Position;

			internal int group05Y;

			internal Vector3 group05Position;

			internal int group06Y;

			internal Vector3 group06Position;

			internal int group07Y;

			internal Vector3 group07Position;

			internal int group08Y;

			internal Vector3 group08Position;

			internal int group09Y;

			internal Vector3 group09Position;

			internal int group10Y;

			internal Vector3 group10Position;

			internal int group11Y;

			internal Vector3 group11Position;

			internal int group1001Y;

			internal Vector3 group1001Position;

			internal int group1002Y;

			internal Vector3 group1002Position;

			internal int group1003Y;

			internal Vector3 group1003Position;

			internal int group1004Y;

			internal Vector3 group1004Position;

			internal int index;

			internal MapLogic owner;

			public MapToLevelGroupEnumerator(int index, MapLogic self_)
			{
				this.index = index;
				owner = self_;
			}

			/// <summary>
			/// Same three-step timeline as the panel openers, but the flag set at the end is
			/// levelSelect. The guard checks only mapDrag, skillDrag, statsDrag, weaponsDrag and
			/// levelSelect.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					// The info root is always raised to y 0, whatever the index.
					levelInfoY = 0;
					levelInfoPosition = owner.levelInfoRootTrans.localPosition;
					levelInfoPosition.y = levelInfoY;
					owner.levelInfoRootTrans.localPosition = levelInfoPosition;
					// These are independent ifs on distinct values, so at most one group moves. An
					// index outside 1 to 11 and 1001 to 1004 moves no group, but the info root,
					// the sound and levelSelect still go ahead.
					if (index == 1)
					{
						// DontRequireReceiver lets PlayStart reach a group with no handler without
						// Unity logging an error.
						owner.levelGroup01Trans.SendMessage("PlayStart", SendMessageOptions.DontRequireReceiver);
						// Group 1 goes to y 0. Every other group goes to y -12, except group 3,
						// which goes to -16.
						group01Y = 0;
						group01Position = owner.levelGroup01Trans.localPosition;
						group01Position.y = group01Y;
						owner.levelGroup01Trans.localPosition = group01Position;
					}
					if (index == 2)
					{
						owner.levelGroup02Trans.SendMessage("PlayStart", SendMessageOptions.DontRequireReceiver);
						group02Y = -12;
						group02Position = owner.levelGroup02Trans.localPosition;
						group02Position.y = group02Y;
						owner.levelGroup02Trans.localPosition = group02Position;
					}
					if (index == 3)
					{
						// Example: index 3 sends PlayStart to levelGroup03Trans and sets its y to
						// -16, keeping its x and z.
						owner.levelGroup03Trans.SendMessage("PlayStart", SendMessageOptions.DontRequireReceiver);
						group03Y = -16;
						group03Position = owner.levelGroup03Trans.localPosition;
						group03Position.y = group03Y;
						owner.levelGroup03Trans.localPosition = group03Position;
					}
					if (index == 4)
					{
						owner.levelGroup04Trans.SendMessage("PlayStart", SendMessageOptions.DontRequireReceiver);
						group04Y = -12;
						group04Position = owner.levelGroup04Trans.localPosition;
						group04Position.y = group04Y;
						owner.levelGroup04Trans.localPosition = group04Position;
					}
					if (index == 5)
					{
						owner.levelGroup05Trans.SendMessage("PlayStart", SendMessageOptions.DontRequireReceiver);
						group05Y = -12;
						group05Position = owner.levelGroup05Trans.localPosition;
						group05Position.y = group05Y;
						owner.levelGroup05Trans.localPosition = group05Position;
					}
					if (index == 6)
					{
						owner.levelGroup06Trans.SendMessage("PlayStart", SendMessageOptions.DontRequireReceiver);
						group06Y = -12;
						group06Position = owner.levelGroup06Trans.localPosition;
						group06Position.y = group06Y;
						owner.levelGroup06Trans.localPosition = group06Position;
					}
					if (index == 7)
					{
						owner.levelGroup07Trans.SendMessage("PlayStart", SendMessageOptions.DontRequireReceiver);
						group07Y = -12;
						group07Position = owner.levelGroup07Trans.localPosition;
						group07Position.y = group07Y;
						owner.levelGroup07Trans.localPosition = group07Position;
					}
					if (index == 8)
					{
						owner.levelGroup08Trans.SendMessage("PlayStart", SendMessageOptions.DontRequireReceiver);
						group08Y = -12;
						group08Position = owner.levelGroup08Trans.localPosition;
						group08Position.y = group08Y;
						owner.levelGroup08Trans.localPosition = group08Position;
					}
					if (index == 9)
					{
						owner.levelGroup09Trans.SendMessage("PlayStart", SendMessageOptions.DontRequireReceiver);
						group09Y = -12;
						group09Position = owner.levelGroup09Trans.localPosition;
						group09Position.y = group09Y;
						owner.levelGroup09Trans.localPosition = group09Position;
					}
					if (index == 10)
					{
						owner.levelGroup10Trans.SendMessage("PlayStart", SendMessageOptions.DontRequireReceiver);
						group10Y = -12;
						group10Position = owner.levelGroup10Trans.localPosition;
						group10Position.y = group10Y;
						owner.levelGroup10Trans.localPosition = group10Position;
					}
					if (index == 11)
					{
						owner.levelGroup11Trans.SendMessage("PlayStart", SendMessageOptions.DontRequireReceiver);
						group11Y = -12;
						group11Position = owner.levelGroup11Trans.localPosition;
						group11Position.y = group11Y;
						owner.levelGroup11Trans.localPosition = group11Position;
					}
					if (index == 1001)
					{
						owner.levelGroup1001Trans.SendMessage("PlayStart", SendMessageOptions.DontRequireReceiver);
						group1001Y = -12;
						group1001Position = owner.levelGroup1001Trans.localPosition;
						group1001Position.y = group1001Y;
						owner.levelGroup1001Trans.localPosition = group1001Position;
					}
					if (index == 1002)
					{
						owner.levelGroup1002Trans.SendMessage("PlayStart", SendMessageOptions.DontRequireReceiver);
						group1002Y = -12;
						group1002Position = owner.levelGroup1002Trans.localPosition;
						group1002Position.y = group1002Y;
						owner.levelGroup1002Trans.localPosition = group1002Position;
					}
					if (index == 1003)
					{
						owner.levelGroup1003Trans.SendMessage("PlayStart", SendMessageOptions.DontRequireReceiver);
						group1003Y = -12;
						group1003Position = owner.levelGroup1003Trans.localPosition;
						group1003Position.y = group1003Y;
						owner.levelGroup1003Trans.localPosition = group1003Position;
					}
					if (index == 1004)
					{
						owner.levelGroup1004Trans.SendMessage("PlayStart", SendMessageOptions.DontRequireReceiver);
						group1004Y = -12;
						group1004Position = owner.levelGroup1004Trans.localPosition;
						group1004Position.y = group1004Y;
						owner.levelGroup1004Trans.localPosition = group1004Position;
					}
					// The sound plays once the group is placed, before the 0.4 s wait.
					AudioController.Play("PaperOpen");
					return Yield(3, new WaitForSeconds(0.4f));
				case 3:
					// levelSelect, not a panel flag, marks this sheet open, and the guard below
					// refuses another run while it is true.
					owner.levelSelect = true;
					owner.detector.minDragDistance = 5;
					YieldDefault(1);
					return false;
				}
				// Unlike the panel openers, this guard does not look at trophyDrag, settingDrag,
				// iapDrag or petsDrag.
				if (!owner.mapDrag || owner.skillDrag || owner.statsDrag || owner.weaponsDrag || owner.levelSelect)
				{
					YieldDefault(1);
					return false;
				}
				// Cleared before any wait, so panel opens that need mapDrag fail during the 0.415
				// s sequence.
				owner.mapDrag = false;
				owner.dragCam.CamZoomIn();
				owner.MainButtonOut();
				owner.fadeBG.StopCoroutine("FadeOut");
				owner.fadeBG.StopCoroutine("FadeIn");
				owner.fadeBG.StartCoroutine("FadeIn");
				iTween.Stop(owner.gameObject);
				iTween.ValueTo(owner.gameObject, new Hash
				{
					{ "from", 0 },
					{ "to", 1 },
					{ "time", 0.25f },
					{ "onupdate", "UpdateUiAlpha" },
					{ "easetype", iTween.EaseType.linear }
				});
				iTween.ValueTo(owner.gameObject, new Hash
				{
					{ "from", 0 },
					{ "to", 1 },
					{ "time", 0.25f },
					{ "onupdate", "UpdateFontAlpha" },
					{ "easetype", iTween.EaseType.linear }
				});
				return Yield(2, new WaitForSeconds(0.015f));
			}
		}
	}

	[Serializable]
	internal sealed partial class dom : GenericGenerator<WaitForSeconds>
	{
		/// <summary>
		/// The owner passed to the constructor and handed on to every enumerator.
		/// </summary>
		internal MapLogic owner;

		public dom(MapLogic self_)
		{
			owner = self_;
		}

		/// <summary>
		/// Returns a new don bound to the same owner on each call.
		/// </summary>
		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new don(owner);
		}

		[Serializable]
		internal sealed partial class don : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			/// <summary>
			/// Sixteen int and Vector3 pairs, mwi/mwj through mxm/mxn, are held next to owner.
			/// </summary>
			internal int mwi;

			internal Vector3 mwj;

			internal int mwk;

			internal Vector3 mwl;

			internal int mwm;

			internal Vector3 mwn;

			internal int mwo;

			internal Vector3 mwp;

			internal int mwq;

			internal Vector3 mwr;

			internal int mws;

			internal Vector3 mwt;

			internal int mwu;

			internal Vector3 mwv;

			internal int mww;

			internal Vector3 mwx;

			internal int mwy;

			internal Vector3 mwz;

			internal int mxa;

			internal Vector3 mxb;

			internal int mxc;

			internal Vector3 mxd;

			internal int mxe;

			internal Vector3 mxf;

			internal int mxg;

			internal Vector3 mxh;

			internal int mxi;

			internal Vector3 mxj;

			internal int mxk;

			internal Vector3 mxl;

			internal int mxm;

			internal Vector3 mxn;

			internal MapLogic owner;

			public don(MapLogic self_)
			{
				owner = self_;
			}
		}
	}

	// Moved from MapLogic.StartUp.cs and MapLogic.WeaponsPetsOut.cs: compiled copies of MapToSkill (MapToSkillGenerator), MapToTrophy (MapToTrophyGenerator),
	// TrophyToMap (TrophyToMapGenerator), MapToStats, StatsToMap, MapToWeapons, MapToPets and the head of MapToSettingGenerator (MapToSetting),
	// all built from MapLogic.cs and MapLogic.js.cs.
    /// <summary>
    /// MapToSkillGenerator opens the skill-card panel. It starts only when the map is idle and no other panel flag
    /// is set.
    /// </summary>
    [System.Serializable]
    internal sealed class MapToSkillGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        /// <summary>
        /// These generators call the back reference self rather than owner; it plays the same role.
        /// </summary>
        internal MapLogic self;

        public MapToSkillGenerator(MapLogic self_) { self = self_; }

        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
        {
            return new MapToSkillGenerator.MapToSkillEnumerator(self);
        }
        [System.Serializable]
        internal sealed class MapToSkillEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            internal MapLogic self;

            public MapToSkillEnumerator(MapLogic self_) { self = self_; }

            /// <summary>
            /// Here the passing branch sits inside the if, and a refusal falls through to
            /// YieldDefault(1) at the end. The outcome matches the other openers.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        self.skillScrollAnim.Stop("Map_SkillMoveIn");
                        self.skillScrollAnim.Play("Map_SkillMoveIn");

                        // Only y is set to 0; the new Vector3 is built from the current x and z.
                        self.skillCardRootTrans.localPosition = new UnityEngine.Vector3(x: (self.skillCardRootTrans.localPosition.x), y: (0), z: (self.skillCardRootTrans.localPosition.z));
                        return Yield(3, new UnityEngine.WaitForSeconds(0.4f));
                    case 3:
                        self.skillDrag = true;
                        // The threshold drops to 5 only once skillDrag is set, 0.415 s after the
                        // guard passes.
                        self.detector.minDragDistance = 5;
                        YieldDefault(1);
                        return false;
                }

                // The panel opens only when mapDrag is true and all seven panel flags are false.
                if (self.mapDrag == true && self.skillDrag == false && self.statsDrag == false && self.weaponsDrag == false && self.trophyDrag == false && self.settingDrag == false && self.iapDrag == false && self.petsDrag == false)
                {
                    self.mapDrag = false;
                    self.dragCam.CamZoomIn();
                    self.MainButtonOut();

                    self.fadeBG.StopCoroutine("FadeOut");
                    self.fadeBG.StopCoroutine("FadeIn");
                    self.fadeBG.StartCoroutine("FadeIn");

                    iTween.Stop(self.gameObject);
                    iTween.ValueTo(self.gameObject, new Hashtable { { "from", 0 }, { "to", 1 }, { "time", 0.25f }, { "onupdate", "UpdateUiAlpha" }, {"easetype",iTween.EaseType.linear}});
                    // IconFadeIn is called here, after iTween.Stop; StatsIn makes the same call at
                    // the same point.
                    self.IconFadeIn();
                    iTween.ValueTo(self.gameObject, new Hashtable { { "from", 0 }, { "to", 1 }, { "time", 0.25f }, { "onupdate", "UpdateFontAlpha" }, {"easetype",iTween.EaseType.linear}});

                    return Yield(2, new UnityEngine.WaitForSeconds(0.015f));
                }

                YieldDefault(1);
                return false;
            }
        }
    }

    /// <summary>
    /// MapToTrophyEnumerator opens the trophy panel. It uses the same guard and timing as MapToSkillGenerator, but it does not call
    /// IconFadeIn and it moves the panel on x rather than y.
    /// </summary>
    [System.Serializable]
    internal sealed class MapToTrophyGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal MapLogic self;

        public MapToTrophyGenerator(MapLogic self_) { self = self_; }

        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
        {
            return new MapToTrophyGenerator.MapToTrophyEnumerator(self);
        }
        [System.Serializable]
        internal sealed class MapToTrophyEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            internal MapLogic self;

            public MapToTrophyEnumerator(MapLogic self_) { self = self_; }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        // Three clips restart: the scroll, the quit button and its sway. Each is
                        // stopped first so it plays from the start.
                        self.trophyScrollAnim.Stop("Map_TrophyMoveIn");
                        self.trophyScrollAnim.Play("Map_TrophyMoveIn");

                        self.trophyQuitButtonAnim.Stop("Map_TrophyQuitMoveIn");
                        self.trophyQuitButtonAnim.Play("Map_TrophyQuitMoveIn");

                        self.trophyQuitSwayAnim.Stop("TrophyQuitSway");
                        self.trophyQuitSwayAnim.Play("TrophyQuitSway");

                        // The trophy root moves on x to 0; TrophyToMap later sets it to 3000.
                        self.trophyRootTrans.localPosition = new UnityEngine.Vector3(x: (0), y: (self.trophyRootTrans.localPosition.y), z: (self.trophyRootTrans.localPosition.z));

                        return Yield(3, new UnityEngine.WaitForSeconds(0.4f));
                    case 3:
                        self.trophyDrag = true;
                        self.detector.minDragDistance = 5;
                        YieldDefault(1);
                        return false;
                }

                // With the guard passing, trophyDrag becomes true 0.015 + 0.4 s later, in state 3.
                if (self.mapDrag == true && self.skillDrag == false && self.statsDrag == false && self.weaponsDrag == false && self.trophyDrag == false && self.settingDrag == false && self.iapDrag == false && self.petsDrag == false)
                {
                    self.mapDrag = false;
                    self.dragCam.CamZoomIn();
                    self.MainButtonOut();

                    self.fadeBG.StopCoroutine("FadeOut");
                    self.fadeBG.StopCoroutine("FadeIn");
                    self.fadeBG.StartCoroutine("FadeIn");

                    iTween.Stop(self.gameObject);
                    iTween.ValueTo(self.gameObject, new Hashtable { { "from", 0 }, { "to", 1 }, { "time", 0.25f }, { "onupdate", "UpdateUiAlpha" }, {"easetype",iTween.EaseType.linear}});
                    iTween.ValueTo(self.gameObject, new Hashtable { { "from", 0 }, { "to", 1 }, { "time", 0.25f }, { "onupdate", "UpdateFontAlpha" }, {"easetype",iTween.EaseType.linear}});

                    return Yield(2, new UnityEngine.WaitForSeconds(0.015f));
                }

                YieldDefault(1);
                return false;
            }
        }
    }

    [System.Serializable]
    internal sealed partial class TrophyToMapGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal MapLogic self;

        public TrophyToMapGenerator(MapLogic self_) { self = self_; }

        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
        {
            return new TrophyToMapGenerator.TrophyToMapEnumerator(self);
        }
        [System.Serializable]
        internal sealed partial class TrophyToMapEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            internal int trophyX;
            internal UnityEngine.Vector3 trophyPosition;
            internal MapLogic self;

            public TrophyToMapEnumerator(MapLogic self_) { self = self_; }
        }
    }

	internal sealed partial class TrophyToMapGenerator : GenericGenerator<WaitForSeconds>
	{
		internal sealed partial class TrophyToMapEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			/// <summary>
			/// Cases break to the shared YieldDefault(1) tail instead of returning each time. State
			/// 4 and a refused guard both end there.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					self.MainButtonIn();
					return Yield(3, new WaitForSeconds(0.07f));
				case 3:
					self.fadeBG.StopCoroutine("FadeOut");
					self.fadeBG.StopCoroutine("FadeIn");
					self.fadeBG.StartCoroutine("FadeOut");
					return Yield(4, new WaitForSeconds(0.3f));
				case 4:
					// The trophy root leaves to x +3000, the opposite sign from the -3000 used for
					// setting and IAP.
					trophyX = 3000;
					trophyPosition = self.trophyRootTrans.localPosition;
					trophyPosition.x = trophyX;
					self.trophyRootTrans.localPosition = trophyPosition;
					self.mapDrag = true;
					self.detector.minDragDistance = 30;
					break;
				default:
					// Refuses unless the trophy panel is open and the map is not.
					if (self.mapDrag || !self.trophyDrag)
					{
						break;
					}
					// The flag is cleared before the 0.45 s of waits, so a repeated close is
					// refused.
					self.trophyDrag = false;
					self.dragCam.CamZoomOut();
					iTween.Stop(self.gameObject);
					// The tables are filled with Add, using the same keys and values as the
					// initializer form in the other enumerators.
					Hash uiFade = new Hash();
					uiFade.Add("from", 1);
					uiFade.Add("to", 0);
					uiFade.Add("time", 0.25f);
					uiFade.Add("onupdate", "UpdateUiAlpha");
					uiFade.Add("easetype", iTween.EaseType.linear);
					iTween.ValueTo(self.gameObject, uiFade);
					Hash fontFade = new Hash();
					fontFade.Add("from", 1);
					fontFade.Add("to", 0);
					fontFade.Add("time", 0.25f);
					fontFade.Add("onupdate", "UpdateFontAlpha");
					fontFade.Add("easetype", iTween.EaseType.linear);
					iTween.ValueTo(self.gameObject, fontFade);
					return Yield(2, new WaitForSeconds(0.08f));
				}
				YieldDefault(1);
				return false;
			}
		}
	}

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

			/// <summary>
			/// Opens the stats panel. The slide wait here is 0.3 s, not 0.4 s, so statsDrag turns
			/// true 0.015 + 0.3 = 0.315 s after the guard passes.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					owner.statsRootAnim.Stop("Map_StatsMoveIn");
					owner.statsRootAnim.Play("Map_StatsMoveIn");
					targetY = 0;
					position = owner.statsRootTrans.localPosition;
					position.y = targetY;
					owner.statsRootTrans.localPosition = position;
					return Yield(3, new WaitForSeconds(0.3f));
				case 3:
					owner.statsDrag = true;
					owner.detector.minDragDistance = 5;
					break;
				default:
					// Same guard as the other panel openers.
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
					owner.IconFadeIn();
					Hash fontFade = new Hash();
					fontFade.Add("from", 0);
					fontFade.Add("to", 1);
					fontFade.Add("time", 0.25f);
					fontFade.Add("onupdate", "UpdateFontAlpha");
					fontFade.Add("easetype", iTween.EaseType.linear);
					iTween.ValueTo(owner.gameObject, fontFade);
					// TypeText0 goes to the game object of the stats Animation and needs no
					// handler there.
					owner.statsRootAnim.gameObject.SendMessage("TypeText0", SendMessageOptions.DontRequireReceiver);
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

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new StatsInEnumerator(owner);
		}
	}

	[Serializable]
	internal sealed class StatsOutGenerator : GenericGenerator<WaitForSeconds>
	{
		[Serializable]
		internal sealed class StatsOutEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			/// <summary>
			/// savedOffsetY and savedPosition serve state 5 on the saving route; offsetY and
			/// position serve state 8 on the other route.
			/// </summary>
			internal int savedOffsetY;

			internal Vector3 savedPosition;

			internal int offsetY;

			internal Vector3 position;

			internal MapLogic owner;

			public StatsOutEnumerator(MapLogic self_)
			{
				owner = self_;
			}

			/// <summary>
			/// There are two routes back to the map. If stats changed: guard, 0.45 s, then states 2
			/// to 5 with waits of 0.08, 0.07 and 0.3 s, 0.9 s in all. If not: the fades start in
			/// the guard branch, then states 6 to 8 follow with the same waits, 0.45 s in all.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					// On the saving route the fades, IconFadeOut and zoom-out start only here,
					// after the 0.45 s wait.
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
					// Both routes end with the stats root at y 2000.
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
					// Refuses unless the stats panel is open and the map is not.
					if (owner.mapDrag || !owner.statsDrag)
					{
						break;
					}
					// statsDrag is cleared before the branch, so on both routes the flag stays off
					// for the rest of the sequence.
					owner.statsDrag = false;
					// A save runs if any of atkPoint, defPoint, magicPoint or dexPoint is above
					// its last value, or if the outfit index differs. A point that was only
					// lowered does not trigger it. Example: atkPoint 6 against lastAtkPoint 5
					// saves.
					if (owner.statsRoot.atkPoint > owner.statsRoot.lastAtkPoint || owner.statsRoot.defPoint > owner.statsRoot.lastDefPoint || owner.statsRoot.magicPoint > owner.statsRoot.lastMagicPoint || owner.statsRoot.dexPoint > owner.statsRoot.lastDexPoint || owner.statsRoot.lastOutfitIndex != owner.statsRoot.outfitIndex)
					{
						owner.statsRoot.SaveStats();
						owner.statsRoot.SelectFade();
						owner.statsRoot.TipNewText();
						AudioController.Play("Buy");
						// The 0.45 s wait comes before any fade; state 2 then runs the same fades
						// as the no-save branch below.
						return Yield(2, new WaitForSeconds(0.45f));
					}
					// With nothing changed, this plays Button2 and starts the fades straight away,
					// then continues through states 6 to 8.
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

			/// <summary>
			/// Same as the other openers, with WeaponsFadeIn called between the two alpha tweens.
			/// The clip restarted is Map_SkillMoveIn on weaponsScrollAnim.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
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
					// Same guard as the other panel openers; weaponsDrag turns true only in state
					// 3.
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

			/// <summary>
			/// Same as the weapons opener, with PetsFadeIn between the tweens and the
			/// Map_SkillMoveIn clip on petsScrollAnim.
			/// </summary>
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
					// dragUI.choosePets is set together with petsDrag, after the 0.4 s slide.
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


	[Serializable]
	internal sealed partial class MapToSettingGenerator : GenericGenerator<WaitForSeconds>
	{
		[Serializable]
		internal sealed partial class MapToSettingEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			/// <summary>
			/// These fields hold state 2's x target of 0 and the position copy for the setting
			/// root.
			/// </summary>
			internal int settingX;

			internal Vector3 settingPosition;

			internal MapLogic owner;

			public MapToSettingEnumerator(MapLogic self_)
			{
				owner = self_;
			}
		}

		internal MapLogic owner;

		public MapToSettingGenerator(MapLogic self_)
		{
			owner = self_;
		}

		/// <summary>
		/// Each call returns a new enumerator, so MapToSetting's sequence starts from its guard
		/// every time.
		/// </summary>
		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new MapToSettingEnumerator(owner);
		}
	}
}

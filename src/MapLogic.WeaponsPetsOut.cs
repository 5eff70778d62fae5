/*
 * Closes the map screen's weapons panel and pets panel as timed coroutines. Each generator gives a
 * fresh enumerator bound to the same MapLogic. Its MoveNext runs in order: the start state fades
 * the UI and text, state 2 calls MainButtonIn, state 3 restarts the background fade-out, and state
 * 4 resets card colours, parks the panel root and gives dragging back to the map. The pets path
 * differs only in its fields, its fade call and its parking height.
 */
using Boo.Lang;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public partial class MapLogic : MonoBehaviour
{
	/// <summary>
	/// Each GetEnumerator call starts the weapons-out sequence again from its start state.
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

			/// <summary>
			/// _state holds where the last call stopped, and Yield stores the next state with its
			/// wait. The waits are 0.08, 0.07 and 0.3 seconds, so state 4 runs about 0.45 seconds
			/// after the start.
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
					// Both named fades are stopped first, so only one fade-out runs on the
					// background even if a fade-in was still running.
					owner.fadeBG.StopCoroutine("FadeOut");
					owner.fadeBG.StopCoroutine("FadeIn");
					owner.fadeBG.StartCoroutine("FadeOut");
					return Yield(4, new WaitForSeconds(0.3f));
				case 4:
					// Card colours are reset only after the panel has faded, so no colour jump is
					// visible. The loop does nothing when weapons is empty.
					index = 0;
					for (; index < owner.weapons.Length; index++)
					{
						owner.weapons[index].ResetColor();
					}
					offsetY = 2000;
					// Only y is replaced; the root keeps its local x and z.
					position = owner.weaponsRootTrans.localPosition;
					position.y = offsetY;
					owner.weaponsRootTrans.localPosition = position;
					// Map dragging comes back only here, at the end. A run started after this
					// point stops at once at the start state's guard.
					owner.mapDrag = true;
					owner.detector.minDragDistance = 30;
					break;
				default:
					// In the start state, the sequence ends with no effect when the map can
					// already be dragged or weaponsDrag is false.
					if (owner.mapDrag || !owner.weaponsDrag)
					{
						break;
					}
					// The flag is cleared first, so a second run started during the waits also
					// stops at the guard.
					owner.weaponsDrag = false;
					owner.dragCam.CamZoomOut();
					// All tweens on the owner are stopped, so earlier tweens don't fight the two
					// linear 0.25-second fades from 1 to 0 below.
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
					for (; index < owner.pets.Length; index++)
					{
						owner.pets[index].ResetColor();
					}
					// Pets park at local y 6000, and weapons at 2000.
					offsetY = 6000;
					position = owner.petsRootTrans.localPosition;
					position.y = offsetY;
					owner.petsRootTrans.localPosition = position;
					owner.mapDrag = true;
					owner.detector.minDragDistance = 30;
					break;
				default:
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

}

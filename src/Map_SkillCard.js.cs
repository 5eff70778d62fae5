/*
 * Drives one card in a horizontal row of skill cards. Awake caches this object's components and
 * the button script found on trainButtonTrans. Start places the card at index*unit along x and
 * draws its state once. Update then shrinks the card and pushes it back in z the further it sits
 * from the button's x, and keeps the button's left and right tallies of far-away cards up to date.
 * UpdateInfo reads the level, point and unlock data on the button script for the skill tied to
 * this card's index, and the iTween methods tint or fade the icon and name through
 * UpdateIconEmission and UpdateIconAlpha.
 */
using UnityEngine;

public partial class Map_SkillCard : MonoBehaviour 
{
	/// <summary>
	/// Must run before Start and Update, which use thisTrans, thisAnim and trainButton.
	/// trainButtonTrans has to be assigned in the inspector, or the GetComponent call throws.
	/// </summary>
	public void Awake () 
	{
		thisTrans = transform;
		thisAnim = GetComponent<Animation>();
		
		trainButton = trainButtonTrans.GetComponent<Map_TrainSkillButton_tk2d>();
		
		// Animation.Play by default stops only the clips on the same layer. Putting ShowCard02,
		// LvTextBounce and MaxTextBounce on layers 1, 2 and 3 lets UpdateInfo start several of
		// them in a row without the later call cutting off the earlier one.
		thisAnim["ShowCard02"].layer = 1;
		thisAnim["ShowCard02"].layer = 1;
		
		thisAnim["LvTextBounce"].layer = 2;
		thisAnim["MaxTextBounce"].layer = 3;
		
	}
	
	/// <summary>
	/// Lays the card out by its slot: with unit 1.5, index -7 sits at local x -10.5 and index 2 at
	/// 3. UpdateInfo(999) then draws the current state; 999 matches none of the indices -7 to 7, so
	/// none of the bounce, card or lock animations play on this first draw.
	/// </summary>
	public void Start () 
	{
		float newPointX;
		Vector3 newPos;
		
		newPointX = index*unit;
		
		newPos = thisTrans.localPosition;
		newPos.x = newPointX;
		thisTrans.localPosition = newPos;
		
		UpdateInfo(999);
	
	}
	
	/// <summary>
	/// Recomputes scale and depth every frame from d, the world-space x distance between this card
	/// and the button. Cards therefore grow and come forward as they scroll toward it, and shrink
	/// and fall back as they move away.
	/// </summary>
	public void Update () 
	{
		float newPointS;
		float newPointD;
		Vector3 newScale;
		Vector3 newPos;
		
		// Scale falls with d to the power 1.4. With scaleSpeed 0.05, d 1 gives 0.3-0.05 = 0.25,
		// and d 2 gives 0.3-0.05*2.64 ≈ 0.17, which the clamp below raises to 0.23. At d 0 the
		// card gets the full 0.3.
		newPointS = 0.3f-Mathf.Pow(Mathf.Abs(thisTrans.position.x-trainButtonTrans.position.x),1.4f)*scaleSpeed;
		
		newScale = thisTrans.localScale;
		newScale.x = newPointS;
		thisTrans.localScale = newScale;
		
		// The same value goes into y, so the card keeps its x to y proportion as it scales.
		newPointS = 0.3f-Mathf.Pow(Mathf.Abs(thisTrans.position.x-trainButtonTrans.position.x),1.4f)*scaleSpeed;
		
		newScale = thisTrans.localScale;
		newScale.y = newPointS;
		thisTrans.localScale = newScale;
		
		
		// Depth rises with d through atan, so it grows fast near the button and then flattens
		// below π/2. With depthSpeed 0.2, d 1 gives z ≈ 0.197, and d 3 gives atan(0.6) ≈ 0.540,
		// which the clamp below cuts to 0.4.
		newPointD = 0+Mathf.Atan(Mathf.Abs(thisTrans.position.x-trainButtonTrans.position.x)*depthSpeed);
		
		newPos = thisTrans.localPosition;
		newPos.z = newPointD;
		thisTrans.localPosition = newPos;
		
		// Floors the scale at 0.23 so far cards stay visible; the formula alone keeps falling past
		// zero into negative scale, which would mirror the card.
		if(thisTrans.localScale.x<=0.23f)
		{
			newScale = thisTrans.localScale;
			newScale.x = 0.23f;
			thisTrans.localScale = newScale;
		}
		
		if(thisTrans.localScale.y<=0.23f)
		{
			newScale = thisTrans.localScale;
			newScale.y = 0.23f;
			thisTrans.localScale = newScale;
		}
		
		// Caps depth at 0.4. These clamps run in the same Update right after the raw values are
		// written, so the unclamped values are never drawn.
		if(thisTrans.localPosition.z>=0.4f)
		{
			newPos = thisTrans.localPosition;
			newPos.z = 0.4f;
			thisTrans.localPosition = newPos;
		}
		
		
		if(enabledTip)
		{
			if((trainButtonTrans.position.x-thisTrans.position.x)>unit*2.7f && canTipL)
			{
				canTipL = false;
				trainButton.tipNumL += 1;
			}
		
			if((trainButtonTrans.position.x-thisTrans.position.x)<=unit*2.7f && canTipL==false)
			{
				canTipL = true;
				trainButton.tipNumL -= 1;
			}
			
			if((thisTrans.position.x-trainButtonTrans.position.x)>unit*2.7f && canTipR)
			{
				canTipR = false;
				trainButton.tipNumR += 1;
			}
		
			if((thisTrans.position.x-trainButtonTrans.position.x)<=unit*2.7f && canTipR==false)
			{
				canTipR = true;
				trainButton.tipNumR -= 1;
			}
		
		}
		
		
	}
	
	
	/// <summary>
	/// Flashes only the card whose index equals s, so a caller can send one slot number to a whole
	/// set of cards. iTween.Stop first ends any tween on this object, including a running fade. The
	/// emission colour then eases from white to black over half a second through
	/// UpdateIconEmission.
	/// </summary>
	public void Flash (int s) 
	{
		if(s==index)
		{
		iTween.Stop(this.gameObject);
      		iTween.ValueTo(gameObject, iTween.Hash("from", Color.white, "to", new Color(0, 0, 0, 1), "time", 0.5f, "onupdate", "UpdateIconEmission",  "easetype", iTween.EaseType.easeOutQuad));
		}
	}
	
	/// <summary>
	/// Same flash as Flash, but with no index check and a slower 0.8 second ease.
	/// </summary>
	public void Flash02 () 
	{
		iTween.Stop(this.gameObject);
      		iTween.ValueTo(gameObject, iTween.Hash("from", Color.white, "to", new Color(0, 0, 0, 1), "time", 0.8f, "onupdate", "UpdateIconEmission",  "easetype", iTween.EaseType.easeOutQuad));
		
	}
	
	
	/// <summary>
	/// Tweens alpha from 0 to 1 in a quarter second through UpdateIconAlpha, after stopping any
	/// running flash or fade on this object. A stopped tween leaves in place the last colour it
	/// applied.
	/// </summary>
	public void FadeIn () 
	{
		iTween.Stop(this.gameObject);
        	iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 0.25f, "onupdate", "UpdateIconAlpha",  "easetype", iTween.EaseType.linear));
	}
	
	/// <summary>
	/// Reverse of FadeIn: alpha goes from 1 to 0 over 0.25 seconds, ending fully transparent.
	/// </summary>
	public void FadeOut () 
	{
		iTween.Stop(this.gameObject);
        	iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", 0.25f, "onupdate", "UpdateIconAlpha",  "easetype", iTween.EaseType.linear));
		
	}
	
	
	
	/// <summary>
	/// Sets at once, without a tween, the black emission that a flash ends on. iconRender must be
	/// set; nameRender is optional here and in the two iTween callbacks below.
	/// </summary>
	public void ResetColor () 
	{
		iconRender.material.SetColor("_Emission", new Color(0, 0, 0, 1));
		
		if(nameRender!=null)
		{
			nameRender.material.SetColor("_Emission", new Color(0, 0, 0, 1));
		}
	}
	
	/// <summary>
	/// Called by the fade tween on each update with the current alpha. The tint stays white, so
	/// only the transparency changes.
	/// </summary>
	public void UpdateIconAlpha (float newAlpha) 
	{
		iconRender.material.SetColor("_Color", new Color(1, 1, 1, newAlpha));
		
		if(nameRender!=null)
		{
			nameRender.material.SetColor("_Color", new Color(1, 1, 1, newAlpha));
		}
	}
	
	/// <summary>
	/// Called by the flash tween on each update with the blended colour, so the icon and, if
	/// present, the name glow and then darken together.
	/// </summary>
	public void UpdateIconEmission (Color newColor) 
	{
		iconRender.material.SetColor("_Emission", newColor);
		
		if(nameRender!=null)
		{
			nameRender.material.SetColor("_Emission", newColor);
		}
		
	}
	
	
	/// <summary>
	/// Redraws this card from the skill data on trainButton; s is the index of the card that just
	/// changed. Layout and colours update on any call, but the bounce, card and lock-shake
	/// animations play only when s equals this card's index. A caller can therefore refresh the
	/// whole row and animate only the one card that changed. Each index from -7 to 7 has its own
	/// block tied to one skill. The blocks are separate ifs, but index is fixed, so at most one
	/// runs, and any other index changes nothing.
	/// </summary>
	public void UpdateInfo (int s) 
	{
		// Index -7 shows skill01. The later blocks repeat these steps with their own skill fields,
		// apart from the lock test on indices 0, 1 and -1.
		if(index==-7)
		{
			// At level 0 the noRender graphic takes the place of the level readout, and the label,
			// current level, slash and maximum are hidden.
			if(trainButton.skill01Lv==0)
			{
				noRender.enabled = true;
				lvTextRender.enabled = false;
				curLvTextRender.enabled = false;
				slashRender.enabled = false;
				maxLvRender.enabled = false;
			}
			else
			{
				noRender.enabled = false;
				lvTextRender.enabled = true;
				curLvTextRender.enabled = true;
				slashRender.enabled = true;
				maxLvRender.enabled = true;
			}
		
			// Written even at level 0, where the text is hidden, so it is already current once the
			// skill is learned.
			curLvText.text = trainButton.skill01Lv.ToString();
		
		
			// The skill can still be raised while its level is below the length of skill01Attr;
			// the entry at the current level is the point value shown below. With three entries,
			// levels 0 to 2 take this branch and level 3 takes the maximum branch. The same level
			// also indexes skill01NeedLv, so that array needs at least as many entries.
			if(trainButton.skill01Lv<trainButton.skill01Attr.Length)
			{
				// Levels 0 and 1 hide both extra panels, and level 2 shows panel02 only. A level
				// of 3 or more that is still below the array length matches neither case and
				// leaves the panels as they were.
				if(trainButton.skill01Lv==0 || trainButton.skill01Lv==1)
				{
					panel02Render.enabled = false;
					panel03Render.enabled = false;
					if(s==index)
					{
						thisAnim.Play("LvTextBounce");
					}
				}
				else
				if(trainButton.skill01Lv==2)
				{
					if(s==index)
					{
						// Both clips start together because Awake put ShowCard02 and LvTextBounce
						// on separate layers.
						thisAnim.Play("ShowCard02");
						thisAnim.Play("LvTextBounce");
					}
					panel02Render.enabled = true;
					panel03Render.enabled = false;
				}
				
				
				// The maximum label stays hidden while a further level remains.
				maxTextRender.enabled = false;
				
				
				
				lvPointText.text = trainButton.skill01Attr[trainButton.skill01Lv].ToString();
				
				// The point value shows yellow when curLvPoint covers it and red when it falls
				// short; for example, 4 points against a value of 5 shows red.
				if(trainButton.curLvPoint>=trainButton.skill01Attr[trainButton.skill01Lv])
				{
					lvPointText.color = new Color(1, 0.89f, 0, 1);
				}
				else
				{
					lvPointText.color = Color.red;
				}
			
				
				
				
				// The player level must reach the skill01NeedLv entry for the current level. When
				// it does, the lock is hidden and the point panel shown. When it does not, the
				// lock object and all its children are switched on and the point panel is hidden.
				if(trainButton.playerLevel>=trainButton.skill01NeedLv[trainButton.skill01Lv])
				{
					lockObj.SetActiveRecursively(false);
					numPanelRender.enabled = true;
					lvPointRender.enabled = true;
				}
				else
				{
					lockObj.SetActiveRecursively(true);
					
					if(s==index)
					{
						// Shakes the lock only on the card that was just acted on; other locked
						// cards refreshed by the same call stay still.
						lockAnim.Play("SkillLockShake");
					}
					
					numPanelRender.enabled = false;
					lvPointRender.enabled = false;
				}
			}
			else
			{
				// Maximum reached. On the acted-on card, ShowCard03 plays along with both bounces;
				// LvTextBounce and MaxTextBounce sit on different layers, so starting one does not
				// stop the other.
				if(s==index)
				{
					thisAnim.Play("ShowCard03");
					thisAnim.Play("LvTextBounce");
					thisAnim.Play("MaxTextBounce");
				}
				
				// With nothing left to raise, the card shows the maximum label and both extra
				// panels, puts a yellow "--" in place of a point value, and hides the point panel.
				// lockObj is left as the last call set it.
				maxTextRender.enabled = true;
				panel02Render.enabled = true;
				panel03Render.enabled = true;
				
				lvPointText.text = "--";
				lvPointText.color = new Color(1, 0.89f, 0, 1);
				
				numPanelRender.enabled = false;
				lvPointRender.enabled = false;
			}
		}
		// Index -6 shows skill02, using the skill02 level, point and level-requirement fields in
		// the same steps as the -7 card.
		if(index==-6)
		{
			if(trainButton.skill02Lv==0)
			{
				noRender.enabled = true;
				lvTextRender.enabled = false;
				curLvTextRender.enabled = false;
				slashRender.enabled = false;
				maxLvRender.enabled = false;
			}
			else
			{
				noRender.enabled = false;
				lvTextRender.enabled = true;
				curLvTextRender.enabled = true;
				slashRender.enabled = true;
				maxLvRender.enabled = true;
			}
		
			curLvText.text = trainButton.skill02Lv.ToString();
		
		
			// Example: if skill02Attr holds 4 entries, levels 0 to 3 show a point value and level
			// 4 shows the maximum state.
			if(trainButton.skill02Lv<trainButton.skill02Attr.Length)
			{
				if(trainButton.skill02Lv==0 || trainButton.skill02Lv==1)
				{
					panel02Render.enabled = false;
					panel03Render.enabled = false;
					if(s==index)
					{
						thisAnim.Play("LvTextBounce");
					}
				}
				else
				if(trainButton.skill02Lv==2)
				{
					if(s==index)
					{
						thisAnim.Play("ShowCard02");
						thisAnim.Play("LvTextBounce");
					}
					panel02Render.enabled = true;
					panel03Render.enabled = false;
				}
				
				
				maxTextRender.enabled = false;
				
				
				
				// Reads the same skill02Attr entry the range check above tested, so skill02Lv is
				// within bounds here.
				lvPointText.text = trainButton.skill02Attr[trainButton.skill02Lv].ToString();
				
				if(trainButton.curLvPoint>=trainButton.skill02Attr[trainButton.skill02Lv])
				{
					lvPointText.color = new Color(1, 0.89f, 0, 1);
				}
				else
				{
					lvPointText.color = Color.red;
				}
			
				
				
				
				if(trainButton.playerLevel>=trainButton.skill02NeedLv[trainButton.skill02Lv])
				{
					lockObj.SetActiveRecursively(false);
					numPanelRender.enabled = true;
					lvPointRender.enabled = true;
				}
				else
				{
					lockObj.SetActiveRecursively(true);
					
					if(s==index)
					{
						lockAnim.Play("SkillLockShake");
					}
					
					numPanelRender.enabled = false;
					lvPointRender.enabled = false;
				}
			}
			else
			{
				if(s==index)
				{
					thisAnim.Play("ShowCard03");
					thisAnim.Play("LvTextBounce");
					thisAnim.Play("MaxTextBounce");
				}
				
				maxTextRender.enabled = true;
				panel02Render.enabled = true;
				panel03Render.enabled = true;
				
				lvPointText.text = "--";
				lvPointText.color = new Color(1, 0.89f, 0, 1);
				
				numPanelRender.enabled = false;
				lvPointRender.enabled = false;
			}
		}
		// Index 2 shows skill09. Card slots and skill numbers do not follow the same order, so
		// each skill's block is found only by its index.
		if(index==2)
		{
			if(trainButton.skill09Lv==0)
			{
				noRender.enabled = true;
				lvTextRender.enabled = false;
				curLvTextRender.enabled = false;
				slashRender.enabled = false;
				maxLvRender.enabled = false;
			}
			else
			{
				noRender.enabled = false;
				lvTextRender.enabled = true;
				curLvTextRender.enabled = true;
				slashRender.enabled = true;
				maxLvRender.enabled = true;
			}
		
			curLvText.text = trainButton.skill09Lv.ToString();
		
		
			if(trainButton.skill09Lv<trainButton.skill09Attr.Length)
			{
				if(trainButton.skill09Lv==0 || trainButton.skill09Lv==1)
				{
					panel02Render.enabled = false;
					panel03Render.enabled = false;
					if(s==index)
					{
						thisAnim.Play("LvTextBounce");
					}
				}
				else
				if(trainButton.skill09Lv==2)
				{
					if(s==index)
					{
						thisAnim.Play("ShowCard02");
						thisAnim.Play("LvTextBounce");
					}
					panel02Render.enabled = true;
					panel03Render.enabled = false;
				}
				
				
				maxTextRender.enabled = false;
				
				
				
				lvPointText.text = trainButton.skill09Attr[trainButton.skill09Lv].ToString();
				
				if(trainButton.curLvPoint>=trainButton.skill09Attr[trainButton.skill09Lv])
				{
					lvPointText.color = new Color(1, 0.89f, 0, 1);
				}
				else
				{
					lvPointText.color = Color.red;
				}
			
				
				
				
				// Example: a playerLevel of 10 against a skill09NeedLv entry of 12 keeps the lock
				// on and hides the point panel; at 12 the lock opens.
				if(trainButton.playerLevel>=trainButton.skill09NeedLv[trainButton.skill09Lv])
				{
					lockObj.SetActiveRecursively(false);
					numPanelRender.enabled = true;
					lvPointRender.enabled = true;
				}
				else
				{
					lockObj.SetActiveRecursively(true);
					
					if(s==index)
					{
						lockAnim.Play("SkillLockShake");
					}
					
					numPanelRender.enabled = false;
					lvPointRender.enabled = false;
				}
			}
			else
			{
				if(s==index)
				{
					thisAnim.Play("ShowCard03");
					thisAnim.Play("LvTextBounce");
					thisAnim.Play("MaxTextBounce");
				}
				
				maxTextRender.enabled = true;
				panel02Render.enabled = true;
				panel03Render.enabled = true;
				
				lvPointText.text = "--";
				lvPointText.color = new Color(1, 0.89f, 0, 1);
				
				numPanelRender.enabled = false;
				lvPointRender.enabled = false;
			}
		}
		// Index 3 shows skill05, using the skill05 fields in the same steps.
		if(index==3)
		{
			if(trainButton.skill05Lv==0)
			{
				noRender.enabled = true;
				lvTextRender.enabled = false;
				curLvTextRender.enabled = false;
				slashRender.enabled = false;
				maxLvRender.enabled = false;
			}
			else
			{
				noRender.enabled = false;
				lvTextRender.enabled = true;
				curLvTextRender.enabled = true;
				slashRender.enabled = true;
				maxLvRender.enabled = true;
			}
		
			curLvText.text = trainButton.skill05Lv.ToString();
		
		
			if(trainButton.skill05Lv<trainButton.skill05Attr.Length)
			{
				// A skill05 card at level 1 plays only LvTextBounce when acted on; at level 2 it
				// adds ShowCard02 and the panel02 graphic.
				if(trainButton.skill05Lv==0 || trainButton.skill05Lv==1)
				{
					panel02Render.enabled = false;
					panel03Render.enabled = false;
					if(s==index)
					{
						thisAnim.Play("LvTextBounce");
					}
				}
				else
				if(trainButton.skill05Lv==2)
				{
					if(s==index)
					{
						thisAnim.Play("ShowCard02");
						thisAnim.Play("LvTextBounce");
					}
					panel02Render.enabled = true;
					panel03Render.enabled = false;
				}
				
				
				maxTextRender.enabled = false;
				
				
				
				lvPointText.text = trainButton.skill05Attr[trainButton.skill05Lv].ToString();
				
				if(trainButton.curLvPoint>=trainButton.skill05Attr[trainButton.skill05Lv])
				{
					lvPointText.color = new Color(1, 0.89f, 0, 1);
				}
				else
				{
					lvPointText.color = Color.red;
				}
			
				
				
				
				if(trainButton.playerLevel>=trainButton.skill05NeedLv[trainButton.skill05Lv])
				{
					lockObj.SetActiveRecursively(false);
					numPanelRender.enabled = true;
					lvPointRender.enabled = true;
				}
				else
				{
					lockObj.SetActiveRecursively(true);
					
					if(s==index)
					{
						lockAnim.Play("SkillLockShake");
					}
					
					numPanelRender.enabled = false;
					lvPointRender.enabled = false;
				}
			}
			else
			{
				if(s==index)
				{
					thisAnim.Play("ShowCard03");
					thisAnim.Play("LvTextBounce");
					thisAnim.Play("MaxTextBounce");
				}
				
				maxTextRender.enabled = true;
				panel02Render.enabled = true;
				panel03Render.enabled = true;
				
				lvPointText.text = "--";
				lvPointText.color = new Color(1, 0.89f, 0, 1);
				
				numPanelRender.enabled = false;
				lvPointRender.enabled = false;
			}
		}
		// Index 4 shows skill06, using the skill06 fields in the same steps.
		if(index==4)
		{
		if(trainButton.skill06Lv==0)
			{
				noRender.enabled = true;
				lvTextRender.enabled = false;
				curLvTextRender.enabled = false;
				slashRender.enabled = false;
				maxLvRender.enabled = false;
			}
			else
			{
				noRender.enabled = false;
				lvTextRender.enabled = true;
				curLvTextRender.enabled = true;
				slashRender.enabled = true;
				maxLvRender.enabled = true;
			}
		
			curLvText.text = trainButton.skill06Lv.ToString();
		
		
			if(trainButton.skill06Lv<trainButton.skill06Attr.Length)
			{
				if(trainButton.skill06Lv==0 || trainButton.skill06Lv==1)
				{
					panel02Render.enabled = false;
					panel03Render.enabled = false;
					if(s==index)
					{
						thisAnim.Play("LvTextBounce");
					}
				}
				else
				if(trainButton.skill06Lv==2)
				{
					if(s==index)
					{
						thisAnim.Play("ShowCard02");
						thisAnim.Play("LvTextBounce");
					}
					panel02Render.enabled = true;
					panel03Render.enabled = false;
				}
				
				
				maxTextRender.enabled = false;
				
				
				
				lvPointText.text = trainButton.skill06Attr[trainButton.skill06Lv].ToString();
				
				// curLvPoint is one shared total on the button, compared here against skill06Attr;
				// this card's colour changes only when UpdateInfo runs again.
				if(trainButton.curLvPoint>=trainButton.skill06Attr[trainButton.skill06Lv])
				{
					lvPointText.color = new Color(1, 0.89f, 0, 1);
				}
				else
				{
					lvPointText.color = Color.red;
				}
			
				
				
				
				if(trainButton.playerLevel>=trainButton.skill06NeedLv[trainButton.skill06Lv])
				{
					lockObj.SetActiveRecursively(false);
					numPanelRender.enabled = true;
					lvPointRender.enabled = true;
				}
				else
				{
					lockObj.SetActiveRecursively(true);
					
					if(s==index)
					{
						lockAnim.Play("SkillLockShake");
					}
					
					numPanelRender.enabled = false;
					lvPointRender.enabled = false;
				}
			}
			else
			{
				if(s==index)
				{
					thisAnim.Play("ShowCard03");
					thisAnim.Play("LvTextBounce");
					thisAnim.Play("MaxTextBounce");
				}
				
				maxTextRender.enabled = true;
				panel02Render.enabled = true;
				panel03Render.enabled = true;
				
				lvPointText.text = "--";
				lvPointText.color = new Color(1, 0.89f, 0, 1);
				
				numPanelRender.enabled = false;
				lvPointRender.enabled = false;
			}
		}
		// Index 0 shows skill13 on the centre slot, which Start places at x 0.
		if(index==0)
		{
			if(trainButton.skill13Lv==0)
			{
				noRender.enabled = true;
				lvTextRender.enabled = false;
				curLvTextRender.enabled = false;
				slashRender.enabled = false;
				maxLvRender.enabled = false;
			}
			else
			{
				noRender.enabled = false;
				lvTextRender.enabled = true;
				curLvTextRender.enabled = true;
				slashRender.enabled = true;
				maxLvRender.enabled = true;
			}
		
			curLvText.text = trainButton.skill13Lv.ToString();
		
		
			// Past this check, skill13Attr is still indexed by level to get the point value, as on
			// the other cards.
			if(trainButton.skill13Lv<trainButton.skill13Attr.Length)
			{
				if(trainButton.skill13Lv==0 || trainButton.skill13Lv==1)
				{
					panel02Render.enabled = false;
					panel03Render.enabled = false;
					if(s==index)
					{
						thisAnim.Play("LvTextBounce");
					}
				}
				else
				if(trainButton.skill13Lv==2)
				{
					if(s==index)
					{
						thisAnim.Play("ShowCard02");
						thisAnim.Play("LvTextBounce");
					}
					panel02Render.enabled = true;
					panel03Render.enabled = false;
				}
				
				
				maxTextRender.enabled = false;
				
				
				
				lvPointText.text = trainButton.skill13Attr[trainButton.skill13Lv].ToString();
				
				if(trainButton.curLvPoint>=trainButton.skill13Attr[trainButton.skill13Lv])
				{
					lvPointText.color = new Color(1, 0.89f, 0, 1);
				}
				else
				{
					lvPointText.color = Color.red;
				}
			
				
				
				
				// Unlike the level-gated cards, this lock depends only on the skill13Unlock flag,
				// with no playerLevel test. No requirement array is read here, so skill13 needs no
				// NeedLv entries.
				if(trainButton.skill13Unlock==true)
				{
					lockObj.SetActiveRecursively(false);
					numPanelRender.enabled = true;
					lvPointRender.enabled = true;
				}
				else
				{
					lockObj.SetActiveRecursively(true);
					
					if(s==index)
					{
						lockAnim.Play("SkillLockShake");
					}
					
					numPanelRender.enabled = false;
					lvPointRender.enabled = false;
				}
			}
			else
			{
				if(s==index)
				{
					thisAnim.Play("ShowCard03");
					thisAnim.Play("LvTextBounce");
					thisAnim.Play("MaxTextBounce");
				}
				
				maxTextRender.enabled = true;
				panel02Render.enabled = true;
				panel03Render.enabled = true;
				
				lvPointText.text = "--";
				lvPointText.color = new Color(1, 0.89f, 0, 1);
				
				numPanelRender.enabled = false;
				lvPointRender.enabled = false;
			}
		}
		// Index 1 shows skill14, the slot just right of centre.
		if(index==1)
		{
			if(trainButton.skill14Lv==0)
			{
				noRender.enabled = true;
				lvTextRender.enabled = false;
				curLvTextRender.enabled = false;
				slashRender.enabled = false;
				maxLvRender.enabled = false;
			}
			else
			{
				noRender.enabled = false;
				lvTextRender.enabled = true;
				curLvTextRender.enabled = true;
				slashRender.enabled = true;
				maxLvRender.enabled = true;
			}
		
			curLvText.text = trainButton.skill14Lv.ToString();
		
		
			if(trainButton.skill14Lv<trainButton.skill14Attr.Length)
			{
				if(trainButton.skill14Lv==0 || trainButton.skill14Lv==1)
				{
					panel02Render.enabled = false;
					panel03Render.enabled = false;
					if(s==index)
					{
						thisAnim.Play("LvTextBounce");
					}
				}
				else
				if(trainButton.skill14Lv==2)
				{
					if(s==index)
					{
						thisAnim.Play("ShowCard02");
						thisAnim.Play("LvTextBounce");
					}
					panel02Render.enabled = true;
					panel03Render.enabled = false;
				}
				
				
				maxTextRender.enabled = false;
				
				
				
				lvPointText.text = trainButton.skill14Attr[trainButton.skill14Lv].ToString();
				
				if(trainButton.curLvPoint>=trainButton.skill14Attr[trainButton.skill14Lv])
				{
					lvPointText.color = new Color(1, 0.89f, 0, 1);
				}
				else
				{
					lvPointText.color = Color.red;
				}
			
				
				
				
				// As with skill13, the lock follows the skill14Unlock flag alone, not the player
				// level.
				if(trainButton.skill14Unlock==true)
				{
					lockObj.SetActiveRecursively(false);
					numPanelRender.enabled = true;
					lvPointRender.enabled = true;
				}
				else
				{
					lockObj.SetActiveRecursively(true);
					
					if(s==index)
					{
						lockAnim.Play("SkillLockShake");
					}
					
					numPanelRender.enabled = false;
					lvPointRender.enabled = false;
				}
			}
			else
			{
				if(s==index)
				{
					thisAnim.Play("ShowCard03");
					thisAnim.Play("LvTextBounce");
					thisAnim.Play("MaxTextBounce");
				}
				
				maxTextRender.enabled = true;
				panel02Render.enabled = true;
				panel03Render.enabled = true;
				
				lvPointText.text = "--";
				lvPointText.color = new Color(1, 0.89f, 0, 1);
				
				numPanelRender.enabled = false;
				lvPointRender.enabled = false;
			}
		}
		
		
		// Index -1 shows skill15, the slot just left of centre.
		if(index==-1)
		{
			if(trainButton.skill15Lv==0)
			{
				noRender.enabled = true;
				lvTextRender.enabled = false;
				curLvTextRender.enabled = false;
				slashRender.enabled = false;
				maxLvRender.enabled = false;
			}
			else
			{
				noRender.enabled = false;
				lvTextRender.enabled = true;
				curLvTextRender.enabled = true;
				slashRender.enabled = true;
				maxLvRender.enabled = true;
			}
		
			curLvText.text = trainButton.skill15Lv.ToString();
		
		
			if(trainButton.skill15Lv<trainButton.skill15Attr.Length)
			{
				if(trainButton.skill15Lv==0 || trainButton.skill15Lv==1)
				{
					panel02Render.enabled = false;
					panel03Render.enabled = false;
					if(s==index)
					{
						thisAnim.Play("LvTextBounce");
					}
				}
				else
				if(trainButton.skill15Lv==2)
				{
					if(s==index)
					{
						thisAnim.Play("ShowCard02");
						thisAnim.Play("LvTextBounce");
					}
					panel02Render.enabled = true;
					panel03Render.enabled = false;
				}
				
				
				maxTextRender.enabled = false;
				
				
				
				lvPointText.text = trainButton.skill15Attr[trainButton.skill15Lv].ToString();
				
				if(trainButton.curLvPoint>=trainButton.skill15Attr[trainButton.skill15Lv])
				{
					lvPointText.color = new Color(1, 0.89f, 0, 1);
				}
				else
				{
					lvPointText.color = Color.red;
				}
			
				
				
				
				// The lock follows the skill15Unlock flag alone. This is the last of the three
				// flag-gated cards; the remaining blocks compare playerLevel against a NeedLv
				// array.
				if(trainButton.skill15Unlock==true)
				{
					lockObj.SetActiveRecursively(false);
					numPanelRender.enabled = true;
					lvPointRender.enabled = true;
				}
				else
				{
					lockObj.SetActiveRecursively(true);
					
					if(s==index)
					{
						lockAnim.Play("SkillLockShake");
					}
					
					numPanelRender.enabled = false;
					lvPointRender.enabled = false;
				}
			}
			else
			{
				if(s==index)
				{
					thisAnim.Play("ShowCard03");
					thisAnim.Play("LvTextBounce");
					thisAnim.Play("MaxTextBounce");
				}
				
				maxTextRender.enabled = true;
				panel02Render.enabled = true;
				panel03Render.enabled = true;
				
				lvPointText.text = "--";
				lvPointText.color = new Color(1, 0.89f, 0, 1);
				
				numPanelRender.enabled = false;
				lvPointRender.enabled = false;
			}
		}
		
		
		// Index 5 shows skill08, using the skill08 fields in the same steps.
		if(index==5)
		{
			if(trainButton.skill08Lv==0)
			{
				noRender.enabled = true;
				lvTextRender.enabled = false;
				curLvTextRender.enabled = false;
				slashRender.enabled = false;
				maxLvRender.enabled = false;
			}
			else
			{
				noRender.enabled = false;
				lvTextRender.enabled = true;
				curLvTextRender.enabled = true;
				slashRender.enabled = true;
				maxLvRender.enabled = true;
			}
		
			curLvText.text = trainButton.skill08Lv.ToString();
		
		
			if(trainButton.skill08Lv<trainButton.skill08Attr.Length)
			{
				if(trainButton.skill08Lv==0 || trainButton.skill08Lv==1)
				{
					panel02Render.enabled = false;
					panel03Render.enabled = false;
					if(s==index)
					{
						thisAnim.Play("LvTextBounce");
					}
				}
				else
				if(trainButton.skill08Lv==2)
				{
					if(s==index)
					{
						thisAnim.Play("ShowCard02");
						thisAnim.Play("LvTextBounce");
					}
					panel02Render.enabled = true;
					panel03Render.enabled = false;
				}
				
				
				maxTextRender.enabled = false;
				
				
				
				// The skill08Attr entry shown here is the same one compared with curLvPoint just
				// below, so the number and its colour always match.
				lvPointText.text = trainButton.skill08Attr[trainButton.skill08Lv].ToString();
				
				if(trainButton.curLvPoint>=trainButton.skill08Attr[trainButton.skill08Lv])
				{
					lvPointText.color = new Color(1, 0.89f, 0, 1);
				}
				else
				{
					lvPointText.color = Color.red;
				}
			
				
				
				
				if(trainButton.playerLevel>=trainButton.skill08NeedLv[trainButton.skill08Lv])
				{
					lockObj.SetActiveRecursively(false);
					numPanelRender.enabled = true;
					lvPointRender.enabled = true;
				}
				else
				{
					lockObj.SetActiveRecursively(true);
					
					if(s==index)
					{
						lockAnim.Play("SkillLockShake");
					}
					
					numPanelRender.enabled = false;
					lvPointRender.enabled = false;
				}
			}
			else
			{
				if(s==index)
				{
					thisAnim.Play("ShowCard03");
					thisAnim.Play("LvTextBounce");
					thisAnim.Play("MaxTextBounce");
				}
				
				maxTextRender.enabled = true;
				panel02Render.enabled = true;
				panel03Render.enabled = true;
				
				lvPointText.text = "--";
				lvPointText.color = new Color(1, 0.89f, 0, 1);
				
				numPanelRender.enabled = false;
				lvPointRender.enabled = false;
			}
		}
		
		// Index -2 shows skill03, using the skill03 fields in the same steps.
		if(index==-2)
		{
			if(trainButton.skill03Lv==0)
			{
				noRender.enabled = true;
				lvTextRender.enabled = false;
				curLvTextRender.enabled = false;
				slashRender.enabled = false;
				maxLvRender.enabled = false;
			}
			else
			{
				noRender.enabled = false;
				lvTextRender.enabled = true;
				curLvTextRender.enabled = true;
				slashRender.enabled = true;
				maxLvRender.enabled = true;
			}
		
			curLvText.text = trainButton.skill03Lv.ToString();
		
		
			if(trainButton.skill03Lv<trainButton.skill03Attr.Length)
			{
				if(trainButton.skill03Lv==0 || trainButton.skill03Lv==1)
				{
					panel02Render.enabled = false;
					panel03Render.enabled = false;
					if(s==index)
					{
						thisAnim.Play("LvTextBounce");
					}
				}
				else
				if(trainButton.skill03Lv==2)
				{
					if(s==index)
					{
						thisAnim.Play("ShowCard02");
						thisAnim.Play("LvTextBounce");
					}
					panel02Render.enabled = true;
					panel03Render.enabled = false;
				}
				
				
				maxTextRender.enabled = false;
				
				
				
				lvPointText.text = trainButton.skill03Attr[trainButton.skill03Lv].ToString();
				
				if(trainButton.curLvPoint>=trainButton.skill03Attr[trainButton.skill03Lv])
				{
					lvPointText.color = new Color(1, 0.89f, 0, 1);
				}
				else
				{
					lvPointText.color = Color.red;
				}
			
				
				
				
				// skill03NeedLv is indexed by the current level, so the required player level can
				// differ for each step of the skill.
				if(trainButton.playerLevel>=trainButton.skill03NeedLv[trainButton.skill03Lv])
				{
					lockObj.SetActiveRecursively(false);
					numPanelRender.enabled = true;
					lvPointRender.enabled = true;
				}
				else
				{
					lockObj.SetActiveRecursively(true);
					
					if(s==index)
					{
						lockAnim.Play("SkillLockShake");
					}
					
					numPanelRender.enabled = false;
					lvPointRender.enabled = false;
				}
			}
			else
			{
				if(s==index)
				{
					thisAnim.Play("ShowCard03");
					thisAnim.Play("LvTextBounce");
					thisAnim.Play("MaxTextBounce");
				}
				
				maxTextRender.enabled = true;
				panel02Render.enabled = true;
				panel03Render.enabled = true;
				
				lvPointText.text = "--";
				lvPointText.color = new Color(1, 0.89f, 0, 1);
				
				numPanelRender.enabled = false;
				lvPointRender.enabled = false;
			}
		}
		
		// Index -5 shows skill10, using the skill10 fields in the same steps.
		if(index==-5)
		{
			if(trainButton.skill10Lv==0)
			{
				noRender.enabled = true;
				lvTextRender.enabled = false;
				curLvTextRender.enabled = false;
				slashRender.enabled = false;
				maxLvRender.enabled = false;
			}
			else
			{
				noRender.enabled = false;
				lvTextRender.enabled = true;
				curLvTextRender.enabled = true;
				slashRender.enabled = true;
				maxLvRender.enabled = true;
			}
		
			curLvText.text = trainButton.skill10Lv.ToString();
		
		
			if(trainButton.skill10Lv<trainButton.skill10Attr.Length)
			{
				if(trainButton.skill10Lv==0 || trainButton.skill10Lv==1)
				{
					panel02Render.enabled = false;
					panel03Render.enabled = false;
					if(s==index)
					{
						thisAnim.Play("LvTextBounce");
					}
				}
				else
				if(trainButton.skill10Lv==2)
				{
					if(s==index)
					{
						thisAnim.Play("ShowCard02");
						thisAnim.Play("LvTextBounce");
					}
					panel02Render.enabled = true;
					panel03Render.enabled = false;
				}
				
				
				maxTextRender.enabled = false;
				
				
				
				// At level 0, skill10Attr[0] is shown even though the level readout is hidden, so
				// the card shows what the first level requires.
				lvPointText.text = trainButton.skill10Attr[trainButton.skill10Lv].ToString();
				
				if(trainButton.curLvPoint>=trainButton.skill10Attr[trainButton.skill10Lv])
				{
					lvPointText.color = new Color(1, 0.89f, 0, 1);
				}
				else
				{
					lvPointText.color = Color.red;
				}
			
				
				
				
				if(trainButton.playerLevel>=trainButton.skill10NeedLv[trainButton.skill10Lv])
				{
					lockObj.SetActiveRecursively(false);
					numPanelRender.enabled = true;
					lvPointRender.enabled = true;
				}
				else
				{
					lockObj.SetActiveRecursively(true);
					
					if(s==index)
					{
						lockAnim.Play("SkillLockShake");
					}
					
					numPanelRender.enabled = false;
					lvPointRender.enabled = false;
				}
			}
			else
			{
				if(s==index)
				{
					thisAnim.Play("ShowCard03");
					thisAnim.Play("LvTextBounce");
					thisAnim.Play("MaxTextBounce");
				}
				
				maxTextRender.enabled = true;
				panel02Render.enabled = true;
				panel03Render.enabled = true;
				
				lvPointText.text = "--";
				lvPointText.color = new Color(1, 0.89f, 0, 1);
				
				numPanelRender.enabled = false;
				lvPointRender.enabled = false;
			}
		}
		
		// Index 6 shows skill04, using the skill04 fields in the same steps.
		if(index==6)
		{
			if(trainButton.skill04Lv==0)
			{
				noRender.enabled = true;
				lvTextRender.enabled = false;
				curLvTextRender.enabled = false;
				slashRender.enabled = false;
				maxLvRender.enabled = false;
			}
			else
			{
				noRender.enabled = false;
				lvTextRender.enabled = true;
				curLvTextRender.enabled = true;
				slashRender.enabled = true;
				maxLvRender.enabled = true;
			}
		
			curLvText.text = trainButton.skill04Lv.ToString();
		
		
			if(trainButton.skill04Lv<trainButton.skill04Attr.Length)
			{
				if(trainButton.skill04Lv==0 || trainButton.skill04Lv==1)
				{
					panel02Render.enabled = false;
					panel03Render.enabled = false;
					if(s==index)
					{
						thisAnim.Play("LvTextBounce");
					}
				}
				else
				if(trainButton.skill04Lv==2)
				{
					if(s==index)
					{
						thisAnim.Play("ShowCard02");
						thisAnim.Play("LvTextBounce");
					}
					panel02Render.enabled = true;
					panel03Render.enabled = false;
				}
				
				
				maxTextRender.enabled = false;
				
				
				
				lvPointText.text = trainButton.skill04Attr[trainButton.skill04Lv].ToString();
				
				// Example: skill04Attr entry 3 with curLvPoint 3 shows yellow, since the test is
				// greater than or equal.
				if(trainButton.curLvPoint>=trainButton.skill04Attr[trainButton.skill04Lv])
				{
					lvPointText.color = new Color(1, 0.89f, 0, 1);
				}
				else
				{
					lvPointText.color = Color.red;
				}
			
				
				
				
				if(trainButton.playerLevel>=trainButton.skill04NeedLv[trainButton.skill04Lv])
				{
					lockObj.SetActiveRecursively(false);
					numPanelRender.enabled = true;
					lvPointRender.enabled = true;
				}
				else
				{
					lockObj.SetActiveRecursively(true);
					
					if(s==index)
					{
						lockAnim.Play("SkillLockShake");
					}
					
					numPanelRender.enabled = false;
					lvPointRender.enabled = false;
				}
			}
			else
			{
				if(s==index)
				{
					thisAnim.Play("ShowCard03");
					thisAnim.Play("LvTextBounce");
					thisAnim.Play("MaxTextBounce");
				}
				
				maxTextRender.enabled = true;
				panel02Render.enabled = true;
				panel03Render.enabled = true;
				
				lvPointText.text = "--";
				lvPointText.color = new Color(1, 0.89f, 0, 1);
				
				numPanelRender.enabled = false;
				lvPointRender.enabled = false;
			}
		}
		
		// Index 7 shows skill07 on the rightmost slot, placed at 7*unit.
		if(index==7)
		{
			if(trainButton.skill07Lv==0)
			{
				noRender.enabled = true;
				lvTextRender.enabled = false;
				curLvTextRender.enabled = false;
				slashRender.enabled = false;
				maxLvRender.enabled = false;
			}
			else
			{
				noRender.enabled = false;
				lvTextRender.enabled = true;
				curLvTextRender.enabled = true;
				slashRender.enabled = true;
				maxLvRender.enabled = true;
			}
		
			curLvText.text = trainButton.skill07Lv.ToString();
		
		
			if(trainButton.skill07Lv<trainButton.skill07Attr.Length)
			{
				if(trainButton.skill07Lv==0 || trainButton.skill07Lv==1)
				{
					panel02Render.enabled = false;
					panel03Render.enabled = false;
					if(s==index)
					{
						thisAnim.Play("LvTextBounce");
					}
				}
				else
				if(trainButton.skill07Lv==2)
				{
					if(s==index)
					{
						thisAnim.Play("ShowCard02");
						thisAnim.Play("LvTextBounce");
					}
					panel02Render.enabled = true;
					panel03Render.enabled = false;
				}
				
				
				maxTextRender.enabled = false;
				
				
				
				lvPointText.text = trainButton.skill07Attr[trainButton.skill07Lv].ToString();
				
				if(trainButton.curLvPoint>=trainButton.skill07Attr[trainButton.skill07Lv])
				{
					lvPointText.color = new Color(1, 0.89f, 0, 1);
				}
				else
				{
					lvPointText.color = Color.red;
				}
			
				
				
				
				if(trainButton.playerLevel>=trainButton.skill07NeedLv[trainButton.skill07Lv])
				{
					lockObj.SetActiveRecursively(false);
					numPanelRender.enabled = true;
					lvPointRender.enabled = true;
				}
				else
				{
					lockObj.SetActiveRecursively(true);
					
					if(s==index)
					{
						lockAnim.Play("SkillLockShake");
					}
					
					numPanelRender.enabled = false;
					lvPointRender.enabled = false;
				}
			}
			else
			{
				// Reached once skill07Lv equals or exceeds the length of skill07Attr, so no array
				// entry is read in this branch.
				if(s==index)
				{
					thisAnim.Play("ShowCard03");
					thisAnim.Play("LvTextBounce");
					thisAnim.Play("MaxTextBounce");
				}
				
				maxTextRender.enabled = true;
				panel02Render.enabled = true;
				panel03Render.enabled = true;
				
				lvPointText.text = "--";
				lvPointText.color = new Color(1, 0.89f, 0, 1);
				
				numPanelRender.enabled = false;
				lvPointRender.enabled = false;
			}
		}
		
		// Index -3 shows skill12, using the skill12 fields in the same steps.
		if(index==-3)
		{
			if(trainButton.skill12Lv==0)
			{
				noRender.enabled = true;
				lvTextRender.enabled = false;
				curLvTextRender.enabled = false;
				slashRender.enabled = false;
				maxLvRender.enabled = false;
			}
			else
			{
				noRender.enabled = false;
				lvTextRender.enabled = true;
				curLvTextRender.enabled = true;
				slashRender.enabled = true;
				maxLvRender.enabled = true;
			}
		
			curLvText.text = trainButton.skill12Lv.ToString();
		
		
			if(trainButton.skill12Lv<trainButton.skill12Attr.Length)
			{
				if(trainButton.skill12Lv==0 || trainButton.skill12Lv==1)
				{
					panel02Render.enabled = false;
					panel03Render.enabled = false;
					if(s==index)
					{
						thisAnim.Play("LvTextBounce");
					}
				}
				else
				if(trainButton.skill12Lv==2)
				{
					if(s==index)
					{
						thisAnim.Play("ShowCard02");
						thisAnim.Play("LvTextBounce");
					}
					panel02Render.enabled = true;
					panel03Render.enabled = false;
				}
				
				
				maxTextRender.enabled = false;
				
				
				
				lvPointText.text = trainButton.skill12Attr[trainButton.skill12Lv].ToString();
				
				if(trainButton.curLvPoint>=trainButton.skill12Attr[trainButton.skill12Lv])
				{
					lvPointText.color = new Color(1, 0.89f, 0, 1);
				}
				else
				{
					lvPointText.color = Color.red;
				}
			
				
				
				
				// When the lock is on, the point panel is hidden even if curLvPoint would cover
				// the point value.
				if(trainButton.playerLevel>=trainButton.skill12NeedLv[trainButton.skill12Lv])
				{
					lockObj.SetActiveRecursively(false);
					numPanelRender.enabled = true;
					lvPointRender.enabled = true;
				}
				else
				{
					lockObj.SetActiveRecursively(true);
					
					if(s==index)
					{
						lockAnim.Play("SkillLockShake");
					}
					
					numPanelRender.enabled = false;
					lvPointRender.enabled = false;
				}
			}
			else
			{
				if(s==index)
				{
					thisAnim.Play("ShowCard03");
					thisAnim.Play("LvTextBounce");
					thisAnim.Play("MaxTextBounce");
				}
				
				maxTextRender.enabled = true;
				panel02Render.enabled = true;
				panel03Render.enabled = true;
				
				lvPointText.text = "--";
				lvPointText.color = new Color(1, 0.89f, 0, 1);
				
				numPanelRender.enabled = false;
				lvPointRender.enabled = false;
			}
		}
		
		// Index -4 shows skill11, the last block; indices outside -7 to 7 fall through every block
		// and leave the card unchanged.
		if(index==-4)
		{
			if(trainButton.skill11Lv==0)
			{
				noRender.enabled = true;
				lvTextRender.enabled = false;
				curLvTextRender.enabled = false;
				slashRender.enabled = false;
				maxLvRender.enabled = false;
			}
			else
			{
				noRender.enabled = false;
				lvTextRender.enabled = true;
				curLvTextRender.enabled = true;
				slashRender.enabled = true;
				maxLvRender.enabled = true;
			}
		
			curLvText.text = trainButton.skill11Lv.ToString();
		
		
			if(trainButton.skill11Lv<trainButton.skill11Attr.Length)
			{
				if(trainButton.skill11Lv==0 || trainButton.skill11Lv==1)
				{
					panel02Render.enabled = false;
					panel03Render.enabled = false;
					if(s==index)
					{
						thisAnim.Play("LvTextBounce");
					}
				}
				else
				if(trainButton.skill11Lv==2)
				{
					if(s==index)
					{
						thisAnim.Play("ShowCard02");
						thisAnim.Play("LvTextBounce");
					}
					panel02Render.enabled = true;
					panel03Render.enabled = false;
				}
				
				
				maxTextRender.enabled = false;
				
				
				
				lvPointText.text = trainButton.skill11Attr[trainButton.skill11Lv].ToString();
				
				if(trainButton.curLvPoint>=trainButton.skill11Attr[trainButton.skill11Lv])
				{
					lvPointText.color = new Color(1, 0.89f, 0, 1);
				}
				else
				{
					lvPointText.color = Color.red;
				}
			
				
				
				
				// As on the other level-gated cards, the lock follows skill11NeedLv at the current
				// level compared against playerLevel.
				if(trainButton.playerLevel>=trainButton.skill11NeedLv[trainButton.skill11Lv])
				{
					lockObj.SetActiveRecursively(false);
					numPanelRender.enabled = true;
					lvPointRender.enabled = true;
				}
				else
				{
					lockObj.SetActiveRecursively(true);
					
					if(s==index)
					{
						lockAnim.Play("SkillLockShake");
					}
					
					numPanelRender.enabled = false;
					lvPointRender.enabled = false;
				}
			}
			else
			{
				if(s==index)
				{
					thisAnim.Play("ShowCard03");
					thisAnim.Play("LvTextBounce");
					thisAnim.Play("MaxTextBounce");
				}
				
				maxTextRender.enabled = true;
				panel02Render.enabled = true;
				panel03Render.enabled = true;
				
				lvPointText.text = "--";
				lvPointText.color = new Color(1, 0.89f, 0, 1);
				
				numPanelRender.enabled = false;
				lvPointRender.enabled = false;
			}
		}
	
	}
	
}

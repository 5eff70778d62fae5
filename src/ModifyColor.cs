using UnityEngine;
using System.Collections;
using Boo.Lang;

[System.Serializable]
public class ModifyColor : MonoBehaviour
{
	public Color initialColor;
	public Color eatColor;
	public Color healthColor;
	public Color coolColor;
	public Color burnColor;
	public Color powerColor;
	public Color magicColor;
	public bool charge;
	private float chargeTime;
	private Color changeColor;
	private Color chargeColor;
	private GameObject animObj;
	private Renderer render;
	public iTween.EaseType flashEasetype;
	public float eatFlashTime;
	private bool canColor;
	private ItemEfxLogic itemEfxLogic;
	private float time01;
	private float time02;
	
	public virtual void OnDestroy()
	{
		animObj = null;
		render = null;
		itemEfxLogic = null;
	}
	
	public virtual void Awake()
	{
		// The tag decides which named child holds the renderer. Any other tag uses this object
		// itself. A tagged object without its named child throws at Find(...).gameObject.
		if (gameObject.tag == "Enemy")
		{
			animObj = transform.Find("EnemyAnim").gameObject;
		}
		else
		{
			if (gameObject.tag == "BigEnemy")
			{
				animObj = transform.Find("BigEnemyAnim").gameObject;
			}
			else
			{
				if (gameObject.tag == "Boss")
				{
					animObj = transform.Find("BossAnim").gameObject;
				}
				else
				{
					if (gameObject.tag == "PlayerDragon")
					{
						animObj = transform.Find("HeroDragonAnim").gameObject;
					}
					else
					{
						if (gameObject.tag == "PlayerFist")
						{
							animObj = transform.Find("HeroFistAnim").gameObject;
						}
						else
						{
							if (gameObject.tag == "PlayerSwim")
							{
								animObj = transform.Find("HeroSwimAnim").gameObject;
							}
							else
							{
								if (gameObject.tag == "PlayerPig")
								{
									animObj = transform.Find("HeroPigAnim").gameObject;
								}
								else
								{
									if (gameObject.tag == "Player")
									{
										animObj = transform.Find("HeroAnim").gameObject;
									}
									else
									{
										animObj = gameObject;
									}
								}
							}
						}
					}
				}
			}
		}
		render = (Renderer)animObj.GetComponent(typeof(Renderer));
		itemEfxLogic = (ItemEfxLogic)GetComponent(typeof(ItemEfxLogic));
	}
	
	public virtual void Start()
	{
		changeColor = initialColor;
		chargeColor = initialColor;
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void LateUpdate()
	{
		if (canColor)
		{
			// The tint is written to every material only while a flash coroutine holds canColor
			// true. Outside that window the renderer keeps whatever colour it was last given.
			for (int i = 0; i < render.materials.Length; i++) { render.materials[i].SetColor("_Color", changeColor); }
		}
		if (itemEfxLogic != null)
		{
			if (itemEfxLogic.powerMode)
			{
				time01 += Time.deltaTime;
				// Power and magic modes re-trigger their flash every 1.8 seconds. That gap is
				// longer than the 1.1 second colour window, so each pulse finishes before the next
				// one starts.
				if (!(time01 < 1.8f))
				{
					PowerFlash();
					time01 = 0;
				}
			}
			if (itemEfxLogic.magicMode)
			{
				time02 += Time.deltaTime;
				if (!(time02 < 1.8f))
				{
					MagicFlash();
					time02 = 0;
				}
			}
		}
	}
	
	public virtual IEnumerator EatFlash_CanColor()
	{
		canColor = true;
		// The window runs 0.1 seconds past the tween so the final eased colour, which is
		// initialColor, gets written before colouring stops.
		yield return new WaitForSeconds(eatFlashTime + 0.1f);
		canColor = false;
	}
	
	public virtual void EatFlash()
	{
		// Every other flash window is stopped first, so an earlier, longer coroutine cannot clear
		// canColor in the middle of this flash. String-based StopCoroutine only stops coroutines
		// that were started by name.
		StopCoroutine("EatFlash_CanColor");
		StopCoroutine("HealthFlash_CanColor");
		StopCoroutine("HealthPotionFlash_CanColor");
		StopCoroutine("PowerFlash_CanColor");
		StopCoroutine("MagicFlash_CanColor");
		StartCoroutine("EatFlash_CanColor");
		// iTween.Stop cancels every tween on this object, including any running charge tween.
		iTween.Stop(gameObject);
		iTween.ValueTo(gameObject, new Hashtable { { "from", eatColor }, { "to", initialColor }, { "time", eatFlashTime }, { "onupdate", "UpdateChangeColor" }, { "easetype", flashEasetype } });
	}
	
	public virtual IEnumerator CoolFlash_CanColor()
	{
		canColor = true;
		yield return new WaitForSeconds(0.3f);
		canColor = false;
	}
	
	/// <summary>
	/// CoolFlash does not call iTween.Stop, so its tween can run alongside an earlier colour tween.
	/// Both feed UpdateChangeColor.
	/// </summary>
	public virtual IEnumerator CoolFlash()
	{
		StopCoroutine("EatFlash_CanColor");
		StopCoroutine("HealthFlash_CanColor");
		StopCoroutine("HealthPotionFlash_CanColor");
		StopCoroutine("PowerFlash_CanColor");
		StopCoroutine("MagicFlash_CanColor");
		StopCoroutine("CoolFlash_CanColor");
		StartCoroutine("CoolFlash_CanColor");
		iTween.ValueTo(gameObject, new Hashtable { { "from", coolColor }, { "to", initialColor }, { "time", 0.2f }, { "onupdate", "UpdateChangeColor" }, { "easetype", flashEasetype } });
		yield return new WaitForSeconds(0.2f);
	}
	
	public virtual IEnumerator HealthFlash_CanColor()
	{
		canColor = true;
		yield return new WaitForSeconds(0.4f);
		canColor = false;
	}
	
	public virtual void HealthFlash()
	{
		StopCoroutine("HealthFlash_CanColor");
		StopCoroutine("HealthPotionFlash_CanColor");
		StopCoroutine("EatFlash_CanColor");
		StopCoroutine("PowerFlash_CanColor");
		StopCoroutine("MagicFlash_CanColor");
		StartCoroutine("HealthFlash_CanColor");
		iTween.Stop(gameObject);
		iTween.ValueTo(gameObject, new Hashtable { { "from", healthColor }, { "to", initialColor }, { "time", 0.3f }, { "onupdate", "UpdateChangeColor" }, { "easetype", flashEasetype } });
	}
	
	public virtual IEnumerator HealthPotionFlash_CanColor()
	{
		canColor = true;
		yield return new WaitForSeconds(1.1f);
		canColor = false;
	}
	
	public virtual void HealthPotionFlash()
	{
		StopCoroutine("HealthPotionFlash_CanColor");
		StopCoroutine("EatFlash_CanColor");
		StopCoroutine("HealthFlash_CanColor");
		StopCoroutine("PowerFlash_CanColor");
		StopCoroutine("MagicFlash_CanColor");
		StartCoroutine("HealthPotionFlash_CanColor");
		iTween.Stop(gameObject);
		iTween.ValueTo(gameObject, new Hashtable { { "from", healthColor }, { "to", initialColor }, { "time", 1 }, { "onupdate", "UpdateChangeColor" }, { "easetype", flashEasetype } });
	}
	
	public virtual IEnumerator PowerFlash_CanColor()
	{
		canColor = true;
		yield return new WaitForSeconds(1.1f);
		canColor = false;
	}
	
	public virtual void PowerFlash()
	{
		StopCoroutine("EatFlash_CanColor");
		StopCoroutine("HealthFlash_CanColor");
		StopCoroutine("HealthPotionFlash_CanColor");
		StopCoroutine("PowerFlash_CanColor");
		StopCoroutine("MagicFlash_CanColor");
		StartCoroutine("PowerFlash_CanColor");
		iTween.Stop(gameObject);
		iTween.ValueTo(gameObject, new Hashtable { { "from", powerColor }, { "to", initialColor }, { "time", 1 }, { "onupdate", "UpdateChangeColor" }, { "easetype", flashEasetype } });
		// This assumes an ItemEfxLogic sits on the same object. LateUpdate only reaches here when
		// one exists, but a direct caller without one gets a null dereference.
		StartCoroutine(itemEfxLogic.CanPowerRay());
	}
	
	public virtual IEnumerator AngerFlash_CanColor()
	{
		canColor = true;
		yield return new WaitForSeconds(0.4f);
		canColor = false;
	}
	
	public virtual void AngerFlash()
	{
		StopCoroutine("EatFlash_CanColor");
		StopCoroutine("HealthFlash_CanColor");
		StopCoroutine("HealthPotionFlash_CanColor");
		StopCoroutine("PowerFlash_CanColor");
		StopCoroutine("MagicFlash_CanColor");
		StopCoroutine("AngerFlash_CanColor");
		StartCoroutine("AngerFlash_CanColor");
		iTween.Stop(gameObject);
		// AngerFlash uses powerColor with a short 0.3 second fade instead of the power-mode ray.
		iTween.ValueTo(gameObject, new Hashtable { { "from", powerColor }, { "to", initialColor }, { "time", 0.3f }, { "onupdate", "UpdateChangeColor" }, { "easetype", flashEasetype } });
	}
	
	public virtual IEnumerator MagicFlash_CanColor()
	{
		canColor = true;
		yield return new WaitForSeconds(1.1f);
		canColor = false;
	}
	
	public virtual void MagicFlash()
	{
		StopCoroutine("EatFlash_CanColor");
		StopCoroutine("HealthFlash_CanColor");
		StopCoroutine("HealthPotionFlash_CanColor");
		StopCoroutine("PowerFlash_CanColor");
		StopCoroutine("MagicFlash_CanColor");
		StartCoroutine("MagicFlash_CanColor");
		iTween.Stop(gameObject);
		iTween.ValueTo(gameObject, new Hashtable { { "from", magicColor }, { "to", initialColor }, { "time", 1 }, { "onupdate", "UpdateChangeColor" }, { "easetype", flashEasetype } });
		StartCoroutine(itemEfxLogic.CanMagicRay());
	}
	
	public virtual void BurnColor()
	{
		// This replaces the base colour, so every later flash fades back to burnColor until
		// ColorRecover resets it.
		initialColor = burnColor;
		// The from and to values are equal, so this holds a steady tint for eatFlashTime rather
		// than fading. The tint only shows while a flash window has canColor set.
		iTween.ValueTo(gameObject, new Hashtable { { "from", burnColor }, { "to", burnColor }, { "time", eatFlashTime }, { "onupdate", "UpdateChangeColor" }, { "easetype", flashEasetype } });
	}
	
	public virtual void RedColor()
	{
		iTween.Stop(gameObject);
		// Each call restarts a 0.04 second fade from red, so every hit pulse is brief.
		iTween.ValueTo(gameObject, new Hashtable { { "from", Color.red }, { "to", initialColor }, { "time", 0.04f }, { "onupdate", "UpdateChangeColor" }, { "easetype", flashEasetype } });
	}
	
	public virtual IEnumerator RedFlash()
	{
		canColor = true;
		RedColor();
		yield return new WaitForSeconds(.1f);
		RedColor();
		yield return new WaitForSeconds(.1f);
		RedColor();
		yield return new WaitForSeconds(.1f);
		RedColor();
		yield return new WaitForSeconds(.1f);
		RedColor();
		yield return new WaitForSeconds(.1f);
		RedColor();
		yield return new WaitForSeconds(.1f);
		RedColor();
		yield return new WaitForSeconds(.1f);
		canColor = false;
	}
	
	public virtual void ColorRecover()
	{
		// The base colour goes back to mid-grey (0.5, 0.5, 0.5) with full alpha.
		initialColor = new Color(0.5f, 0.5f, 0.5f, 1);
		iTween.ValueTo(gameObject, new Hashtable { { "from", initialColor }, { "to", initialColor }, { "time", eatFlashTime }, { "onupdate", "UpdateChangeColor" }, { "easetype", flashEasetype } });
	}
	
	public virtual void ChargeFlash()
	{
		iTween.Stop(gameObject);
		// This feeds chargeColor, which LateUpdate never applies to the materials.
		iTween.ValueTo(gameObject, new Hashtable { { "from", coolColor }, { "to", initialColor }, { "time", 0.08f }, { "onupdate", "UpdateChargeColor" }, { "easetype", flashEasetype } });
	}
	
	public virtual void UpdateChangeColor(Color newColor)
	{
		changeColor = newColor;
	}
	
	public virtual void UpdateChargeColor(Color newColor)
	{
		chargeColor = newColor;
	}
	
	public virtual void Main()
	{
	}
}

/*
 * Drives one card in a sideways pet carousel. Start places the card at index times unit along x,
 * and Update shrinks it and pushes it back in depth the farther it sits from the buy button.
 * Update also adjusts the buy button's left and right tip counters as the card moves out of or
 * back into range. The other public methods take a pet index and act only on the card whose index
 * matches: they flash or fade the icon through iTween, or buy, equip or unequip the pet. Purchase
 * and equip state is kept under ES2 keys and mirrored into fields on the buy button.
 */
using System;

[Serializable]
public class Map_PetsCard : UnityEngine.MonoBehaviour
{
	public UnityEngine.Renderer iconRender;

	public tk2dTextMesh nameText;

	public UnityEngine.GameObject equipText;

	public UnityEngine.Animation equipTextAnim;

	public UnityEngine.Transform buyButtonTrans;

	public Map_BuyPetButton_tk2d buyButton;

	public tk2dTextMesh moneyText;

	private UnityEngine.Transform thisTrans;

	private UnityEngine.Animation thisAnim;

	public float scaleSpeed;

	public float depthSpeed;

	public int index;

	public float unit;

	public int price;

	public tk2dFontData fontEN;

	public tk2dFontData fontCH;

	public bool usePosCH;

	public UnityEngine.Vector3 posCH;

	public bool useScaleCH;

	public UnityEngine.Vector3 scaleCH;

	/// <summary>
	/// Set from the saved "Language" key; 0 picks the EN name and font, 1 picks the CH name, font
	/// and the optional name offsets.
	/// </summary>
	private int language;

	private UnityEngine.Transform nameTrans;

	/// <summary>
	/// True while this card is not counted in the buy button's left tip counter; canTipR does the
	/// same for the right counter. Keeping these flags makes each counter change only once per
	/// crossing.
	/// </summary>
	private bool canTipL;

	private bool canTipR;

	/// <summary>
	/// Grey level for the icon tint. It stays 0 until UpdateInfo recognises the index, and Update
	/// only runs the tip logic once this is exactly 1.
	/// </summary>
	private float iconColor;

	private float iconAlpha;

	public Map_PetsCard()
	{
		this.canTipL = true;
		this.canTipR = true;
	}

	public virtual void OnDestroy()
	{
		this.iconRender = null;
		this.nameText = null;
		this.equipText = null;
		this.equipTextAnim = null;
		this.buyButtonTrans = null;
		this.buyButton = null;
		this.thisTrans = null;
		this.thisAnim = null;
		this.fontEN = null;
		this.fontCH = null;
	}

	public virtual void Awake()
	{
		if (ES2.Exists("Language"))
		{
			this.language = ES2.Load<int>("Language");
		}
		else
		{
			this.language = 0;
		}
		// nameTrans is fetched only when one of the CH flags is set, and Start reads it only under
		// those same flags.
		this.thisTrans = this.GetComponent(typeof(UnityEngine.Transform)) as UnityEngine.Transform;
		this.buyButton = this.buyButtonTrans.GetComponent(typeof(Map_BuyPetButton_tk2d)) as Map_BuyPetButton_tk2d;
		if (this.usePosCH || this.useScaleCH)
		{
			this.nameTrans = this.nameText.GetComponent(typeof(UnityEngine.Transform)) as UnityEngine.Transform;
		}
	}

	public virtual void Start()
	{
		// Lays cards out by index, for example index -2 with unit 1.5 gives x = -3, so negative
		// indices sit on the left.
		float num = (float)this.index * this.unit;
		UnityEngine.Vector3 localPosition = this.thisTrans.localPosition;
		localPosition.x = num;
		this.thisTrans.localPosition = localPosition;
		if (this.language == 1)
		{
			if (this.usePosCH)
			{
				this.nameTrans.localPosition = this.posCH;
			}
			if (this.useScaleCH)
			{
				this.nameTrans.localScale = this.scaleCH;
			}
		}
		this.UpdateInfo();
	}

	public virtual void Update()
	{
		// Scale is 0.3 at zero distance from the button and falls by distance^1.4 times
		// scaleSpeed. The clamp below keeps it from dropping under 0.23.
		float num = 0.3f - UnityEngine.Mathf.Pow(UnityEngine.Mathf.Abs(this.thisTrans.position.x - this.buyButtonTrans.position.x), 1.4f) * this.scaleSpeed;
		UnityEngine.Vector3 localScale = this.thisTrans.localScale;
		localScale.x = num;
		this.thisTrans.localScale = localScale;
		num = 0.3f - UnityEngine.Mathf.Pow(UnityEngine.Mathf.Abs(this.thisTrans.position.x - this.buyButtonTrans.position.x), 1.4f) * this.scaleSpeed;
		localScale = this.thisTrans.localScale;
		localScale.y = num;
		this.thisTrans.localScale = localScale;
		// Depth rises with atan of the scaled distance, from 0 at the button, and the clamp below
		// caps it at 0.4.
		num = 0f + UnityEngine.Mathf.Atan(UnityEngine.Mathf.Abs(this.thisTrans.position.x - this.buyButtonTrans.position.x) * this.depthSpeed);
		UnityEngine.Vector3 localPosition = this.thisTrans.localPosition;
		localPosition.z = num;
		this.thisTrans.localPosition = localPosition;
		if (!(this.thisTrans.localScale.x > 0.23f))
		{
			localScale = this.thisTrans.localScale;
			localScale.x = 0.23f;
			this.thisTrans.localScale = localScale;
		}
		if (!(this.thisTrans.localScale.y > 0.23f))
		{
			localScale = this.thisTrans.localScale;
			localScale.y = 0.23f;
			this.thisTrans.localScale = localScale;
		}
		if (!(this.thisTrans.localPosition.z < 0.4f))
		{
			localPosition = this.thisTrans.localPosition;
			localPosition.z = 0.4f;
			this.thisTrans.localPosition = localPosition;
		}
		if (this.iconColor == 1f)
		{
			// Counts this card once in tipNumL when it is more than 2.7 units left of the button.
			// The next check undoes that count when the card comes back within range, and the
			// right side mirrors this.
			if (!(this.buyButtonTrans.position.x - this.thisTrans.position.x <= this.unit * 2.7f) && this.canTipL)
			{
				this.canTipL = false;
				this.buyButton.tipNumL = this.buyButton.tipNumL + 1;
			}
			if (!(this.buyButtonTrans.position.x - this.thisTrans.position.x > this.unit * 2.7f) && !this.canTipL)
			{
				this.canTipL = true;
				this.buyButton.tipNumL = this.buyButton.tipNumL - 1;
			}
			if (!(this.thisTrans.position.x - this.buyButtonTrans.position.x <= this.unit * 2.7f) && this.canTipR)
			{
				this.canTipR = false;
				this.buyButton.tipNumR = this.buyButton.tipNumR + 1;
			}
			if (!(this.thisTrans.position.x - this.buyButtonTrans.position.x > this.unit * 2.7f) && !this.canTipR)
			{
				this.canTipR = true;
				this.buyButton.tipNumR = this.buyButton.tipNumR - 1;
			}
		}
	}

	public virtual void Flash(int s)
	{
		if (s == this.index)
		{
			// Stops any running tween on this object first, so flash and fade tweens do not
			// overwrite each other's values.
			iTween.Stop(this.gameObject);
			UnityEngine.GameObject gameObject = this.gameObject;
			Boo.Lang.Hash hash = new Boo.Lang.Hash();
			hash.Add("from", new UnityEngine.Color(1f, 1f, 1f, 1f));
			hash.Add("to", new UnityEngine.Color(0f, 0f, 0f, 1f));
			hash.Add("time", 0.5f);
			// iTween calls UpdateIconEmission each frame with the interpolated colour, taking
			// emission from white to black over 0.5 s.
			hash.Add("onupdate", "UpdateIconEmission");
			hash.Add("easetype", iTween.EaseType.easeOutQuad);
			iTween.ValueTo(gameObject, hash);
		}
	}

	public virtual void FadeIn()
	{
		iTween.Stop(this.gameObject);
		UnityEngine.GameObject gameObject = this.gameObject;
		Boo.Lang.Hash hash = new Boo.Lang.Hash();
		hash.Add("from", 0);
		// Fades alpha from 0 up to iconAlpha, which is 0 until UpdateInfo has recognised the
		// index.
		hash.Add("to", this.iconAlpha);
		hash.Add("time", 0.25f);
		hash.Add("onupdate", "UpdateIconAlpha");
		hash.Add("easetype", iTween.EaseType.linear);
		iTween.ValueTo(gameObject, hash);
	}

	public virtual void FadeOut()
	{
		iTween.Stop(this.gameObject);
		UnityEngine.GameObject gameObject = this.gameObject;
		Boo.Lang.Hash hash = new Boo.Lang.Hash();
		hash.Add("from", this.iconAlpha);
		hash.Add("to", 0);
		hash.Add("time", 0.25f);
		hash.Add("onupdate", "UpdateIconAlpha");
		hash.Add("easetype", iTween.EaseType.linear);
		iTween.ValueTo(gameObject, hash);
	}

	public virtual void ResetColor()
	{
		this.iconRender.material.SetColor("_Emission", new UnityEngine.Color(0f, 0f, 0f, 1f));
	}

	public virtual void UpdateIconAlpha(float newAlpha)
	{
		this.iconRender.material.SetColor("_Color", new UnityEngine.Color(this.iconColor, this.iconColor, this.iconColor, newAlpha));
	}

	public virtual void UpdateIconEmission(UnityEngine.Color newColor)
	{
		this.iconRender.material.SetColor("_Emission", newColor);
	}

	public virtual void UpdateInfo()
	{
		// Indices 0 to 6 and -1 to -7 have names. Any other index leaves nameEN null, so the text,
		// font and icon tint stay as they were and iconColor stays 0.
		string nameEN = null;
		string nameCH = null;
		switch (this.index)
		{
			case 0:
				nameEN = "Fierce\nBaboo";
				nameCH = "煤球巴布";
				break;
			case 1:
				nameEN = "Slime";
				nameCH = "臭臭泥先生";
				break;
			case 2:
				nameEN = "Terror\nShaman";
				nameCH = "恐怖萨满";
				break;
			case 3:
				nameEN = "Miss\nPink";
				nameCH = "粉红小姐";
				break;
			case 4:
				nameEN = "Skeleton\nPatton";
				nameCH = "骨头汪汪";
				break;
			case 5:
				nameEN = "Blackie";
				nameCH = "黑仔";
				break;
			case 6:
				nameEN = "Squirrel\nButch";
				nameCH = "松鼠布奇";
				break;
			case -1:
				nameEN = "Big\nTooth";
				nameCH = "跳跳球";
				break;
			case -2:
				nameEN = "Cluck";
				nameCH = "咕咕鸡";
				break;
			case -3:
				nameEN = "Downy";
				nameCH = "毛球";
				break;
			case -4:
				nameEN = "Dryad";
				nameCH = "树精";
				break;
			case -5:
				nameEN = "Croak\nTaro";
				nameCH = "呱太";
				break;
			case -6:
				nameEN = "Onion";
				nameCH = "洋葱头";
				break;
			case -7:
				nameEN = "Cactus";
				nameCH = "仙人板";
				break;
		}
		if (nameEN != null)
		{
			this.iconColor = 1f;
			this.iconAlpha = 1f;
			if (this.language == 0)
			{
				this.nameText.font = this.fontEN;
				this.nameText.text = nameEN;
			}
			if (this.language == 1)
			{
				this.nameText.font = this.fontCH;
				this.nameText.text = nameCH;
			}
			this.iconRender.material.SetColor("_Color", new UnityEngine.Color(this.iconColor, this.iconColor, this.iconColor, this.iconAlpha));
		}
		// Commit runs on every path, including when the index is not in the list.
		this.nameText.Commit();
	}

	public virtual void BuyThisPet(int s)
	{
		if (s == this.index)
		{
			int num;
			if (ES2.Exists("Money"))
			{
				num = ES2.Load<int>("Money");
			}
			else
			{
				num = 0;
			}
			// The price is taken from the stored money and the result is floored at 0. For
			// example, 100 - 150 saves 0.
			num -= this.price;
			if (num <= 0)
			{
				num = 0;
			}
			ES2.Save<int>(num, "Money");
			this.moneyText.text = num.ToString();
			if (this.index == 0)
			{
				ES2.Save<int>(1, "Pets1");
				this.buyButton.pets01 = 1;
			}
			else if (this.index == 1)
			{
				ES2.Save<int>(1, "Pets2");
				this.buyButton.pets02 = 1;
			}
			else if (this.index == 2)
			{
				ES2.Save<int>(1, "Pets3");
				this.buyButton.pets03 = 1;
			}
			else if (this.index == 3)
			{
				ES2.Save<int>(1, "Pets4");
				this.buyButton.pets04 = 1;
			}
			else if (this.index == 4)
			{
				ES2.Save<int>(1, "Pets5");
				this.buyButton.pets05 = 1;
			}
			else if (this.index == 5)
			{
				ES2.Save<int>(1, "Pets6");
				this.buyButton.pets06 = 1;
			}
			else if (this.index == 6)
			{
				ES2.Save<int>(1, "Pets7");
				this.buyButton.pets07 = 1;
			}
			else if (this.index == -1)
			{
				ES2.Save<int>(1, "Pets9");
				this.buyButton.pets09 = 1;
			}
			else if (this.index == -2)
			{
				ES2.Save<int>(1, "Pets10");
				this.buyButton.pets10 = 1;
			}
			else if (this.index == -3)
			{
				ES2.Save<int>(1, "Pets11");
				this.buyButton.pets11 = 1;
			}
			else if (this.index == -4)
			{
				ES2.Save<int>(1, "Pets12");
				this.buyButton.pets12 = 1;
			}
			else if (this.index == -5)
			{
				ES2.Save<int>(1, "Pets13");
				this.buyButton.pets13 = 1;
			}
			else if (this.index == -6)
			{
				ES2.Save<int>(1, "Pets14");
				this.buyButton.pets14 = 1;
			}
			else if (this.index == -7)
			{
				ES2.Save<int>(1, "Pets15");
				this.buyButton.pets15 = 1;
			}
			// Refreshes the button's current pet from storage, falling back to 0 when no pet index
			// has been saved yet.
			if (ES2.Exists("CurPetsIndex"))
			{
				this.buyButton.curPets = ES2.Load<int>("CurPetsIndex");
			}
			else
			{
				this.buyButton.curPets = 0;
			}
		}
	}

	/// <summary>
	/// Every card receives this call. The matching card shows its label and restarts the wave
	/// animation from the start, and every other card hides its label.
	/// </summary>
	public virtual void EquipThisPet(int s)
	{
		if (s == this.index)
		{
			this.equipText.SetActiveRecursively(true);
			this.equipTextAnim.Stop("EquipTextWave");
			this.equipTextAnim.Play("EquipTextWave");
			if (this.index >= 0 && this.index <= 6)
			{
				// Stored codes are 1 to 7 for indices 0 to 6, and 8 - index gives 9 to 15 for -1
				// to -7. For example, index -3 is stored as 11.
				ES2.Save<int>(this.index + 1, "CurPetsIndex");
			}
			else if (this.index >= -7 && this.index <= -1)
			{
				ES2.Save<int>(8 - this.index, "CurPetsIndex");
			}
			this.buyButton.curPets = ES2.Load<int>("CurPetsIndex");
		}
		else
		{
			this.equipText.SetActiveRecursively(false);
		}
	}

	public virtual void UnEquipThisPet(int s)
	{
		if (s == this.index)
		{
			this.equipText.SetActiveRecursively(false);
			// A code of 0 means no pet is equipped.
			ES2.Save<int>(0, "CurPetsIndex");
			this.buyButton.curPets = ES2.Load<int>("CurPetsIndex");
		}
		else
		{
			this.equipText.SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// Reverses the EquipThisPet coding. For example, c = 11 gives index 8 - 11 = -3. A code of 0,
	/// 8 or anything out of range hides the label on every card.
	/// </summary>
	public virtual void WhichEquipped(int c)
	{
		bool equipped = false;
		if (c >= 1 && c <= 7)
		{
			equipped = this.index == c - 1;
		}
		else if (c >= 9 && c <= 15)
		{
			equipped = this.index == 8 - c;
		}
		this.equipText.SetActiveRecursively(equipped);
	}

	public virtual void Main()
	{
	}
}

/*
 * Runs an info panel built from tk2d text meshes, sprites and renderers that shows one of three
 * things. A weapon appears with up to three stat rows compared against the player's current weapon
 * stats, an item with its owned count and cap, or an outfit with its owned state. Awake reads the
 * saved language and caches renderers, and Start finds the player controller and hides everything.
 * A caller then picks a layout with one of the RenderOn methods and fills it with SetAttr,
 * SetItemAttr or SetOutfitAttr, after SetMoney has stored the price those methods compare against.
 * Update runs per-frame fades for the arrow's alpha and for the item and outfit emission flashes.
 */
using System;
using Boo.Lang.Runtime;

/// <summary>
/// The public fields are wired in the editor. Awake dereferences the icon, sign, attr, itemNum,
/// level, name, money and arrow fields without null checks, so each must be assigned. The six attr
/// up/down arrow renderers are optional, and the code decides whether to touch them by testing
/// attr01up alone.
/// </summary>
[Serializable]
public class PickWeaponsPanel : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Stat row 1: sign01 shows "+" or "-", attr01 shows the absolute stat value, and attr01up or
	/// attr01down marks whether that value is above or below the player's current weapon value.
	/// Rows 2 and 3 repeat this pattern with their own fields.
	/// </summary>
	public tk2dTextMesh sign01;

	public tk2dTextMesh attr01;

	public UnityEngine.Renderer attr01up;

	public UnityEngine.Renderer attr01down;

	public tk2dTextMesh sign02;

	public tk2dTextMesh attr02;

	public UnityEngine.Renderer attr02up;

	public UnityEngine.Renderer attr02down;

	public tk2dTextMesh sign03;

	public tk2dTextMesh attr03;

	public UnityEngine.Renderer attr03up;

	public UnityEngine.Renderer attr03down;

	public tk2dTextMesh sign04;

	/// <summary>
	/// Owned count of the shown item, written by SetItemAttr. The Animation on the same GameObject
	/// plays ItemNumBounce through PlayItemNumAnim.
	/// </summary>
	public tk2dTextMesh itemNum;

	public tk2dTextMesh levelText;

	public tk2dTextMesh nameText;

	public tk2dTextMesh nameShadowText;

	public UnityEngine.Transform nameTrans;

	public tk2dSprite weaponsSprite;

	public tk2dSprite weaponsShadowSprite;

	public tk2dSprite itemsSprite;

	public UnityEngine.Renderer itemsRender;

	public tk2dSprite outfitsSprite;

	public UnityEngine.Renderer outfitsRender;

	/// <summary>
	/// A single badge shared by all three views. SetAttr and SetOutfitAttr show WeaponGetIcon at
	/// one position when the thing is already owned. SetItemAttr shows ItemMaxIcon at another
	/// position when the count has reached its cap.
	/// </summary>
	public tk2dSprite itemCheckSprite;

	public UnityEngine.Transform itemCheckTrans;

	public UnityEngine.Renderer itemCheckRender;

	public UnityEngine.Animation itemCheckAnim;

	/// <summary>
	/// Emission colors pushed to the item and outfit materials. ItemFlash and OutfitFlash set them
	/// to white, and Update lowers r, g and b each frame until red reaches zero.
	/// </summary>
	public UnityEngine.Color itemFlashColor;

	public UnityEngine.Color outfitFlashColor;

	public tk2dSprite icon01Sprite;

	public tk2dSprite icon02Sprite;

	public tk2dSprite icon03Sprite;

	public UnityEngine.Renderer bagIconRender;

	public tk2dTextMesh moneyText;

	public UnityEngine.Renderer panel01Render;

	public UnityEngine.Renderer panel02Render;

	public UnityEngine.Renderer panel03Render;

	public UnityEngine.Animation panel03Anim;

	public UnityEngine.Renderer weaponsRender;

	public UnityEngine.Renderer weaponsShadowRender;

	public UnityEngine.GameObject arrowAnimObj;

	/// <summary>
	/// Text colors for the stat rows. SetAttr picks one of them by the stat code 1 to 4 that the
	/// weapon's layout array assigns to each row.
	/// </summary>
	public UnityEngine.Color atkColor;

	public UnityEngine.Color defColor;

	public UnityEngine.Color magicColor;

	public UnityEngine.Color criColor;

	/// <summary>
	/// Private render and animation handles, filled in Awake from the public objects. They let
	/// every layout method show or hide parts through Renderer.enabled.
	/// </summary>
	private UnityEngine.Animation arrowAnim;

	private tk2dSprite arrowSprite;

	private UnityEngine.Renderer moneyRender;

	private UnityEngine.Renderer levelRender;

	private UnityEngine.Renderer nameRender;

	private UnityEngine.Renderer nameShadowRender;

	private UnityEngine.Renderer sign01Render;

	private UnityEngine.Renderer sign02Render;

	private UnityEngine.Renderer sign03Render;

	private UnityEngine.Renderer attr01Render;

	private UnityEngine.Renderer attr02Render;

	private UnityEngine.Renderer attr03Render;

	private UnityEngine.Renderer icon01Render;

	private UnityEngine.Renderer icon02Render;

	private UnityEngine.Renderer icon03Render;

	private UnityEngine.Renderer sign04Render;

	private UnityEngine.Renderer itemNumRender;

	private UnityEngine.Animation itemNumAnim;

	private UnityEngine.Transform thisTrans;

	private int playerLevel;

	private PlayerCtrl_Touch playerCtrl;

	public ItemPanel itemPanel;

	public TakeWeaponsButton_tk2d takeWeaponsButton;

	public BuyItemButton_tk2d buyItemButton;

	public tk2dFontData fontEN;

	public tk2dFontData fontCH;

	/// <summary>
	/// 0 selects the English names and name position, 1 selects the Chinese font, names and name
	/// scale. It is loaded once in Awake. Any other value matches neither branch, so names and
	/// fonts are left unchanged.
	/// </summary>
	private int language;

	/// <summary>
	/// Index of the last weapon drawn by SetAttr, so RefreshWeaponsMoney can redraw the same
	/// weapon.
	/// </summary>
	private int weaponsIndex;

	/// <summary>
	/// Saved value under the key Weapons&lt;index&gt;. A missing key reads as 0 (not owned), and
	/// any nonzero value shows the owned badge.
	/// </summary>
	private int weaponsValue;

	/// <summary>
	/// The player's current weapon stats from playerCtrl.weaponsAttr. Slots 1 to 4 are compared
	/// with the same slots of the shown weapon's stat array to choose the up or down arrows.
	/// </summary>
	private int[] ww;

	/// <summary>
	/// Saved value under Outfit&lt;index&gt;. 0 or a missing key means the outfit is not owned yet.
	/// </summary>
	private int outfitValue;

	/// <summary>
	/// True when the outfit is not owned. The field persists between calls, so an index
	/// SetOutfitAttr has no branch for keeps the previous call's result.
	/// </summary>
	private bool canBuyOutfit;

	/// <summary>
	/// Set by the Set*Attr methods when the player's money is at least the price. SetAttr and the
	/// item and outfit methods combine it with their own checks to choose the button state.
	/// </summary>
	private bool overMoney;

	private bool overLevel;

	private int playerMoney;

	/// <summary>
	/// Price shown in moneyText and charged by DecreaseMoney. It is compared with playerCtrl.money,
	/// so SetMoney must run before the Set*Attr call that judges affordability, or the old price is
	/// used.
	/// </summary>
	public int money;

	/// <summary>
	/// Chooses SetAttr's ending: in the shop it checks price and shows buy or can't-buy, otherwise
	/// it shows the take button. IsShop and NotShop set it.
	/// </summary>
	private bool isShop;

	/// <summary>
	/// Drops most object references this component holds when it is destroyed. The attr up/down
	/// arrows, the itemCheck objects and panel02's siblings' animations not listed here are left as
	/// they are.
	/// </summary>
	public virtual void OnDestroy()
	{
		sign01 = (tk2dTextMesh)null;
		attr01 = (tk2dTextMesh)null;
		sign02 = (tk2dTextMesh)null;
		attr02 = (tk2dTextMesh)null;
		sign03 = (tk2dTextMesh)null;
		attr03 = (tk2dTextMesh)null;
		sign04 = (tk2dTextMesh)null;
		itemNum = (tk2dTextMesh)null;
		levelText = (tk2dTextMesh)null;
		nameText = (tk2dTextMesh)null;
		nameShadowText = (tk2dTextMesh)null;
		nameTrans = (UnityEngine.Transform)null;
		weaponsSprite = (tk2dSprite)null;
		weaponsShadowSprite = (tk2dSprite)null;
		itemsSprite = (tk2dSprite)null;
		itemsRender = (UnityEngine.Renderer)null;
		outfitsSprite = (tk2dSprite)null;
		outfitsRender = (UnityEngine.Renderer)null;
		icon01Sprite = (tk2dSprite)null;
		icon02Sprite = (tk2dSprite)null;
		icon03Sprite = (tk2dSprite)null;
		bagIconRender = (UnityEngine.Renderer)null;
		moneyText = (tk2dTextMesh)null;
		panel01Render = (UnityEngine.Renderer)null;
		panel02Render = (UnityEngine.Renderer)null;
		panel03Render = (UnityEngine.Renderer)null;
		panel03Anim = (UnityEngine.Animation)null;
		weaponsRender = (UnityEngine.Renderer)null;
		weaponsShadowRender = (UnityEngine.Renderer)null;
		arrowAnimObj = (UnityEngine.GameObject)null;
		arrowAnim = (UnityEngine.Animation)null;
		arrowSprite = (tk2dSprite)null;
		moneyRender = (UnityEngine.Renderer)null;
		levelRender = (UnityEngine.Renderer)null;
		nameRender = (UnityEngine.Renderer)null;
		nameShadowRender = (UnityEngine.Renderer)null;
		sign01Render = (UnityEngine.Renderer)null;
		sign02Render = (UnityEngine.Renderer)null;
		sign03Render = (UnityEngine.Renderer)null;
		attr01Render = (UnityEngine.Renderer)null;
		attr02Render = (UnityEngine.Renderer)null;
		attr03Render = (UnityEngine.Renderer)null;
		icon01Render = (UnityEngine.Renderer)null;
		icon02Render = (UnityEngine.Renderer)null;
		icon03Render = (UnityEngine.Renderer)null;
		sign04Render = (UnityEngine.Renderer)null;
		itemNumRender = (UnityEngine.Renderer)null;
		itemNumAnim = (UnityEngine.Animation)null;
		thisTrans = (UnityEngine.Transform)null;
		playerCtrl = (PlayerCtrl_Touch)null;
		itemPanel = (ItemPanel)null;
		takeWeaponsButton = (TakeWeaponsButton_tk2d)null;
		buyItemButton = (BuyItemButton_tk2d)null;
		fontEN = (tk2dFontData)null;
		fontCH = (tk2dFontData)null;
	}

	public virtual void Awake()
	{
		// The language comes from the ES2 key Language and defaults to 0 when nothing has been
		// saved.
		if (ES2.Exists("Language"))
		{
			language = ES2.Load<int>("Language");
		}
		else
		{
			language = 0;
		}
		// thisTrans is moved to a layout-specific height by each RenderOn method.
		thisTrans = (UnityEngine.Transform)GetComponent(typeof(UnityEngine.Transform));
		// Renderers are fetched from the GameObjects of the assigned sprites and text meshes. A
		// missing public reference throws here and leaves the later caches unset, and RenderOff in
		// Start would then fail as well.
		icon01Render = (UnityEngine.Renderer)icon01Sprite.gameObject.GetComponent(typeof(UnityEngine.Renderer));
		icon02Render = (UnityEngine.Renderer)icon02Sprite.gameObject.GetComponent(typeof(UnityEngine.Renderer));
		icon03Render = (UnityEngine.Renderer)icon03Sprite.gameObject.GetComponent(typeof(UnityEngine.Renderer));
		sign01Render = (UnityEngine.Renderer)sign01.gameObject.GetComponent(typeof(UnityEngine.Renderer));
		sign02Render = (UnityEngine.Renderer)sign02.gameObject.GetComponent(typeof(UnityEngine.Renderer));
		sign03Render = (UnityEngine.Renderer)sign03.gameObject.GetComponent(typeof(UnityEngine.Renderer));
		sign04Render = (UnityEngine.Renderer)sign04.gameObject.GetComponent(typeof(UnityEngine.Renderer));
		attr01Render = (UnityEngine.Renderer)attr01.gameObject.GetComponent(typeof(UnityEngine.Renderer));
		attr02Render = (UnityEngine.Renderer)attr02.gameObject.GetComponent(typeof(UnityEngine.Renderer));
		attr03Render = (UnityEngine.Renderer)attr03.gameObject.GetComponent(typeof(UnityEngine.Renderer));
		itemNumRender = (UnityEngine.Renderer)itemNum.gameObject.GetComponent(typeof(UnityEngine.Renderer));
		// The count bounce animation sits on the itemNum GameObject itself. Start changes its
		// speed and PlayItemNumAnim restarts it.
		itemNumAnim = (UnityEngine.Animation)itemNum.gameObject.GetComponent(typeof(UnityEngine.Animation));
		levelRender = (UnityEngine.Renderer)levelText.gameObject.GetComponent(typeof(UnityEngine.Renderer));
		nameRender = (UnityEngine.Renderer)nameText.gameObject.GetComponent(typeof(UnityEngine.Renderer));
		nameShadowRender = (UnityEngine.Renderer)nameShadowText.gameObject.GetComponent(typeof(UnityEngine.Renderer));
		moneyRender = (UnityEngine.Renderer)moneyText.gameObject.GetComponent(typeof(UnityEngine.Renderer));
		// Both the arrow's Animation and its tk2dSprite live on arrowAnimObj. Update fades the
		// sprite's alpha, and the RenderOn methods play the animation.
		arrowAnim = (UnityEngine.Animation)arrowAnimObj.GetComponent(typeof(UnityEngine.Animation));
		arrowSprite = (tk2dSprite)arrowAnimObj.GetComponent(typeof(tk2dSprite));
	}

	/// <summary>
	/// Runs after this component's Awake, so the cached renderers exist before RenderOff uses them.
	/// </summary>
	public virtual void Start()
	{
		// For Chinese, the name and its shadow switch to fontCH. The English path keeps the font
		// assigned in the editor.
		if (language == 1)
		{
			nameText.font = fontCH;
			nameShadowText.font = fontCH;
		}
		// Needs a GameObject tagged Player that carries PlayerCtrl_Touch. FindWithTag returns null
		// when no such object exists, and this line then throws. playerCtrl stays null, which
		// SetAttr, SetItemAttr, SetOutfitAttr and DecreaseMoney all dereference.
		playerCtrl = (PlayerCtrl_Touch)UnityEngine.GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch));
		((UnityEngine.Animation)arrowAnim)["PickUpArrow"].speed = 1.3f;
		((UnityEngine.Animation)itemNumAnim)["ItemNumBounce"].speed = 1.5f;
		// Every element starts hidden until a caller picks a layout with a RenderOn method.
		RenderOff();
	}

	public virtual void Update()
	{
		// The RenderOn methods reset the arrow alpha to 0, and this block raises it by 2.5 per
		// second until it reaches 1. The fade takes about 0.4 s, for example 25 frames at a
		// deltaTime of 0.016, each adding 0.04.
		if (!(((tk2dBaseSprite)arrowSprite).color.a >= 1))
		{
			float num = ((tk2dBaseSprite)arrowSprite).color.a + UnityEngine.Time.deltaTime * 2.5f;
			UnityEngine.Color color = ((tk2dBaseSprite)arrowSprite).color;
			// Color is a struct, so the alpha is changed on a copy that is then assigned back to
			// the sprite. Setting the field on the getter's result would not reach the sprite.
			float num2 = (color.a = num);
			UnityEngine.Color color2 = (((tk2dBaseSprite)arrowSprite).color = color);
		}
		// The item flash runs only while red is above zero. All three channels drop by 5 per
		// second, so white fades out in about 0.2 s, roughly 13 frames at 0.016 s each. Only red
		// is tested, so the channels are expected to start equal, as ItemFlash sets them.
		if (!(itemFlashColor.r <= 0f))
		{
			itemFlashColor.r -= UnityEngine.Time.deltaTime * 5;
			itemFlashColor.g -= UnityEngine.Time.deltaTime * 5;
			itemFlashColor.b -= UnityEngine.Time.deltaTime * 5;
			// Writing through renderer.material gives this renderer its own material instance, so
			// the flash does not change other objects that share the asset.
			itemsRender.material.SetColor("_Emission", itemFlashColor);
		}
		// Same fade as the item flash, applied to the outfit sprite's material.
		if (!(outfitFlashColor.r <= 0f))
		{
			outfitFlashColor.r -= UnityEngine.Time.deltaTime * 5;
			outfitFlashColor.g -= UnityEngine.Time.deltaTime * 5;
			outfitFlashColor.b -= UnityEngine.Time.deltaTime * 5;
			outfitsRender.material.SetColor("_Emission", outfitFlashColor);
		}
	}

	public virtual void OnSpawned()
	{
		// Hides the whole panel again when OnSpawned is invoked, so it shows nothing until a
		// RenderOn method runs.
		RenderOff();
	}

	/// <summary>
	/// Layout for picking up a weapon. It sets the panel height to 0.227912, shows the base panel,
	/// the weapon sprite and its shadow, and the name, then restarts the arrow. Stat rows, the
	/// price and the shop panel stay as RenderOff left them, and SetAttr turns rows on afterwards.
	/// </summary>
	public virtual void RenderOn()
	{
		// This height is lower than the 0.4921686 used by the three shop layouts.
		float num = 0.227912f;
		UnityEngine.Vector3 vector = thisTrans.localPosition;
		vector.y = num;
		thisTrans.localPosition = vector;
		// The English name height is 0.1571727. The Chinese branch below uses 0.1621 and also sets
		// a fixed scale.
		if (language == 0)
		{
			float num2 = 0.1571727f;
			UnityEngine.Vector3 vector2 = nameTrans.localPosition;
			vector2.y = num2;
			nameTrans.localPosition = vector2;
		}
		// Only the Chinese branch sets nameTrans.localScale. The English branch sets just y and
		// keeps whatever scale the name already has.
		if (language == 1)
		{
			float num3 = 0.1621f;
			UnityEngine.Vector3 vector3 = nameTrans.localPosition;
			vector3.y = num3;
			nameTrans.localPosition = vector3;
			nameTrans.localScale = new UnityEngine.Vector3(-0.08543511f, 0.08543511f, 0.08543511f);
		}
		panel01Render.enabled = true;
		weaponsRender.enabled = true;
		weaponsShadowRender.enabled = true;
		nameRender.enabled = true;
		nameShadowRender.enabled = true;
		// Reactivates the arrow object and its children before playing. RenderOff and the
		// can't-buy paths deactivate it.
		arrowAnimObj.SetActiveRecursively(true);
		// Alpha goes back to 0 so Update fades the arrow in again each time the panel opens.
		int num4 = 0;
		UnityEngine.Color color = ((tk2dBaseSprite)arrowSprite).color;
		color.a = num4;
		((tk2dBaseSprite)arrowSprite).color = color;
		arrowAnim.Play("PickUpArrow");
	}

	/// <summary>
	/// Shop layout for weapons. It uses the higher panel position and shows panel03 with its
	/// animation and the price text, on top of the elements RenderOn shows. SetAttr then decides
	/// between buy and can't-buy while isShop is set.
	/// </summary>
	public virtual void RenderOnShop()
	{
		float num = 0.4921686f;
		UnityEngine.Vector3 vector = thisTrans.localPosition;
		vector.y = num;
		thisTrans.localPosition = vector;
		if (language == 0)
		{
			float num2 = 0.1571727f;
			UnityEngine.Vector3 vector2 = nameTrans.localPosition;
			vector2.y = num2;
			nameTrans.localPosition = vector2;
		}
		if (language == 1)
		{
			float num3 = 0.1621f;
			UnityEngine.Vector3 vector3 = nameTrans.localPosition;
			vector3.y = num3;
			nameTrans.localPosition = vector3;
			nameTrans.localScale = new UnityEngine.Vector3(-0.08543511f, 0.08543511f, 0.08543511f);
		}
		panel01Render.enabled = true;
		panel03Render.enabled = true;
		// Stopping before Play restarts ShopPanelAnim from its beginning, even if it is still
		// running from a previous open.
		panel03Anim.Stop("ShopPanelAnim");
		panel03Anim.Play("ShopPanelAnim");
		// The price is visible only in shop layouts. RenderOn leaves moneyRender off.
		moneyRender.enabled = true;
		weaponsRender.enabled = true;
		weaponsShadowRender.enabled = true;
		nameRender.enabled = true;
		nameShadowRender.enabled = true;
		arrowAnimObj.SetActiveRecursively(true);
		int num4 = 0;
		UnityEngine.Color color = ((tk2dBaseSprite)arrowSprite).color;
		color.a = num4;
		((tk2dBaseSprite)arrowSprite).color = color;
		arrowAnim.Play("PickUpArrow");
	}

	/// <summary>
	/// Shop layout for items. It shows the item sprite, sign04, the owned count and the bag icon
	/// instead of the weapon sprite. Both languages place the name at 0.1640446.
	/// </summary>
	public virtual void RenderOnShopItem()
	{
		float num = 0.4921686f;
		UnityEngine.Vector3 vector = thisTrans.localPosition;
		vector.y = num;
		thisTrans.localPosition = vector;
		if (language == 0)
		{
			float num2 = 0.1640446f;
			UnityEngine.Vector3 vector2 = nameTrans.localPosition;
			vector2.y = num2;
			nameTrans.localPosition = vector2;
		}
		if (language == 1)
		{
			float num3 = 0.1640446f;
			UnityEngine.Vector3 vector3 = nameTrans.localPosition;
			vector3.y = num3;
			nameTrans.localPosition = vector3;
			nameTrans.localScale = new UnityEngine.Vector3(-0.08543511f, 0.08543511f, 0.08543511f);
		}
		panel01Render.enabled = true;
		panel03Render.enabled = true;
		panel03Anim.Stop("ShopPanelAnim");
		panel03Anim.Play("ShopPanelAnim");
		moneyRender.enabled = true;
		// Item parts replace the weapon and shadow renderers, which stay hidden from RenderOff.
		itemsRender.enabled = true;
		sign04Render.enabled = true;
		itemNumRender.enabled = true;
		bagIconRender.enabled = true;
		nameRender.enabled = true;
		nameShadowRender.enabled = true;
		arrowAnimObj.SetActiveRecursively(true);
		int num4 = 0;
		UnityEngine.Color color = ((tk2dBaseSprite)arrowSprite).color;
		color.a = num4;
		((tk2dBaseSprite)arrowSprite).color = color;
		arrowAnim.Play("PickUpArrow");
		// The buy button object is activated here. SetItemAttr then switches it between buy and
		// can't-buy and tells it which item to buy.
		buyItemButton.gameObject.SetActiveRecursively(true);
	}

	/// <summary>
	/// Shop layout for outfits. It matches the item layout without the count, sign04 and bag icon,
	/// and shows the outfit sprite instead.
	/// </summary>
	public virtual void RenderOnShopOutfit()
	{
		float num = 0.4921686f;
		UnityEngine.Vector3 vector = thisTrans.localPosition;
		vector.y = num;
		thisTrans.localPosition = vector;
		if (language == 0)
		{
			float num2 = 0.1640446f;
			UnityEngine.Vector3 vector2 = nameTrans.localPosition;
			vector2.y = num2;
			nameTrans.localPosition = vector2;
		}
		if (language == 1)
		{
			float num3 = 0.1640446f;
			UnityEngine.Vector3 vector3 = nameTrans.localPosition;
			vector3.y = num3;
			nameTrans.localPosition = vector3;
			nameTrans.localScale = new UnityEngine.Vector3(-0.08543511f, 0.08543511f, 0.08543511f);
		}
		panel01Render.enabled = true;
		panel03Render.enabled = true;
		panel03Anim.Stop("ShopPanelAnim");
		panel03Anim.Play("ShopPanelAnim");
		moneyRender.enabled = true;
		// Only the outfit sprite is added here. SetOutfitAttr fills in its sprite and name.
		outfitsRender.enabled = true;
		nameRender.enabled = true;
		nameShadowRender.enabled = true;
		arrowAnimObj.SetActiveRecursively(true);
		int num4 = 0;
		UnityEngine.Color color = ((tk2dBaseSprite)arrowSprite).color;
		color.a = num4;
		((tk2dBaseSprite)arrowSprite).color = color;
		arrowAnim.Play("PickUpArrow");
		buyItemButton.gameObject.SetActiveRecursively(true);
	}

	/// <summary>
	/// Turns off the renderers the layout methods and Set*Attr can enable, so each layout starts
	/// from a hidden panel. It also deactivates the arrow and the buy button objects.
	/// </summary>
	public virtual void RenderOff()
	{
		panel01Render.enabled = false;
		panel02Render.enabled = false;
		panel03Render.enabled = false;
		moneyRender.enabled = false;
		weaponsRender.enabled = false;
		weaponsShadowRender.enabled = false;
		itemsRender.enabled = false;
		outfitsRender.enabled = false;
		itemCheckRender.enabled = false;
		icon01Render.enabled = false;
		icon02Render.enabled = false;
		icon03Render.enabled = false;
		attr01Render.enabled = false;
		attr02Render.enabled = false;
		attr03Render.enabled = false;
		sign01Render.enabled = false;
		sign02Render.enabled = false;
		sign03Render.enabled = false;
		sign04Render.enabled = false;
		itemNumRender.enabled = false;
		bagIconRender.enabled = false;
		levelRender.enabled = false;
		nameRender.enabled = false;
		nameShadowRender.enabled = false;
		// The six arrow renderers are treated as a set. If attr01up is assigned, all six are
		// assumed to be assigned and are switched off.
		if ((UnityEngine.Object)attr01up != (UnityEngine.Object)null)
		{
			attr01up.enabled = false;
			attr02up.enabled = false;
			attr03up.enabled = false;
			attr01down.enabled = false;
			attr02down.enabled = false;
			attr03down.enabled = false;
		}
		arrowAnimObj.SetActiveRecursively(false);
		// Deactivating the buy button's GameObject hides it along with its children until a shop
		// item or outfit layout reactivates it.
		buyItemButton.gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// Fills the weapon view for index 1 to 45. It sets the sprite Weapons&lt;index&gt;, selects
	/// the matching WeaponsAttr stat array, layout array and name, draws up to three stat rows, and
	/// shows the owned badge from saved data. It then sets the take, buy or can't-buy button. Start
	/// must have run, because playerCtrl is read here.
	/// </summary>
	public virtual void SetAttr(int index)
	{
		// Stored so RefreshWeaponsMoney can redraw the same weapon later.
		weaponsIndex = index;
		((tk2dBaseSprite)weaponsSprite).spriteId = ((tk2dBaseSprite)weaponsSprite).GetSpriteIdByName(RuntimeServices.op_Addition("Weapons", index.ToString()));
		((tk2dBaseSprite)weaponsShadowSprite).spriteId = ((tk2dBaseSprite)weaponsSprite).GetSpriteIdByName(RuntimeServices.op_Addition("Weapons", index.ToString()));
		// Clears arrows left from the previous weapon before the rows below may enable new ones.
		if ((UnityEngine.Object)attr01up != (UnityEngine.Object)null)
		{
			attr01up.enabled = false;
			attr02up.enabled = false;
			attr03up.enabled = false;
			attr01down.enabled = false;
			attr02down.enabled = false;
			attr03down.enabled = false;
		}
		// ww refers to the player's weaponsAttr array and serves as the baseline for the up/down
		// comparison in every row.
		ww = playerCtrl.weaponsAttr;
		// array holds the weapon's values. Slots 1 to 4 hold the stats shown under the ATK, DEF,
		// SP and CRI icons, and slot 5 is compared with playerLevel. array2 holds, in slots 1 to
		// 3, the stat code each row displays. An index outside 1 to 45 leaves both arrays null,
		// and the array2[1] read below then throws.
		int[] array = default(int[]);
		int[] array2 = default(int[]);
		// Each branch differs only in the numbered WeaponsAttr fields. Language 0 takes n<k> and
		// language 1 takes n<k>_CH, and the name and its shadow always receive the same string so
		// they stay aligned.
		if (index == 1)
		{
			array = WeaponsAttr.w1;
			array2 = WeaponsAttr.d1;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n1;
				nameShadowText.text = WeaponsAttr.n1;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n1_CH;
				nameShadowText.text = WeaponsAttr.n1_CH;
			}
		}
		else if (index == 2)
		{
			array = WeaponsAttr.w2;
			array2 = WeaponsAttr.d2;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n2;
				nameShadowText.text = WeaponsAttr.n2;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n2_CH;
				nameShadowText.text = WeaponsAttr.n2_CH;
			}
		}
		else if (index == 3)
		{
			array = WeaponsAttr.w3;
			array2 = WeaponsAttr.d3;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n3;
				nameShadowText.text = WeaponsAttr.n3;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n3_CH;
				nameShadowText.text = WeaponsAttr.n3_CH;
			}
		}
		else if (index == 4)
		{
			array = WeaponsAttr.w4;
			array2 = WeaponsAttr.d4;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n4;
				nameShadowText.text = WeaponsAttr.n4;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n4_CH;
				nameShadowText.text = WeaponsAttr.n4_CH;
			}
		}
		else if (index == 5)
		{
			array = WeaponsAttr.w5;
			array2 = WeaponsAttr.d5;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n5;
				nameShadowText.text = WeaponsAttr.n5;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n5_CH;
				nameShadowText.text = WeaponsAttr.n5_CH;
			}
		}
		else if (index == 6)
		{
			array = WeaponsAttr.w6;
			array2 = WeaponsAttr.d6;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n6;
				nameShadowText.text = WeaponsAttr.n6;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n6_CH;
				nameShadowText.text = WeaponsAttr.n6_CH;
			}
		}
		else if (index == 7)
		{
			array = WeaponsAttr.w7;
			array2 = WeaponsAttr.d7;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n7;
				nameShadowText.text = WeaponsAttr.n7;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n7_CH;
				nameShadowText.text = WeaponsAttr.n7_CH;
			}
		}
		else if (index == 8)
		{
			array = WeaponsAttr.w8;
			array2 = WeaponsAttr.d8;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n8;
				nameShadowText.text = WeaponsAttr.n8;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n8_CH;
				nameShadowText.text = WeaponsAttr.n8_CH;
			}
		}
		else if (index == 9)
		{
			array = WeaponsAttr.w9;
			array2 = WeaponsAttr.d9;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n9;
				nameShadowText.text = WeaponsAttr.n9;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n9_CH;
				nameShadowText.text = WeaponsAttr.n9_CH;
			}
		}
		else if (index == 10)
		{
			array = WeaponsAttr.w10;
			array2 = WeaponsAttr.d10;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n10;
				nameShadowText.text = WeaponsAttr.n10;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n10_CH;
				nameShadowText.text = WeaponsAttr.n10_CH;
			}
		}
		else if (index == 11)
		{
			array = WeaponsAttr.w11;
			array2 = WeaponsAttr.d11;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n11;
				nameShadowText.text = WeaponsAttr.n11;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n11_CH;
				nameShadowText.text = WeaponsAttr.n11_CH;
			}
		}
		else if (index == 12)
		{
			array = WeaponsAttr.w12;
			array2 = WeaponsAttr.d12;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n12;
				nameShadowText.text = WeaponsAttr.n12;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n12_CH;
				nameShadowText.text = WeaponsAttr.n12_CH;
			}
		}
		else if (index == 13)
		{
			array = WeaponsAttr.w13;
			array2 = WeaponsAttr.d13;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n13;
				nameShadowText.text = WeaponsAttr.n13;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n13_CH;
				nameShadowText.text = WeaponsAttr.n13_CH;
			}
		}
		else if (index == 14)
		{
			array = WeaponsAttr.w14;
			array2 = WeaponsAttr.d14;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n14;
				nameShadowText.text = WeaponsAttr.n14;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n14_CH;
				nameShadowText.text = WeaponsAttr.n14_CH;
			}
		}
		else if (index == 15)
		{
			array = WeaponsAttr.w15;
			array2 = WeaponsAttr.d15;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n15;
				nameShadowText.text = WeaponsAttr.n15;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n15_CH;
				nameShadowText.text = WeaponsAttr.n15_CH;
			}
		}
		else if (index == 16)
		{
			array = WeaponsAttr.w16;
			array2 = WeaponsAttr.d16;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n16;
				nameShadowText.text = WeaponsAttr.n16;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n16_CH;
				nameShadowText.text = WeaponsAttr.n16_CH;
			}
		}
		else if (index == 17)
		{
			array = WeaponsAttr.w17;
			array2 = WeaponsAttr.d17;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n17;
				nameShadowText.text = WeaponsAttr.n17;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n17_CH;
				nameShadowText.text = WeaponsAttr.n17_CH;
			}
		}
		else if (index == 18)
		{
			array = WeaponsAttr.w18;
			array2 = WeaponsAttr.d18;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n18;
				nameShadowText.text = WeaponsAttr.n18;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n18_CH;
				nameShadowText.text = WeaponsAttr.n18_CH;
			}
		}
		else if (index == 19)
		{
			array = WeaponsAttr.w19;
			array2 = WeaponsAttr.d19;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n19;
				nameShadowText.text = WeaponsAttr.n19;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n19_CH;
				nameShadowText.text = WeaponsAttr.n19_CH;
			}
		}
		else if (index == 20)
		{
			array = WeaponsAttr.w20;
			array2 = WeaponsAttr.d20;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n20;
				nameShadowText.text = WeaponsAttr.n20;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n20_CH;
				nameShadowText.text = WeaponsAttr.n20_CH;
			}
		}
		else if (index == 21)
		{
			array = WeaponsAttr.w21;
			array2 = WeaponsAttr.d21;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n21;
				nameShadowText.text = WeaponsAttr.n21;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n21_CH;
				nameShadowText.text = WeaponsAttr.n21_CH;
			}
		}
		else if (index == 22)
		{
			array = WeaponsAttr.w22;
			array2 = WeaponsAttr.d22;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n22;
				nameShadowText.text = WeaponsAttr.n22;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n22_CH;
				nameShadowText.text = WeaponsAttr.n22_CH;
			}
		}
		else if (index == 23)
		{
			array = WeaponsAttr.w23;
			array2 = WeaponsAttr.d23;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n23;
				nameShadowText.text = WeaponsAttr.n23;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n23_CH;
				nameShadowText.text = WeaponsAttr.n23_CH;
			}
		}
		else if (index == 24)
		{
			array = WeaponsAttr.w24;
			array2 = WeaponsAttr.d24;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n24;
				nameShadowText.text = WeaponsAttr.n24;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n24_CH;
				nameShadowText.text = WeaponsAttr.n24_CH;
			}
		}
		else if (index == 25)
		{
			array = WeaponsAttr.w25;
			array2 = WeaponsAttr.d25;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n25;
				nameShadowText.text = WeaponsAttr.n25;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n25_CH;
				nameShadowText.text = WeaponsAttr.n25_CH;
			}
		}
		else if (index == 26)
		{
			array = WeaponsAttr.w26;
			array2 = WeaponsAttr.d26;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n26;
				nameShadowText.text = WeaponsAttr.n26;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n26_CH;
				nameShadowText.text = WeaponsAttr.n26_CH;
			}
		}
		else if (index == 27)
		{
			array = WeaponsAttr.w27;
			array2 = WeaponsAttr.d27;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n27;
				nameShadowText.text = WeaponsAttr.n27;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n27_CH;
				nameShadowText.text = WeaponsAttr.n27_CH;
			}
		}
		else if (index == 28)
		{
			array = WeaponsAttr.w28;
			array2 = WeaponsAttr.d28;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n28;
				nameShadowText.text = WeaponsAttr.n28;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n28_CH;
				nameShadowText.text = WeaponsAttr.n28_CH;
			}
		}
		else if (index == 29)
		{
			array = WeaponsAttr.w29;
			array2 = WeaponsAttr.d29;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n29;
				nameShadowText.text = WeaponsAttr.n29;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n29_CH;
				nameShadowText.text = WeaponsAttr.n29_CH;
			}
		}
		else if (index == 30)
		{
			array = WeaponsAttr.w30;
			array2 = WeaponsAttr.d30;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n30;
				nameShadowText.text = WeaponsAttr.n30;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n30_CH;
				nameShadowText.text = WeaponsAttr.n30_CH;
			}
		}
		else if (index == 31)
		{
			array = WeaponsAttr.w31;
			array2 = WeaponsAttr.d31;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n31;
				nameShadowText.text = WeaponsAttr.n31;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n31_CH;
				nameShadowText.text = WeaponsAttr.n31_CH;
			}
		}
		else if (index == 32)
		{
			array = WeaponsAttr.w32;
			array2 = WeaponsAttr.d32;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n32;
				nameShadowText.text = WeaponsAttr.n32;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n32_CH;
				nameShadowText.text = WeaponsAttr.n32_CH;
			}
		}
		else if (index == 33)
		{
			array = WeaponsAttr.w33;
			array2 = WeaponsAttr.d33;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n33;
				nameShadowText.text = WeaponsAttr.n33;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n33_CH;
				nameShadowText.text = WeaponsAttr.n33_CH;
			}
		}
		else if (index == 34)
		{
			array = WeaponsAttr.w34;
			array2 = WeaponsAttr.d34;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n34;
				nameShadowText.text = WeaponsAttr.n34;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n34_CH;
				nameShadowText.text = WeaponsAttr.n34_CH;
			}
		}
		else if (index == 35)
		{
			array = WeaponsAttr.w35;
			array2 = WeaponsAttr.d35;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n35;
				nameShadowText.text = WeaponsAttr.n35;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n35_CH;
				nameShadowText.text = WeaponsAttr.n35_CH;
			}
		}
		else if (index == 36)
		{
			array = WeaponsAttr.w36;
			array2 = WeaponsAttr.d36;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n36;
				nameShadowText.text = WeaponsAttr.n36;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n36_CH;
				nameShadowText.text = WeaponsAttr.n36_CH;
			}
		}
		else if (index == 37)
		{
			array = WeaponsAttr.w37;
			array2 = WeaponsAttr.d37;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n37;
				nameShadowText.text = WeaponsAttr.n37;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n37_CH;
				nameShadowText.text = WeaponsAttr.n37_CH;
			}
		}
		else if (index == 38)
		{
			array = WeaponsAttr.w38;
			array2 = WeaponsAttr.d38;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n38;
				nameShadowText.text = WeaponsAttr.n38;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n38_CH;
				nameShadowText.text = WeaponsAttr.n38_CH;
			}
		}
		else if (index == 39)
		{
			array = WeaponsAttr.w39;
			array2 = WeaponsAttr.d39;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n39;
				nameShadowText.text = WeaponsAttr.n39;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n39_CH;
				nameShadowText.text = WeaponsAttr.n39_CH;
			}
		}
		else if (index == 40)
		{
			array = WeaponsAttr.w40;
			array2 = WeaponsAttr.d40;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n40;
				nameShadowText.text = WeaponsAttr.n40;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n40_CH;
				nameShadowText.text = WeaponsAttr.n40_CH;
			}
		}
		else if (index == 41)
		{
			array = WeaponsAttr.w41;
			array2 = WeaponsAttr.d41;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n41;
				nameShadowText.text = WeaponsAttr.n41;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n41_CH;
				nameShadowText.text = WeaponsAttr.n41_CH;
			}
		}
		else if (index == 42)
		{
			array = WeaponsAttr.w42;
			array2 = WeaponsAttr.d42;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n42;
				nameShadowText.text = WeaponsAttr.n42;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n42_CH;
				nameShadowText.text = WeaponsAttr.n42_CH;
			}
		}
		else if (index == 43)
		{
			array = WeaponsAttr.w43;
			array2 = WeaponsAttr.d43;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n43;
				nameShadowText.text = WeaponsAttr.n43;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n43_CH;
				nameShadowText.text = WeaponsAttr.n43_CH;
			}
		}
		else if (index == 44)
		{
			array = WeaponsAttr.w44;
			array2 = WeaponsAttr.d44;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n44;
				nameShadowText.text = WeaponsAttr.n44;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n44_CH;
				nameShadowText.text = WeaponsAttr.n44_CH;
			}
		}
		else if (index == 45)
		{
			array = WeaponsAttr.w45;
			array2 = WeaponsAttr.d45;
			if (language == 0)
			{
				nameText.text = WeaponsAttr.n45;
				nameShadowText.text = WeaponsAttr.n45;
			}
			if (language == 1)
			{
				nameText.text = WeaponsAttr.n45_CH;
				nameShadowText.text = WeaponsAttr.n45_CH;
			}
		}
		// A nonzero code makes row 1 visible. Code 0 leaves the row hidden from RenderOff, and no
		// case in the switch matches, so its text keeps whatever it held before.
		if (array2[1] != 0)
		{
			icon01Render.enabled = true;
			sign01Render.enabled = true;
			attr01Render.enabled = true;
		}
		// The code picks the stat: 1 ATK, 2 DEF, 3 SP, 4 CRI, each with its own icon and color.
		// The row shows array[code] and compares it with ww[code] at the same slot.
		switch (array2[1])
		{
		case 1:
			((tk2dBaseSprite)icon01Sprite).spriteId = ((tk2dBaseSprite)icon01Sprite).GetSpriteIdByName("ATK Icon");
			sign01.color = atkColor;
			attr01.color = atkColor;
			// Example: array[1] = 12 with ww[1] = 8 shows 12 with the up arrow. array[1] = -3 with
			// ww[1] = 0 shows 3 with the down arrow, and the sign logic below adds "-". Equal
			// values show the number with no arrow.
			if (array[1] > ww[1])
			{
				attr01.text = UnityEngine.Mathf.Abs(array[1]).ToString();
				// The arrows are optional. Both the up and the down branch gate their arrow on
				// attr01up being assigned.
				if ((UnityEngine.Object)attr01up != (UnityEngine.Object)null)
				{
					attr01up.enabled = true;
				}
			}
			else if (array[1] < ww[1])
			{
				attr01.text = UnityEngine.Mathf.Abs(array[1]).ToString();
				if ((UnityEngine.Object)attr01up != (UnityEngine.Object)null)
				{
					attr01down.enabled = true;
				}
			}
			else
			{
				attr01.text = UnityEngine.Mathf.Abs(array[1]).ToString();
			}
			// The text holds only the absolute value, so the sign is set separately. Zero counts
			// as "+".
			if (array[1] >= 0)
			{
				sign01.text = "+";
			}
			else if (array[1] < 0)
			{
				sign01.text = "-";
			}
			break;
		// Same steps as case 1, using the DEF icon and color and stat slot 2.
		case 2:
			((tk2dBaseSprite)icon01Sprite).spriteId = ((tk2dBaseSprite)icon01Sprite).GetSpriteIdByName("DEF Icon");
			sign01.color = defColor;
			attr01.color = defColor;
			if (array[2] > ww[2])
			{
				attr01.text = UnityEngine.Mathf.Abs(array[2]).ToString();
				if ((UnityEngine.Object)attr01up != (UnityEngine.Object)null)
				{
					attr01up.enabled = true;
				}
			}
			else if (array[2] < ww[2])
			{
				attr01.text = UnityEngine.Mathf.Abs(array[2]).ToString();
				if ((UnityEngine.Object)attr01up != (UnityEngine.Object)null)
				{
					attr01down.enabled = true;
				}
			}
			else
			{
				attr01.text = UnityEngine.Mathf.Abs(array[2]).ToString();
			}
			if (array[2] >= 0)
			{
				sign01.text = "+";
			}
			else if (array[2] < 0)
			{
				sign01.text = "-";
			}
			break;
		// Same steps using the SP icon, magicColor and stat slot 3.
		case 3:
			((tk2dBaseSprite)icon01Sprite).spriteId = ((tk2dBaseSprite)icon01Sprite).GetSpriteIdByName("SP Icon");
			sign01.color = magicColor;
			attr01.color = magicColor;
			if (array[3] > ww[3])
			{
				attr01.text = UnityEngine.Mathf.Abs(array[3]).ToString();
				if ((UnityEngine.Object)attr01up != (UnityEngine.Object)null)
				{
					attr01up.enabled = true;
				}
			}
			else if (array[3] < ww[3])
			{
				attr01.text = UnityEngine.Mathf.Abs(array[3]).ToString();
				if ((UnityEngine.Object)attr01up != (UnityEngine.Object)null)
				{
					attr01down.enabled = true;
				}
			}
			else
			{
				attr01.text = UnityEngine.Mathf.Abs(array[3]).ToString();
			}
			if (array[3] >= 0)
			{
				sign01.text = "+";
			}
			else if (array[3] < 0)
			{
				sign01.text = "-";
			}
			break;
		// Same steps using the CRI icon, criColor and stat slot 4.
		case 4:
			((tk2dBaseSprite)icon01Sprite).spriteId = ((tk2dBaseSprite)icon01Sprite).GetSpriteIdByName("CRI Icon");
			sign01.color = criColor;
			attr01.color = criColor;
			if (array[4] > ww[4])
			{
				attr01.text = UnityEngine.Mathf.Abs(array[4]).ToString();
				if ((UnityEngine.Object)attr01up != (UnityEngine.Object)null)
				{
					attr01up.enabled = true;
				}
			}
			else if (array[4] < ww[4])
			{
				attr01.text = UnityEngine.Mathf.Abs(array[4]).ToString();
				if ((UnityEngine.Object)attr01up != (UnityEngine.Object)null)
				{
					attr01down.enabled = true;
				}
			}
			else
			{
				attr01.text = UnityEngine.Mathf.Abs(array[4]).ToString();
			}
			if (array[4] >= 0)
			{
				sign01.text = "+";
			}
			else if (array[4] < 0)
			{
				sign01.text = "-";
			}
			break;
		}
		// Row 2 repeats row 1's logic with icon02, sign02, attr02 and the row 2 arrows, driven by
		// code array2[2]. A weapon can show the same stat in two rows if its layout array repeats
		// a code.
		if (array2[2] != 0)
		{
			icon02Render.enabled = true;
			sign02Render.enabled = true;
			attr02Render.enabled = true;
		}
		switch (array2[2])
		{
		case 1:
			((tk2dBaseSprite)icon02Sprite).spriteId = ((tk2dBaseSprite)icon02Sprite).GetSpriteIdByName("ATK Icon");
			sign02.color = atkColor;
			attr02.color = atkColor;
			// Example: array2[2] = 1 with array[1] below ww[1] shows the absolute ATK value in row
			// 2 with attr02down enabled, when the arrows are assigned.
			if (array[1] > ww[1])
			{
				attr02.text = UnityEngine.Mathf.Abs(array[1]).ToString();
				if ((UnityEngine.Object)attr01up != (UnityEngine.Object)null)
				{
					attr02up.enabled = true;
				}
			}
			else if (array[1] < ww[1])
			{
				attr02.text = UnityEngine.Mathf.Abs(array[1]).ToString();
				if ((UnityEngine.Object)attr01up != (UnityEngine.Object)null)
				{
					attr02down.enabled = true;
				}
			}
			else
			{
				attr02.text = UnityEngine.Mathf.Abs(array[1]).ToString();
			}
			if (array[1] >= 0)
			{
				sign02.text = "+";
			}
			else if (array[1] < 0)
			{
				sign02.text = "-";
			}
			break;
		case 2:
			((tk2dBaseSprite)icon02Sprite).spriteId = ((tk2dBaseSprite)icon02Sprite).GetSpriteIdByName("DEF Icon");
			sign02.color = defColor;
			attr02.color = defColor;
			if (array[2] > ww[2])
			{
				attr02.text = UnityEngine.Mathf.Abs(array[2]).ToString();
				if ((UnityEngine.Object)attr01up != (UnityEngine.Object)null)
				{
					attr02up.enabled = true;
				}
			}
			else if (array[2] < ww[2])
			{
				attr02.text = UnityEngine.Mathf.Abs(array[2]).ToString();
				if ((UnityEngine.Object)attr01up != (UnityEngine.Object)null)
				{
					attr02down.enabled = true;
				}
			}
			else
			{
				attr02.text = UnityEngine.Mathf.Abs(array[2]).ToString();
			}
			if (array[2] >= 0)
			{
				sign02.text = "+";
			}
			else if (array[2] < 0)
			{
				sign02.text = "-";
			}
			break;
		case 3:
			((tk2dBaseSprite)icon02Sprite).spriteId = ((tk2dBaseSprite)icon02Sprite).GetSpriteIdByName("SP Icon");
			sign02.color = magicColor;
			attr02.color = magicColor;
			if (array[3] > ww[3])
			{
				attr02.text = UnityEngine.Mathf.Abs(array[3]).ToString();
				if ((UnityEngine.Object)attr01up != (UnityEngine.Object)null)
				{
					attr02up.enabled = true;
				}
			}
			else if (array[3] < ww[3])
			{
				attr02.text = UnityEngine.Mathf.Abs(array[3]).ToString();
				if ((UnityEngine.Object)attr01up != (UnityEngine.Object)null)
				{
					attr02down.enabled = true;
				}
			}
			else
			{
				attr02.text = UnityEngine.Mathf.Abs(array[3]).ToString();
			}
			if (array[3] >= 0)
			{
				sign02.text = "+";
			}
			else if (array[3] < 0)
			{
				sign02.text = "-";
			}
			break;
		case 4:
			((tk2dBaseSprite)icon02Sprite).spriteId = ((tk2dBaseSprite)icon02Sprite).GetSpriteIdByName("CRI Icon");
			sign02.color = criColor;
			attr02.color = criColor;
			if (array[4] > ww[4])
			{
				attr02.text = UnityEngine.Mathf.Abs(array[4]).ToString();
				if ((UnityEngine.Object)attr01up != (UnityEngine.Object)null)
				{
					attr02up.enabled = true;
				}
			}
			else if (array[4] < ww[4])
			{
				attr02.text = UnityEngine.Mathf.Abs(array[4]).ToString();
				if ((UnityEngine.Object)attr01up != (UnityEngine.Object)null)
				{
					attr02down.enabled = true;
				}
			}
			else
			{
				attr02.text = UnityEngine.Mathf.Abs(array[4]).ToString();
			}
			if (array[4] >= 0)
			{
				sign02.text = "+";
			}
			else if (array[4] < 0)
			{
				sign02.text = "-";
			}
			break;
		}
		// Row 3 follows the same pattern with code array2[3] and the row 3 fields, completing at
		// most three visible stat rows.
		if (array2[3] != 0)
		{
			icon03Render.enabled = true;
			sign03Render.enabled = true;
			attr03Render.enabled = true;
		}
		switch (array2[3])
		{
		case 1:
			((tk2dBaseSprite)icon03Sprite).spriteId = ((tk2dBaseSprite)icon03Sprite).GetSpriteIdByName("ATK Icon");
			sign03.color = atkColor;
			attr03.color = atkColor;
			if (array[1] > ww[1])
			{
				attr03.text = UnityEngine.Mathf.Abs(array[1]).ToString();
				if ((UnityEngine.Object)attr01up != (UnityEngine.Object)null)
				{
					attr03up.enabled = true;
				}
			}
			else if (array[1] < ww[1])
			{
				attr03.text = UnityEngine.Mathf.Abs(array[1]).ToString();
				if ((UnityEngine.Object)attr01up != (UnityEngine.Object)null)
				{
					attr03down.enabled = true;
				}
			}
			else
			{
				attr03.text = UnityEngine.Mathf.Abs(array[1]).ToString();
			}
			if (array[1] >= 0)
			{
				sign03.text = "+";
			}
			else if (array[1] < 0)
			{
				sign03.text = "-";
			}
			break;
		case 2:
			((tk2dBaseSprite)icon03Sprite).spriteId = ((tk2dBaseSprite)icon03Sprite).GetSpriteIdByName("DEF Icon");
			sign03.color = defColor;
			attr03.color = defColor;
			if (array[2] > ww[2])
			{
				attr03.text = UnityEngine.Mathf.Abs(array[2]).ToString();
				if ((UnityEngine.Object)attr01up != (UnityEngine.Object)null)
				{
					attr03up.enabled = true;
				}
			}
			else if (array[2] < ww[2])
			{
				attr03.text = UnityEngine.Mathf.Abs(array[2]).ToString();
				if ((UnityEngine.Object)attr01up != (UnityEngine.Object)null)
				{
					attr03down.enabled = true;
				}
			}
			else
			{
				attr03.text = UnityEngine.Mathf.Abs(array[2]).ToString();
			}
			if (array[2] >= 0)
			{
				sign03.text = "+";
			}
			else if (array[2] < 0)
			{
				sign03.text = "-";
			}
			break;
		case 3:
			((tk2dBaseSprite)icon03Sprite).spriteId = ((tk2dBaseSprite)icon03Sprite).GetSpriteIdByName("SP Icon");
			sign03.color = magicColor;
			attr03.color = magicColor;
			if (array[3] > ww[3])
			{
				attr03.text = UnityEngine.Mathf.Abs(array[3]).ToString();
				if ((UnityEngine.Object)attr01up != (UnityEngine.Object)null)
				{
					attr03up.enabled = true;
				}
			}
			else if (array[3] < ww[3])
			{
				attr03.text = UnityEngine.Mathf.Abs(array[3]).ToString();
				if ((UnityEngine.Object)attr01up != (UnityEngine.Object)null)
				{
					attr03down.enabled = true;
				}
			}
			else
			{
				attr03.text = UnityEngine.Mathf.Abs(array[3]).ToString();
			}
			if (array[3] >= 0)
			{
				sign03.text = "+";
			}
			else if (array[3] < 0)
			{
				sign03.text = "-";
			}
			break;
		case 4:
			((tk2dBaseSprite)icon03Sprite).spriteId = ((tk2dBaseSprite)icon03Sprite).GetSpriteIdByName("CRI Icon");
			sign03.color = criColor;
			attr03.color = criColor;
			if (array[4] > ww[4])
			{
				attr03.text = UnityEngine.Mathf.Abs(array[4]).ToString();
				if ((UnityEngine.Object)attr01up != (UnityEngine.Object)null)
				{
					attr03up.enabled = true;
				}
			}
			else if (array[4] < ww[4])
			{
				attr03.text = UnityEngine.Mathf.Abs(array[4]).ToString();
				if ((UnityEngine.Object)attr01up != (UnityEngine.Object)null)
				{
					attr03down.enabled = true;
				}
			}
			else
			{
				attr03.text = UnityEngine.Mathf.Abs(array[4]).ToString();
			}
			if (array[4] >= 0)
			{
				sign03.text = "+";
			}
			else if (array[4] < 0)
			{
				sign03.text = "-";
			}
			break;
		}
		// The ownership key is the same string as the sprite name, so index 7 reads Weapons7. A
		// missing key counts as not owned.
		string text = RuntimeServices.op_Addition("Weapons", index.ToString());
		if (ES2.Exists(text))
		{
			weaponsValue = ES2.Load<int>(text);
		}
		else
		{
			weaponsValue = 0;
		}
		// Not owned hides the badge. Owned switches the shared badge to WeaponGetIcon, moves it to
		// the weapon position, and restarts its shake.
		if (weaponsValue == 0)
		{
			itemCheckRender.enabled = false;
		}
		else
		{
			((tk2dBaseSprite)itemCheckSprite).spriteId = ((tk2dBaseSprite)itemCheckSprite).GetSpriteIdByName("WeaponGetIcon");
			// This is the same badge position SetOutfitAttr uses for owned outfits. Items use a
			// different one for the max badge.
			itemCheckTrans.localPosition = new UnityEngine.Vector3(-0.1207f, 0.0267f, -0.001f);
			// Stop before Play restarts the shake from the beginning each time a weapon is
			// redrawn.
			itemCheckAnim.Stop("ItemCheckShake");
			itemCheckAnim.Play("ItemCheckShake");
			itemCheckRender.enabled = true;
		}
		// Outside the shop, the method switches the button to its take state, resets the level
		// text to white, and returns before any price logic runs.
		if (!isShop)
		{
			if (playerLevel >= array[5])
			{
				takeWeaponsButton.ChangeTakeButton();
				levelText.color = new UnityEngine.Color((float)1, (float)1, (float)1, (float)1);
			}
			else
			{
				takeWeaponsButton.ChangeTakeButton();
				levelText.color = new UnityEngine.Color((float)1, (float)1, (float)1, (float)1);
			}
			return;
		}
		// The balance is read fresh on each call, so a redraw through RefreshWeaponsMoney after a
		// purchase reflects the new amount.
		playerMoney = playerCtrl.money;
		if (playerLevel >= array[5])
		{
			overLevel = true;
			levelText.color = new UnityEngine.Color((float)1, (float)1, (float)1, (float)1);
		}
		else
		{
			overLevel = true;
			levelText.color = new UnityEngine.Color((float)1, (float)1, (float)1, (float)1);
		}
		// The price is compared with money from SetMoney. For example, a price of 100 against a
		// balance of 80 sets overMoney false and tints the price (1, 0.286, 0.286) red. A balance
		// of 100 or more keeps it white.
		if (playerMoney >= money)
		{
			overMoney = true;
			moneyText.color = new UnityEngine.Color((float)1, (float)1, (float)1, (float)1);
		}
		else
		{
			overMoney = false;
			moneyText.color = new UnityEngine.Color((float)1, 0.286f, 0.286f, (float)1);
		}
		// Buy is offered only when both flags are true. Otherwise the arrow is hidden and the
		// button switches to can't-buy.
		if (overMoney && overLevel)
		{
			takeWeaponsButton.ChangeBuyButton();
			return;
		}
		arrowAnimObj.SetActiveRecursively(false);
		takeWeaponsButton.ChangeCantBuyButton();
	}

	/// <summary>
	/// Redraws the last weapon through SetAttr, which re-reads the balance, the saved ownership and
	/// the player's stats. It relies on SetAttr having run at least once, because weaponsIndex
	/// starts at 0, which SetAttr does not accept.
	/// </summary>
	public virtual void RefreshWeaponsMoney()
	{
		SetAttr(weaponsIndex);
	}

	/// <summary>
	/// Fills the item view for index 1 to 5. It sets the sprite and name, reads the owned count
	/// from itemPanel, sets a per-item cap, and tells the buy button which item it sells. It then
	/// uses the count, cap and balance to choose between buy and can't-buy.
	/// </summary>
	public virtual void SetItemAttr(int index)
	{
		// num is the owned count and num2 is the cap. An index outside 1 to 5 leaves both at 0, so
		// the cap test below passes and the view shows the max badge with a can't-buy button.
		int num = 0;
		int num2 = 0;
		if (index == 1)
		{
			((tk2dBaseSprite)itemsSprite).spriteId = ((tk2dBaseSprite)itemsSprite).GetSpriteIdByName("Health Potion");
			if (language == 0)
			{
				nameText.text = "Health Potion";
				nameShadowText.text = "Health Potion";
			}
			if (language == 1)
			{
				nameText.text = "回复药剂";
				nameShadowText.text = "回复药剂";
			}
			// The count comes from the matching itemPanel field and is also written to itemNum so
			// the shop shows how many are owned.
			num = itemPanel.healthPotionNum;
			itemNum.text = num.ToString();
			// Caps per item are 5 health potions, 3 SP potions, 3 power potions, 9 bombs and 1
			// phoenix feather.
			num2 = 5;
			// The buy button stores this index and acts on it when pressed.
			buyItemButton.SetItemIndex(1);
		}
		else if (index == 2)
		{
			((tk2dBaseSprite)itemsSprite).spriteId = ((tk2dBaseSprite)itemsSprite).GetSpriteIdByName("Magic Potion");
			if (language == 0)
			{
				nameText.text = "SP Potion";
				nameShadowText.text = "SP Potion";
			}
			if (language == 1)
			{
				nameText.text = "精力药剂";
				nameShadowText.text = "精力药剂";
			}
			num = itemPanel.magicPotionNum;
			itemNum.text = num.ToString();
			num2 = 3;
			buyItemButton.SetItemIndex(2);
		}
		else if (index == 3)
		{
			((tk2dBaseSprite)itemsSprite).spriteId = ((tk2dBaseSprite)itemsSprite).GetSpriteIdByName("Speed Potion");
			if (language == 0)
			{
				nameText.text = "Power Potion";
				nameShadowText.text = "Power Potion";
			}
			if (language == 1)
			{
				nameText.text = "力量药剂";
				nameShadowText.text = "力量药剂";
			}
			num = itemPanel.speedPotionNum;
			itemNum.text = num.ToString();
			num2 = 3;
			buyItemButton.SetItemIndex(3);
		}
		else if (index == 4)
		{
			((tk2dBaseSprite)itemsSprite).spriteId = ((tk2dBaseSprite)itemsSprite).GetSpriteIdByName("Bomb");
			if (language == 0)
			{
				nameText.text = "Bomb";
				nameShadowText.text = "Bomb";
			}
			if (language == 1)
			{
				nameText.text = "炸弹";
				nameShadowText.text = "炸弹";
			}
			num = itemPanel.bombNum;
			itemNum.text = num.ToString();
			num2 = 9;
			buyItemButton.SetItemIndex(4);
		}
		else if (index == 5)
		{
			((tk2dBaseSprite)itemsSprite).spriteId = ((tk2dBaseSprite)itemsSprite).GetSpriteIdByName("Phoenix Feather");
			if (language == 0)
			{
				nameText.text = "Phoenix Feather";
				nameShadowText.text = "Phoenix Feather";
			}
			if (language == 1)
			{
				nameText.text = "不死鸟之羽";
				nameShadowText.text = "不死鸟之羽";
			}
			num = itemPanel.phoenixFeatherNum;
			itemNum.text = num.ToString();
			num2 = 1;
			buyItemButton.SetItemIndex(5);
		}
		// At or above the cap, the shared badge switches to ItemMaxIcon at the item position and
		// shakes. For example, a bombNum of 9 against a cap of 9 shows it, while 8 hides it.
		if (num >= num2)
		{
			((tk2dBaseSprite)itemCheckSprite).spriteId = ((tk2dBaseSprite)itemCheckSprite).GetSpriteIdByName("ItemMaxIcon");
			itemCheckTrans.localPosition = new UnityEngine.Vector3(-0.053f, 0.1216f, 0.0653f);
			itemCheckAnim.Stop("ItemCheckShake");
			itemCheckAnim.Play("ItemCheckShake");
			itemCheckRender.enabled = true;
		}
		else
		{
			itemCheckRender.enabled = false;
		}
		// Same affordability check as SetAttr's shop path, comparing the balance against the price
		// stored by SetMoney.
		playerMoney = playerCtrl.money;
		if (playerMoney >= money)
		{
			overMoney = true;
			moneyText.color = new UnityEngine.Color((float)1, (float)1, (float)1, (float)1);
		}
		else
		{
			overMoney = false;
			moneyText.color = new UnityEngine.Color((float)1, 0.286f, 0.286f, (float)1);
		}
		// Buying needs both enough money and room under the cap. For example, enough money but a
		// feather count of 1 against a cap of 1 hides the arrow and shows can't-buy. Enough room
		// but too little money gives the same result.
		if (overMoney)
		{
			if (num < num2)
			{
				// Reactivating the arrow restores it after an earlier can't-buy state hid it.
				// Playing it restarts the bob, and its alpha keeps the value it already had.
				arrowAnimObj.SetActiveRecursively(true);
				arrowAnim.Play("PickUpArrow");
				buyItemButton.ChangeBuyButton();
			}
			else
			{
				arrowAnimObj.SetActiveRecursively(false);
				buyItemButton.ChangeCantBuyButton();
			}
		}
		else
		{
			arrowAnimObj.SetActiveRecursively(false);
			buyItemButton.ChangeCantBuyButton();
		}
	}

	/// <summary>
	/// Fills the outfit view for indices 1, 2 and 4 to 12, since index 3 has no branch. Each branch
	/// sets the HeroN sprite and the name, reads the saved key Outfit&lt;index&gt; to see whether
	/// the outfit is owned, and passes the index to the buy button. The shared code below then sets
	/// the badge and the button.
	/// </summary>
	public virtual void SetOutfitAttr(int index)
	{
		if (index == 1)
		{
			((tk2dBaseSprite)outfitsSprite).spriteId = ((tk2dBaseSprite)outfitsSprite).GetSpriteIdByName("Hero1");
			if (language == 0)
			{
				nameText.text = "Cheese Maniac";
				nameShadowText.text = "Cheese Maniac";
			}
			if (language == 1)
			{
				nameText.text = "奶酪狂人";
				nameShadowText.text = "奶酪狂人";
			}
			// A missing key reads as 0, which means not owned and therefore buyable. For example,
			// no Outfit1 key sets canBuyOutfit true.
			if (ES2.Exists("Outfit1"))
			{
				outfitValue = ES2.Load<int>("Outfit1");
			}
			else
			{
				outfitValue = 0;
			}
			if (outfitValue == 0)
			{
				canBuyOutfit = true;
			}
			else
			{
				canBuyOutfit = false;
			}
			// The buy button stores the outfit index to act on when pressed.
			buyItemButton.SetOutfitIndex(1);
		}
		else if (index == 2)
		{
			((tk2dBaseSprite)outfitsSprite).spriteId = ((tk2dBaseSprite)outfitsSprite).GetSpriteIdByName("Hero2");
			if (language == 0)
			{
				nameText.text = "Ninja Suit";
				nameShadowText.text = "Ninja Suit";
			}
			if (language == 1)
			{
				nameText.text = "忍者服";
				nameShadowText.text = "忍者服";
			}
			if (ES2.Exists("Outfit2"))
			{
				outfitValue = ES2.Load<int>("Outfit2");
			}
			else
			{
				outfitValue = 0;
			}
			if (outfitValue == 0)
			{
				canBuyOutfit = true;
			}
			else
			{
				canBuyOutfit = false;
			}
			buyItemButton.SetOutfitIndex(2);
		}
		else if (index == 4)
		{
			((tk2dBaseSprite)outfitsSprite).spriteId = ((tk2dBaseSprite)outfitsSprite).GetSpriteIdByName("Hero4");
			if (language == 0)
			{
				nameText.text = "Triangle Head";
				nameShadowText.text = "Triangle Head";
			}
			if (language == 1)
			{
				nameText.text = "三角头";
				nameShadowText.text = "三角头";
			}
			if (ES2.Exists("Outfit4"))
			{
				outfitValue = ES2.Load<int>("Outfit4");
			}
			else
			{
				outfitValue = 0;
			}
			if (outfitValue == 0)
			{
				canBuyOutfit = true;
			}
			else
			{
				canBuyOutfit = false;
			}
			buyItemButton.SetOutfitIndex(4);
		}
		else if (index == 5)
		{
			((tk2dBaseSprite)outfitsSprite).spriteId = ((tk2dBaseSprite)outfitsSprite).GetSpriteIdByName("Hero5");
			if (language == 0)
			{
				nameText.text = "Warriors of Future";
				nameShadowText.text = "Warriors of Future";
			}
			if (language == 1)
			{
				nameText.text = "未来战士";
				nameShadowText.text = "未来战士";
			}
			if (ES2.Exists("Outfit5"))
			{
				outfitValue = ES2.Load<int>("Outfit5");
			}
			else
			{
				outfitValue = 0;
			}
			if (outfitValue == 0)
			{
				canBuyOutfit = true;
			}
			else
			{
				canBuyOutfit = false;
			}
			buyItemButton.SetOutfitIndex(5);
		}
		else if (index == 6)
		{
			((tk2dBaseSprite)outfitsSprite).spriteId = ((tk2dBaseSprite)outfitsSprite).GetSpriteIdByName("Hero6");
			if (language == 0)
			{
				nameText.text = "Toy Bear";
				nameShadowText.text = "Toy Bear";
			}
			if (language == 1)
			{
				nameText.text = "玩具熊";
				nameShadowText.text = "玩具熊";
			}
			if (ES2.Exists("Outfit6"))
			{
				outfitValue = ES2.Load<int>("Outfit6");
			}
			else
			{
				outfitValue = 0;
			}
			if (outfitValue == 0)
			{
				canBuyOutfit = true;
			}
			else
			{
				canBuyOutfit = false;
			}
			buyItemButton.SetOutfitIndex(6);
		}
		else if (index == 7)
		{
			((tk2dBaseSprite)outfitsSprite).spriteId = ((tk2dBaseSprite)outfitsSprite).GetSpriteIdByName("Hero7");
			if (language == 0)
			{
				nameText.text = "Racoon";
				nameShadowText.text = "Racoon";
			}
			if (language == 1)
			{
				nameText.text = "浣熊";
				nameShadowText.text = "浣熊";
			}
			if (ES2.Exists("Outfit7"))
			{
				outfitValue = ES2.Load<int>("Outfit7");
			}
			else
			{
				outfitValue = 0;
			}
			if (outfitValue == 0)
			{
				canBuyOutfit = true;
			}
			else
			{
				canBuyOutfit = false;
			}
			buyItemButton.SetOutfitIndex(7);
		}
		else if (index == 8)
		{
			((tk2dBaseSprite)outfitsSprite).spriteId = ((tk2dBaseSprite)outfitsSprite).GetSpriteIdByName("Hero8");
			if (language == 0)
			{
				nameText.text = "Freedom Rider";
				nameShadowText.text = "Freedom Rider";
			}
			if (language == 1)
			{
				nameText.text = "自由骑士";
				nameShadowText.text = "自由骑士";
			}
			if (ES2.Exists("Outfit8"))
			{
				outfitValue = ES2.Load<int>("Outfit8");
			}
			else
			{
				outfitValue = 0;
			}
			if (outfitValue == 0)
			{
				canBuyOutfit = true;
			}
			else
			{
				canBuyOutfit = false;
			}
			buyItemButton.SetOutfitIndex(8);
		}
		else if (index == 9)
		{
			((tk2dBaseSprite)outfitsSprite).spriteId = ((tk2dBaseSprite)outfitsSprite).GetSpriteIdByName("Hero9");
			if (language == 0)
			{
				nameText.text = "Iron Mask";
				nameShadowText.text = "Iron Mask";
			}
			if (language == 1)
			{
				nameText.text = "铁甲面";
				nameShadowText.text = "铁甲面";
			}
			if (ES2.Exists("Outfit9"))
			{
				outfitValue = ES2.Load<int>("Outfit9");
			}
			else
			{
				outfitValue = 0;
			}
			if (outfitValue == 0)
			{
				canBuyOutfit = true;
			}
			else
			{
				canBuyOutfit = false;
			}
			buyItemButton.SetOutfitIndex(9);
		}
		else if (index == 10)
		{
			((tk2dBaseSprite)outfitsSprite).spriteId = ((tk2dBaseSprite)outfitsSprite).GetSpriteIdByName("Hero10");
			if (language == 0)
			{
				nameText.text = "Socks Monster";
				nameShadowText.text = "Socks Monster";
			}
			if (language == 1)
			{
				nameText.text = "袜子狂魔";
				nameShadowText.text = "袜子狂魔";
			}
			if (ES2.Exists("Outfit10"))
			{
				outfitValue = ES2.Load<int>("Outfit10");
			}
			else
			{
				outfitValue = 0;
			}
			if (outfitValue == 0)
			{
				canBuyOutfit = true;
			}
			else
			{
				canBuyOutfit = false;
			}
			buyItemButton.SetOutfitIndex(10);
		}
		else if (index == 11)
		{
			((tk2dBaseSprite)outfitsSprite).spriteId = ((tk2dBaseSprite)outfitsSprite).GetSpriteIdByName("Hero11");
			if (language == 0)
			{
				nameText.text = "Fisherman";
				nameShadowText.text = "Fisherman";
			}
			if (language == 1)
			{
				nameText.text = "捕鱼达人";
				nameShadowText.text = "捕鱼达人";
			}
			if (ES2.Exists("Outfit11"))
			{
				outfitValue = ES2.Load<int>("Outfit11");
			}
			else
			{
				outfitValue = 0;
			}
			if (outfitValue == 0)
			{
				canBuyOutfit = true;
			}
			else
			{
				canBuyOutfit = false;
			}
			buyItemButton.SetOutfitIndex(11);
		}
		else if (index == 12)
		{
			((tk2dBaseSprite)outfitsSprite).spriteId = ((tk2dBaseSprite)outfitsSprite).GetSpriteIdByName("Hero12");
			if (language == 0)
			{
				nameText.text = "TV Lover";
				nameShadowText.text = "TV Lover";
			}
			if (language == 1)
			{
				nameText.text = "追剧狂人";
				nameShadowText.text = "追剧狂人";
			}
			if (ES2.Exists("Outfit12"))
			{
				outfitValue = ES2.Load<int>("Outfit12");
			}
			else
			{
				outfitValue = 0;
			}
			if (outfitValue == 0)
			{
				canBuyOutfit = true;
			}
			else
			{
				canBuyOutfit = false;
			}
			buyItemButton.SetOutfitIndex(12);
		}
		// Owned outfits reuse the weapon's WeaponGetIcon badge at the same position, and unowned
		// outfits hide it.
		if (canBuyOutfit)
		{
			itemCheckRender.enabled = false;
		}
		else
		{
			((tk2dBaseSprite)itemCheckSprite).spriteId = ((tk2dBaseSprite)itemCheckSprite).GetSpriteIdByName("WeaponGetIcon");
			itemCheckTrans.localPosition = new UnityEngine.Vector3(-0.1207f, 0.0267f, -0.001f);
			itemCheckAnim.Stop("ItemCheckShake");
			itemCheckAnim.Play("ItemCheckShake");
			itemCheckRender.enabled = true;
		}
		// Same balance check as the other views, made against the price from SetMoney.
		playerMoney = playerCtrl.money;
		if (playerMoney >= money)
		{
			overMoney = true;
			moneyText.color = new UnityEngine.Color((float)1, (float)1, (float)1, (float)1);
		}
		else
		{
			overMoney = false;
			moneyText.color = new UnityEngine.Color((float)1, 0.286f, 0.286f, (float)1);
		}
		// Buy is offered only when the player can afford the outfit and does not own it yet. Any
		// other combination hides the arrow and sets can't-buy.
		if (overMoney)
		{
			if (canBuyOutfit)
			{
				arrowAnimObj.SetActiveRecursively(true);
				arrowAnim.Play("PickUpArrow");
				buyItemButton.ChangeBuyButton();
			}
			else
			{
				arrowAnimObj.SetActiveRecursively(false);
				buyItemButton.ChangeCantBuyButton();
			}
		}
		else
		{
			arrowAnimObj.SetActiveRecursively(false);
			buyItemButton.ChangeCantBuyButton();
		}
	}

	/// <summary>
	/// Restarts the count bounce. Stopping first lets repeated calls replay it from the start, and
	/// Start set its playback speed to 1.5.
	/// </summary>
	public virtual void PlayItemNumAnim()
	{
		itemNumAnim.Stop("ItemNumBounce");
		itemNumAnim.Play("ItemNumBounce");
	}

	/// <summary>
	/// Starts the item emission flash at white. Update then fades it out in about 0.2 s.
	/// </summary>
	public virtual void ItemFlash()
	{
		itemFlashColor = new UnityEngine.Color((float)1, (float)1, (float)1, (float)1);
	}

	/// <summary>
	/// Starts the outfit emission flash at white, which Update fades out at the same rate as the
	/// item flash.
	/// </summary>
	public virtual void OutfitFlash()
	{
		outfitFlashColor = new UnityEngine.Color((float)1, (float)1, (float)1, (float)1);
	}

	/// <summary>
	/// Charges the current price to the player through playerCtrl. It does not redraw the panel, so
	/// the shown balance checks change only on the next Set*Attr or RefreshWeaponsMoney call.
	/// </summary>
	public virtual void DecreaseMoney()
	{
		playerCtrl.DecreaseMoney(money);
	}

	/// <summary>
	/// Stores the price and writes it to moneyText. Every later affordability check in the Set*Attr
	/// methods reads this value.
	/// </summary>
	public virtual void SetMoney(int moneyNum)
	{
		money = moneyNum;
		moneyText.text = money.ToString();
	}

	/// <summary>
	/// Sends later SetAttr calls down the shop path with its price check and buy or can't-buy
	/// button. NotShop switches back to the take button path.
	/// </summary>
	public virtual void IsShop()
	{
		isShop = true;
	}

	public virtual void NotShop()
	{
		isShop = false;
	}

	public virtual void PanelAlpha()
	{
	}

	public virtual void PanelAlphaStart()
	{
	}

	public virtual void Main()
	{
	}
}

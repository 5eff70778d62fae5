/*
 * Holds the touch-controlled player's state as serialized fields. Awake wires up the scene objects
 * it needs, found by tag or name, and loads saved progress through ES2, using defaults when a key
 * is missing. It then picks the sprite atlas from the outfit number and spawns the saved pet. The
 * orb methods share the orb sprite and renderer references that Awake looks up, so they can only
 * be called after Awake has run. OrbUpdate moves the orb mask to match orbValue, and SaveOrbValue
 * writes that value back under the same "Orb" key that Awake reads.
 */
using UnityEngine;

[System.Serializable]
public partial class PlayerCtrl_Touch : MonoBehaviour
{
	/// <summary>
	/// Set before Awake runs, since Awake reads it once to choose atlasName and the outfit-specific
	/// flags; values below 10 and values of 10 or more take separate branches there.
	/// </summary>
	public int outfit = 0;
	/// <summary>
	/// Filled in by Awake from outfit, so any value set in the Inspector is overwritten.
	/// </summary>
	public string atlasName;
	public bool dragonMode = false;
	public bool fistMode = false;
	public bool barrierMode = false;
	public float barrierTime = 0.0f;
	public float rushKeepTime = 0.0f;
	/// <summary>
	/// Together with barrierMaxTime this gives the bounds for barrierTime.
	/// </summary>
	private float barrierMinTime = 0.5f;
	private float barrierMaxTime = 5.5f;
	public bool cut = false;
	public float cutSpeed = 1;
	public bool cutThru = false;
	
	public GameObject cameraObj;
	public float groundHeight;
	public float shadowRot = 0.0f;
	public GameLogic gl;
	private CameraCtrl cameraCtrl;
	private CameraShake cameraShake; 
	private ModifyColor modifyColor;

	public HpLogic hL;
	private ExpLogic eL;
	public int exp;
	
	public float moveSpeed;
	/// <summary>
	/// Starts at 1.1; Awake raises it to 1.2 only for outfit 2.
	/// </summary>
	private float moveSpeedModify = 1.1f;
	private float jumpSpeed;
	private float gravity;
	
	public float atkRange;
	public float atkDist;
	public float atkPointX;
	
	/// <summary>
	/// A LayerMask of -1 has every bit set, so by default all three masks include every layer.
	/// </summary>
	public LayerMask hitMask = -1;
	public LayerMask catchMask = -1;
	public LayerMask throwMask = -1;
	
	public GameObject characterObj;
	
	public MovePad movePad;
	
	public float atkCurTime;
	public bool hurtLimit;
	
	public bool holdAtkButton;
	public float holdAtkTime;
	
	public bool holdButton;
	public float holdTime;
	
	public bool cutRun;
	
	public bool doorMove;
	
	private float fallSpeedx;
	private float fallSpeedz;
	private float fallX;
	
	public bool fallAlive;
	public bool fall;
	public bool fallDead;
	private bool fallAnim;
	
	private bool jumped = false;
	private int fallCount = 0;
	
	private bool jumpAir;
	private bool fallCounting;
	
	private Transform thisTransform;
	public SmoothMoves.BoneAnimation thisAnimation;
	public Transform thisAnimTrans;
	
	public Vector3 movement = Vector3.zero;
	private Vector3 keyMovement = Vector3.zero;
	public bool isGround = false;
	public float verticalSpeed = 0.0f;
	
	private bool jump = false;
	private bool floating = false;
	public bool jumping = false;
	private bool didJump = false;
	
	private string comboTest;
	public bool autoCombo;
	public bool autoComboUp;
	public bool autoComboDown;
	
	//SwipeCombo///////
	private bool isCombo01;
	private bool isCombo02;
	private bool isCombo03;
	private bool isCombo04;
	private bool isCombo02Plus;
	private bool isCombo05;
	
	private bool isComboUp;
	private bool isComboWhirl;
	private bool isComboCharge;
	private bool isComboFall;
	
	private bool isMagicRush;
	
	private float whirlTime = 0;
	private float whirlTimeInterval = 0.12f;
		
	private bool isHurt;
	private bool isMagic;
	public bool isDodge;
	
	private bool autoCatch;
	
	private Vector3 atkMove;
	public Transform atkMoveCtrl;
	
	public Transform footStepBoneTrans;
	private bool footStepTrigger = true;
	
	//SlowMotion
	[HideInInspector]
	public bool slowMotion = false;
	private GameObject slowMotionObj;
	private Animation slowAnim;
	private bool canSlowIn = false;
	private bool canSlowOut = false;
	
	//class var
	private MagicLogic magicLogic;
	private DarkBG darkBG;
	private AtkButton_tk2d atkButton;
	private DodgeButton_tk2d dodgeButton;
	public Skill01Button_tk2d skill01Button;
	
	
	
	//Fire Skill
	public bool thunderKeep = false;
	public int fireLevel = 1;
	public int iceLevel = 1;
	public int elecLevel = 1;
	public int poisonLevel = 1;
	//Weapons
	private PlayerWeapons playerWeapons;
	public int weaponsIndex = 0;
	//Pets
	public int petsIndex = 0;
	private GameObject petsObj;
	private Transform petsPrefab;
	
	private int[] HandguardIndex = {3, 4, 5, 7, 9, 11, 12, 13, 14, 15, 21, 23, 24, 25, 27, 32, 33, 35, 36, 39, 44};
	
	private string[] anim = {"Idle", "Run", "Combo01r", "Combo01", "Combo02r", "Combo02",
		 "Combo03r", "Combo03", "combo04r", "combo04", "combo05r", "combo05",
		  "Hurt01", "Hurt02", "Fall01", "Fall02", "FallDown", "FallDownDead","hurtR"};
	
	private string[] func = {"Combo01", "Combo02", "Combo03", "Combo04", "Floating", 
		"ProcessHp", "StageAtk", "ProcessHpAir", "ProcessHpFall", "HpFlash",
		"Attack01", "Attack02", "Throw", "HurtLimit", "ApplyDamageFall", 
		"ApplyDamageFallDead", "PublicPool"};
	
	public float hv1;
	public float hv2;
	
	/// <summary>
	/// Names of the two input axes, horizontal first.
	/// </summary>
	private string[] hv = {"Horizontal", "Vertical"};
	
	public bool attacking = false;
	
	private AudioController publicAudio;
	
	
	//Boss///////////////////
	public bool bossBoundry = true;
	
	//Smoke
	public bool canRunSmoke;
	public bool canRunWater;
	
	//Attr
	private int power;
	private int magicPower;
	private int dexPoint;
	public float dexCalRate;
	
	//Orb
	public float orbValue;
	/// <summary>
	/// Full-orb value used by OrbUpdate, both to scale the mask and as the clamp ceiling.
	/// </summary>
	private float orbValueMax = 500;
	public Color orbGlowColor01;
	public Color orbGlowColor02;
	public Color orbGlowColor03;
	public float orbIncreaseValue;
	/// <summary>
	/// Last value OrbUpdate acted on; if orbValue has not changed, the update is skipped.
	/// </summary>
	private float orbValueLast;
	
	private tk2dSprite orbFgSprite;
	private tk2dSprite orbBgSprite;
	private Transform orbMaskTrans;
	private tk2dSpriteAnimator orbAnim;
	private Renderer orbAnimRender;
	private tk2dSprite orbGlowSprite;
	private Renderer orbGlowRender;
	private Animation orbGlowAnim;
	
	/// <summary>
	/// Meant to be called repeatedly; it only touches the mask when orbValue has changed since the
	/// last call that did work.
	/// </summary>
	public void OrbUpdate() {
		if(orbValue != orbValueLast) {
			// Maps orbValue linearly onto a mask height from 0 to 0.7: for example 250 gives 0.7 /
			// 500 * 250 = 0.35, and 500 gives 0.7.
			float sExpScale = 0.7f / orbValueMax * orbValue;
			Vector3 sMaskPos = orbMaskTrans.localPosition;
			sMaskPos.y = sExpScale;
			orbMaskTrans.localPosition = sMaskPos;
			
			// At or above the maximum, the animated orb and glow renderers are switched on. This
			// method never switches them off again.
			if(orbValue >= orbValueMax) {
				if(orbAnimRender.enabled == false) orbAnimRender.enabled = true;
				if(orbGlowRender.enabled == false) orbGlowRender.enabled = true;
				// The clamp happens after the mask has been placed, so the stored value never
				// rises above 500 once this branch runs.
				if(orbValue > orbValueMax) orbValue = orbValueMax;
			}
			
			// This records the value after clamping, so the next call compares against the clamped
			// number.
			orbValueLast = orbValue;
		}
	}
	
	/// <summary>
	/// Persists the current orb value under "Orb", the key Awake reloads on the next start.
	/// </summary>
	public void SaveOrbValue() { ES2.Save(orbValue, "Orb"); }
	
	/// <summary>
	/// The three orb-style methods below differ only in which sprite name, animation clip and glow
	/// color they apply. Whichever was called last sets the orb's look.
	/// </summary>
	public void FireOrb() {
		// The foreground and background sprites get the same frame, looked up by name in each
		// sprite's own collection.
		orbFgSprite.spriteId = orbFgSprite.GetSpriteIdByName("Orb01Anim_0012");
		orbBgSprite.spriteId = orbBgSprite.GetSpriteIdByName("Orb01Anim_0012");
		
		// The animation clip and glow color are set after the sprites, so all parts of the orb
		// switch together.
		orbAnim.Play("Orb01");
		orbGlowSprite.color = orbGlowColor01;
	}
	
	/// <summary>
	/// Same steps as FireOrb, using the second sprite set, clip and glow color.
	/// </summary>
	public void IceOrb() {
		orbFgSprite.spriteId = orbFgSprite.GetSpriteIdByName("Orb02Anim_0012");
		orbBgSprite.spriteId = orbBgSprite.GetSpriteIdByName("Orb02Anim_0012");
		
		orbAnim.Play("Orb02");
		orbGlowSprite.color = orbGlowColor02;
	}
	
	/// <summary>
	/// Same steps as FireOrb, using the third sprite set, clip and glow color.
	/// </summary>
	public void ElectricOrb() {
		orbFgSprite.spriteId = orbFgSprite.GetSpriteIdByName("Orb03Anim_0012");
		orbBgSprite.spriteId = orbBgSprite.GetSpriteIdByName("Orb03Anim_0012");
		
		orbAnim.Play("Orb03");
		orbGlowSprite.color = orbGlowColor03;
	}
	
	//Effect
	private SpLogic spLogic;
	private ItemEfxLogic itemEfxLogic;
	private float powerRatio = 1.3f;
	
	//Screen/////////////////
	
	private Boundary boundary;
	private Transform boundaryLeft;
	private Transform boundaryRight;
	
	//Coin
	private Transform coinPrefab;
	private Transform coinInstance;
	
	public bool bearHp = false;
	
	public bool toxic = false;
	
	private float toxicTime;
	private float toxicTimeInterval = 0.1f;
	private float toxicAtkTime;
	private float toxicAtkTimeInterval = 1.5f;
	
	private float hpTime;
	private float hpTimeInterval = 1;
	
	private int weaponsNum = 2;
	
	//AutoRun
	private float runSmokeTime;
	private float runSmokeInterval = 0.19f;
	
	private float buttonReleaseTime;
	
	//Ice Skill//
	
	private Transform icePiecePrefab;
	private Transform icePieceInstance;
	private Transform iceSmallPiecePrefab;
	private Transform iceSmallPieceInstance;
	
	//Dragon Skill//
	private bool comboFall;
	private bool magicRush;
	public bool rushKeep;
	
	private Collider[] hitsC;
	private Collider hitC;
	
	private Transform fallSmashSmokePrefab;
	private Transform fallSmashSmokeInstance;
	
	//Weapons Skill
	public int weaponState = 0;
	private float putTime = 0;
	private bool putWeapon = false;
	public float putWeaponTime;
	
	//Weapons Attr
	public int[] weaponsAttr;
	//Pets Attr
	public int[] petsAttr; 
	
	[HideInInspector]
	public int fireMagicPower;
	[HideInInspector]
	public int fireRainPower;
	[HideInInspector]
	public int thunderPower;
	[HideInInspector]
	public int thunderKeepPower;
	[HideInInspector]
	public int iceStonePower;

	private Vector3 padMove;
	
	
	private float airMoveX = 0;
	private bool jumpFixed = false;
	
	public bool isIdle;
	
	private Collider[] throwHits;
	private Collider throwHit;
	
	private Transform lackPrefab;
	private Transform lackInstance;
	private bool canLack = true;
	
	private Transform chargePrefab;
	private Transform chargeInstance;
	private Transform magicGlowPrefab;
	private Transform magicGlowInstance;
	private Transform chargeSpinEfxPrefab;
	private Transform chargeSpinEfxInstance;
	
	private float comboChargeDurTime;
	private bool canMagicRushG;
	
	private RaycastHit[] hits;
	private RaycastHit hitFloat;
	private RaycastHit hit;
	
	private int atkPower; 
	
	private bool canHitBonus = true;
	
	private int chargeCast01HitsNum;
	private int chargeCast02HitsNum;
	private int chargeTrophy;
	
	private bool canSlowMotion = true;
	
	//Dodge
	public float dodgeTime = 1;
	public float dodgeSafeTime = 0.7f;
	public bool canDodgeBonus;
	private float dodgeTimeInterval = 1;
	
	private bool dodgeLimit;
	
	//Damage Efx
	private Transform damagePrefab;
	private Transform damageInstance;
	private Transform coinTextPrefab;
	private Transform foodTextPrefab;
	
	private Transform flashPrefab;
	private Transform flashInstance;
	private Transform flashPrefabNew;
	private Transform flashInstanceNew;
	
	private Transform magic02Prefab;
	private Transform magic02Instance;
	
	private bool rideFlip = false;
	
	//Money
	public bool ignoreMoney = false;
	private tk2dTextMesh moneyText;
	private Animation moneyTextAnim;
	private Transform moneyTextTrans;
	public int money;
	private BuyItemButton_tk2d buyItemButton;
	private TakeWeaponsButton_tk2d takeWeaponsButton;
	private PickWeaponsPanel pickWeaponsPanel;
	
	private int money5000Trophy;
	private int money15000Trophy;
	
	public int spendMoney;
	private int spendMoney10000Trophy;
	
	//Hp Limit
	private Transform hurtScreenPrefab;
	private Transform hurtScreenInstance;
	
	private Vector3 autoTargetPos;
	private bool autoMove = false;
	
	private Vector3 targetPos;
	private bool autoMoveDirEnable = true;
	
	private bool l_or_R;
	
	private Transform angryPrefab;
	private Transform angryInstance;
	private Transform angerEfxPrefab;
	private Transform angerEfxInstance;
	private Transform queryPrefab;
	private Transform sweat02Prefab;
	private Transform runSmokePrefab;
	private Transform runSmokeInstance;
	private Transform runSmokeInstance02;
	private Transform runSmokeInstance03;
	
	private bool rideMove;
	
	public Transform treasureTexTrans;
	public Transform treasureBoneTrans;
	
	//Super Skill
	private bool isSuperCombo;
	public bool isSuperIce;
	public bool isSuperThunder;
	private bool isSuperThunder02;
	
	private bool safeMode;
	
	private Transform superComboEfxPrefab;
	private Transform superCombo02EfxPrefab;
	private Transform superComboEfxInstance;
	
	private Transform superCombo01Efx01Prefab;
	private Transform superCombo01Efx01Instance;
	private Transform superCombo01Efx02Prefab;
	private Transform superCombo01Efx02Instance;
	
	private Transform superCombo01MoveEfx01Prefab;
	private Transform superCombo01MoveEfx01Instance;
	
	public int superComboPower;
	
	private Transform iceGodPrefab;
	private Transform iceGodTrans;
	private float iceGodTime = 55;
	
	private AudioObject iceGodFlySfx;
	
	private Transform superShadowPrefab;
	private Transform superShadowInstance;
	
	private Transform reliveEfx01Prefab;
	private Transform reliveEfx01Instance;
	private Transform reliveEfx02Prefab;
	private Transform reliveEfx02Instance;
	private Transform reliveEfx03Prefab;
	private Transform reliveEfx03Instance;
	
	//Dragon//
	public Transform dragonTrans;
	public PlayerDragonCtrl playerDragonCtrl;
	
	private int rideKillCountSet = 30;
	private int dragonKillTrophy = 0;
	private int fistKillTrophy = 0;
	public int dragonKillCount = 0;
	public int fistKillCount = 0;
	
	private int superKillCountSet = 4;
	private int superKillTrophy = 0;
	public int superKillCount = 0;

	
	//Fist//
	public Transform fistTrans;
	public PlayerFistCtrl playerFistCtrl;
	
	//Cut//
	public Transform cutRideTrans;
	
	private bool cutRideMode;
	
	//Barrier//
	private Transform barrierPrefab;
	private Transform barrierInstance;
	
	//New Magic//
	private Transform fireMagicTrail01Prefab;
	private Transform fireMagicTrail02Prefab;
	private Transform fireMagicTrail03Prefab;
	private Transform fireMagicTrail04Prefab;
	
	private Transform thunderMagicTrail01Prefab;
	private Transform thunderMagicTrail02Prefab;
	private Transform thunderMagicTrail03Prefab;
	private Transform thunderMagicTrail04Prefab;
	
	private Transform magicTrailInstance01;
	private Transform magicTrailInstance02;
	private Transform magicTrailInstance03;
	private Transform magicTrailInstance04;
	private Transform magicTrailInstance05;
	
	//Skill Upgrade
	public int skill03Lv;
	public int skill05Lv;
	public int skill08Lv;
	public int skill10Lv;
	public int skill11Lv;
	public int skill12Lv;
	public int skill13Lv;
	public int skill14Lv;
	public int skill15Lv;
	
	public float skill03Lv1Time;
	public float skill03Lv2Time;
	public float skill03Lv3Time;
	public float skill05Lv0Time;
	public float skill05Lv1Time;
	public float skill05Lv2Time;
	public float skill05Lv3Time;
	
	public float skill08Lv1Rate;
	public float skill08Lv2Rate;
	public float skill08Lv3Rate;
	
	public float skill11Lv1Rate;
	public float skill11Lv2Rate;
	public float skill11Lv3Rate;
	
	//Snapping//
	public bool snapping;
	public bool snappingTap;
	public int snappingTapCount = 0;
	public int snappingTapCountMax = 0;
	private Transform snapFingerPrefab;
	private Transform snapFingerInstance;
	private GameObject snapEnemyObj;
	
	//Catch//
	public bool catching;
	
	private bool canCatch = true;
	
	//KillMode//
	private int killTrophy = 0;
	public int killCount = 0;
	private bool killMode;
	private Transform killTrans;
	private Transform killBlood01Prefab;
	private Transform killBlood02Prefab;
	private Transform killBlood03Prefab;
	private Transform killBlood04Prefab;
	private Transform killBloodInstance;
	
	private bool killZoom;
	private float killZoomTime;
	
	
	//Float//
	private bool floatHeight;
	private Transform floatTrans;
	
	
	/// <summary>
	/// The order of steps matters. Scene references are found first, then saved values are loaded,
	/// and then gl, the components on this object and the child transforms are fetched. Only after
	/// that are outfit and pet settings applied, because the pet spawn uses thisTransform, which is
	/// set partway through. Any tag or name lookup that finds nothing leaves a null, and the
	/// GetComponent call chained onto it then throws.
	/// </summary>
	public void Awake () {
	// Resources.Load returns null when nothing exists at that path, and the cast and GetComponent
	// on the next line depend on it succeeding.
	GameObject iceGodObj = (GameObject)Resources.Load("Players/IceGod/IceGod");
	iceGodPrefab = iceGodObj.GetComponent<Transform>();
	
	
	//Get Scripts
	publicAudio = GameObject.FindWithTag("PublicAudio").GetComponent<AudioController>();
	
	//Money
	GameObject moneyTextObj = GameObject.FindWithTag("MoneyText");
	// Text, animation and transform are all taken from the single object tagged MoneyText.
	moneyText = moneyTextObj.GetComponent<tk2dTextMesh>();
	moneyTextAnim = (Animation)moneyTextObj.GetComponent(typeof(Animation));
	moneyTextTrans = moneyTextObj.GetComponent<Transform>();
	// The money label is capped at six characters, so amounts up to 999999 fit in full.
	moneyText.maxChars = 6;
	
	// All three shop and weapon UI objects must be present and tagged in the scene.
	buyItemButton = GameObject.FindWithTag("BuyItemsButton").GetComponent<BuyItemButton_tk2d>();
	takeWeaponsButton = GameObject.FindWithTag("TakeWeaponsButton").GetComponent<TakeWeaponsButton_tk2d>();
	pickWeaponsPanel = GameObject.FindWithTag("PickWeaponsPanel").GetComponent<PickWeaponsPanel>();
	
	//Orb
	orbFgSprite = GameObject.FindWithTag("OrbFg").GetComponent<tk2dSprite>();
	orbBgSprite = GameObject.FindWithTag("OrbBg").GetComponent<tk2dSprite>();
	orbMaskTrans = GameObject.FindWithTag("OrbMask").GetComponent<Transform>();
	orbAnim = GameObject.FindWithTag("OrbAnim").GetComponent<tk2dSpriteAnimator>();
	// The OrbAnim and OrbGlow tags are each searched more than once; each search returns a
	// component from the same tagged object.
	orbAnimRender = GameObject.FindWithTag("OrbAnim").GetComponent<Renderer>();
	orbGlowSprite = GameObject.FindWithTag("OrbGlow").GetComponent<tk2dSprite>();
	orbGlowRender = GameObject.FindWithTag("OrbGlow").GetComponent<Renderer>();
	orbGlowAnim = (Animation)GameObject.FindWithTag("OrbGlow").GetComponent(typeof(Animation));
	
	// cameraObj is public, but Awake replaces any assigned value with the CameraRoot object.
	cameraObj = GameObject.FindWithTag("CameraRoot");
	cameraCtrl = cameraObj.GetComponent<CameraCtrl>();
	movePad = GameObject.FindWithTag("MovePad").GetComponent<MovePad>();
	
	darkBG = GameObject.FindWithTag("DarkBG").GetComponent<DarkBG>();
	
	// ModifyColor, like HpLogic, ExpLogic and MagicLogic further down, is expected on this same
	// GameObject.
	modifyColor = (ModifyColor)GetComponent(typeof(ModifyColor));

	
	LoadSkillLv();
		
	
	//Attr
	if(ES2.Exists("AtkPoint")) power = (int)(ES2.Load<int>("AtkPoint")* 0.3f); else power = 0;
	// Each saved attribute point total, like AtkPoint on the line above, is scaled and then
	// truncated by the int cast. For example 10 MagicPoint gives 7, 25 AtkPoint gives 7.5 and so
	// 7, and 5 DexPoint gives 2. A missing key gives 0.
	if(ES2.Exists("MagicPoint")) magicPower = (int)(ES2.Load<int>("MagicPoint")*0.7f); else magicPower = 0;
	if(ES2.Exists("DexPoint")) dexPoint = (int)(ES2.Load<int>("DexPoint")* 0.5f); else dexPoint = 0;
	
	//Money
	if(ES2.Exists("Money")) money = ES2.Load<int>("Money"); else money = 0;
	
	// The label is refreshed right after money is loaded, so the saved amount shows from the first
	// frame.
	moneyText.text = money.ToString();
	MoneyTextPos();
	
	//Orb
	if(ES2.Exists("Orb")) orbValue = ES2.Load<float>("Orb"); else orbValue = 0;
	
	//Trophy
	if(ES2.Exists("ChargeTrophy")) chargeTrophy = ES2.Load<int>("ChargeTrophy"); else chargeTrophy = 0;

	// Kill counters and trophy flags persist across sessions; each one starts at 0 when its key
	// has never been saved.
	if(ES2.Exists("DragonKillCount")) dragonKillCount = ES2.Load<int>("DragonKillCount"); else dragonKillCount = 0;
	if(ES2.Exists("FistKillCount")) fistKillCount = ES2.Load<int>("FistKillCount"); else fistKillCount = 0;
	if(ES2.Exists("DragonKillTrophy")) dragonKillTrophy = ES2.Load<int>("DragonKillTrophy"); else dragonKillTrophy = 0;
	if(ES2.Exists("FistKillTrophy")) fistKillTrophy = ES2.Load<int>("FistKillTrophy"); else fistKillTrophy = 0;

	if(ES2.Exists("SuperKillTrophy")) superKillTrophy = ES2.Load<int>("SuperKillTrophy"); else superKillTrophy = 0;
	
	// Each trophy value is read separately, so saving one key does not affect the others.
	if(ES2.Exists("KillTrophy")) killTrophy = ES2.Load<int>("KillTrophy"); else killTrophy = 0;
	
	if(ES2.Exists("Money5000Trophy")) money5000Trophy = ES2.Load<int>("Money5000Trophy"); else money5000Trophy = 0;
	if(ES2.Exists("Money15000Trophy")) money15000Trophy = ES2.Load<int>("Money15000Trophy"); else money15000Trophy = 0;
	
	if(ES2.Exists("SpendMoney10000Trophy")) spendMoney10000Trophy = ES2.Load<int>("SpendMoney10000Trophy"); else spendMoney10000Trophy = 0;
				
	//SpendMoney
	if(ES2.Exists("SpendMoney")) spendMoney = ES2.Load<int>("SpendMoney"); else spendMoney = 0;
	
	// A pet index of 0 means no pet, and the spawn at the end of Awake is skipped.
	if(ES2.Exists("CurPetsIndex")) petsIndex = ES2.Load<int>("CurPetsIndex"); else petsIndex = 0;
	// The weapon equipped on the map; weapon 1 when none was, as the map takes it.
	if(ES2.Exists("CurWeaponsIndex")) weaponsIndex = ES2.Load<int>("CurWeaponsIndex"); else weaponsIndex = 1;
	
	// GameLogic is fetched by type name as a string and cast. The footPrint check two lines down
	// depends on gl being set here first.
	gl = (GameLogic)GameObject.FindWithTag("GameLogic").GetComponent("GameLogic");
	// A fixed ground level is written into the public field, overriding any Inspector value.
	groundHeight = 0.1981766f;
	
	// The footprint spawner is added at runtime only when GameLogic enables it, so the prefab does
	// not need to carry it.
	if(gl.footPrint) gameObject.AddComponent<SpawnFootPrint>();
	
	// These component lookups return null if the component is absent; nothing here checks for
	// that.
	hL = (HpLogic)GetComponent(typeof(HpLogic));
	eL = (ExpLogic)GetComponent(typeof(ExpLogic));
	magicLogic = (MagicLogic)GetComponent(typeof(MagicLogic));
	
	// Requires a child named HeroAnim. Zeroing its local position keeps the animated body centred
	// on the player's own transform.
	characterObj = transform.Find("HeroAnim").gameObject;
	characterObj.transform.localPosition = new Vector3(0, 0, 0);
	
	// Both bone transforms are found by path under HeroAnim, so renaming bones in the animation
	// rig would leave these fields null.
	atkMoveCtrl = transform.Find("HeroAnim/Root/AtkMoveCtrl");
	footStepBoneTrans = transform.Find("HeroAnim/Root/RootBone/PosBone");
	
	// Cached for later use; the pet spawn below reads its position.
	thisTransform = (Transform)(gameObject.GetComponent(typeof(Transform)));
	thisAnimation = (SmoothMoves.BoneAnimation)(characterObj.GetComponent(typeof(SmoothMoves.BoneAnimation)));
	thisAnimTrans = (Transform)(characterObj.GetComponent(typeof(Transform)));
	
	// Boundary is a component on this object, while the two boundary transforms below are scene
	// objects found by exact name.
	boundary = (Boundary)GetComponent(typeof(Boundary));
	
	// These three buttons are looked up by tag in the scene.
	atkButton = GameObject.FindWithTag("AtkButton").GetComponent<AtkButton_tk2d>();
	dodgeButton = GameObject.FindWithTag("DodgeButton").GetComponent<DodgeButton_tk2d>();
	skill01Button = GameObject.FindWithTag("Skill01Button").GetComponent<Skill01Button_tk2d>();
	
	// GameObject.Find matches the object name exactly as spelled here.
	boundaryLeft = GameObject.Find("BoundryLeft").GetComponent<Transform>();
	boundaryRight = GameObject.Find("BoundryRight").GetComponent<Transform>();
	
	// SpLogic and ItemEfxLogic are fetched from this object, like the other logic components.
	spLogic = (SpLogic)GetComponent(typeof(SpLogic));
	itemEfxLogic = (ItemEfxLogic)GetComponent(typeof(ItemEfxLogic));
	
	//Outfit////////////////////////////////
	
	//When Outfit 0-9 is your Hero
	if(outfit < 10) {	
	// Traced by branch: 0 gives "Hero"; 2 gives "Outfit02_New" and a faster move modifier; 4 and 5
	// get "_New" names; 6 gives "Outfit06" and sets bearHp; any other value below 10, such as 3,
	// gives "Outfit03".
	if(outfit == 0)	atlasName = "Hero";
	else if(outfit == 2) { atlasName = "Outfit02_New"; moveSpeedModify = 1.2f; }
	else if(outfit == 4) atlasName = "Outfit04_New";
	else if(outfit == 5) atlasName = "Outfit05_New";
	else if(outfit == 6) { bearHp = true; atlasName = "Outfit0" + outfit; }
	else atlasName = "Outfit0" + outfit;
	}
	else {
		// Outfit 10 also turns on toxic and uses "Outfit10_New". Any higher number becomes
		// "Outfit" plus the number, so 12 gives "Outfit12".
		if(outfit == 10) { toxic = true; atlasName = "Outfit10_New"; }
		else atlasName = "Outfit" + outfit;
	}
	
	//Pets//
	if(petsIndex != 0) {
	// The pet prefab path is built from the index, so index 3 loads "Pets/Pet3"; a missing
	// resource leaves petsObj null.
	petsObj = (GameObject)Resources.Load("Pets/Pet" + petsIndex);
	petsPrefab = petsObj.GetComponent<Transform>();
	// The pet spawns at the player's x and z but at a fixed height, with no rotation and no
	// parent.
	Instantiate(petsPrefab, new Vector3(thisTransform.position.x, 0.2583f, thisTransform.position.z), Quaternion.identity); }
	}
}

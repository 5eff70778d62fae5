/*
 * Drives a panel where the player spends a pool of points across four stats (atk, def, magic, dex)
 * and picks an outfit, with every value persisted through ES2 keys. Awake loads the saved values,
 * or defaults where a key is absent, and rewrites "Hp". Start copies them into the last* fields as
 * the committed baseline and draws the panel. The Add/Sub methods move single points between the
 * pool and one stat in memory only, never below that baseline, and each then shows that stat's
 * description through a TypeText method and refreshes the panel through UpdateStats. SaveStats
 * commits: it plays effects for raised stats and a changed outfit, moves the baseline up and
 * writes every key, while Reset zeroes all stats and refunds playerLevel * 2 points, saving at
 * once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Map_StatsRoot : MonoBehaviour
{
	/// <summary>
	/// Shows the unspent pool; Start, Reset and each Add/Sub that changes a value rewrite it from
	/// statsPoint.
	/// </summary>
	public tk2dTextMesh statsPointText;
	/// <summary>
	/// tipRender, tipTextRender and tipText form a badge that UpdateStats shows, with the pool
	/// count, only while statsPoint is above zero.
	/// </summary>
	public Renderer tipRender;
	public Renderer tipTextRender;
	public tk2dTextMesh tipText;
	/// <summary>
	/// Shown, with newTextAnim playing StatsNewAnim, by TipNewText whenever any of the eleven
	/// newTextRender_O* renderers is enabled.
	/// </summary>
	public Renderer newTextRender;
	public Animation newTextAnim;
	/// <summary>
	/// Each stat text shows 5 plus the allocated points, so 0 points reads 5 and the cap of 35
	/// reads 40.
	/// </summary>
	public tk2dTextMesh atkPointText;
	public tk2dTextMesh defPointText;
	public tk2dTextMesh magicPointText;
	public tk2dTextMesh dexPointText;
	/// <summary>
	/// Per-stat plus and minus buttons. UpdateStats enables a plus only while points remain and the
	/// stat is below 35, and a minus only while the stat is above its saved baseline.
	/// </summary>
	public Renderer atkAddRender;
	public Renderer atkSubRender;
	public Renderer defAddRender;
	public Renderer defSubRender;
	public Renderer magicAddRender;
	public Renderer magicSubRender;
	public Renderer dexAddRender;
	public Renderer dexSubRender;
	/// <summary>
	/// Each plays the StatsPointBounce clip when its stat changes, is saved higher, or is reset.
	/// </summary>
	public Animation atkPointAnim;
	public Animation defPointAnim;
	public Animation magicPointAnim;
	public Animation dexPointAnim;
	/// <summary>
	/// Text area for whichever stat or outfit was last picked. Its curId holds the id last started
	/// (0 to 4 for stats, 100 plus the outfit number for outfits), and the TypeText methods compare
	/// against it so the same text is not restarted.
	/// </summary>
	public TypeStatsInfo statsInfo;
	/// <summary>
	/// The TypeText methods move this to fixed local coordinates that differ between the stat
	/// layout and the outfit layout.
	/// </summary>
	public Transform statsInfoTrans;
	public tk2dSprite statsInfoIcon;
	/// <summary>
	/// outfitName and outfitInfo run their own TypeText coroutines only in the outfit layout, with
	/// ids 200 and 300 plus the outfit number; the stat layout hides them through their renderers.
	/// </summary>
	public TypeStatsInfo outfitName;
	public TypeStatsInfo outfitInfo;
	public Renderer statsInfoRender;
	public Renderer outfitNameRender;
	public Renderer outfitInfoRender;
	public Transform outfitInfoTrans;
	/// <summary>
	/// Loaded from "PlayerLevel" in Awake, 1 if absent; Reset refunds playerLevel * 2 points.
	/// </summary>
	public int playerLevel;
	/// <summary>
	/// Unspent points. Add methods take one and Sub methods give one back; only SaveStats and Reset
	/// write it to storage.
	/// </summary>
	public int statsPoint;
	/// <summary>
	/// Current allocations including unsaved changes; the Add methods stop raising them at 35.
	/// </summary>
	public int atkPoint;
	public int defPoint;
	public int magicPoint;
	public int dexPoint;
	/// <summary>
	/// Committed baselines set in Start, SaveStats and Reset. Sub methods cannot lower a stat below
	/// these, and UpdateStats and SaveStats compare against them to find pending raises.
	/// </summary>
	public int lastAtkPoint;
	public int lastDefPoint;
	public int lastMagicPoint;
	public int lastDexPoint;
	/// <summary>
	/// Outfit index as last saved; SaveStats compares it with outfitIndex to decide whether to save
	/// "Outfit", move the check mark and play the star effect.
	/// </summary>
	public int lastOutfitIndex;
	/// <summary>
	/// Selected outfit, loaded from "Outfit" (0 if absent); this class does not change it after
	/// Awake. CheckMark and SaveStats have branches for 0 to 2 and 4 to 12, so 3 matches none of
	/// them.
	/// </summary>
	public int outfitIndex;
	/// <summary>
	/// Button anchors for the check mark and star effect. Index 0 to 2 use buttons 1 to 3 and 4 to
	/// 9 use buttons 4 to 9, but 10 uses button 12, 11 uses button 11 and 12 uses button 10.
	/// </summary>
	public Transform outfitButton1Trans;
	public Transform outfitButton2Trans;
	public Transform outfitButton3Trans;
	public Transform outfitButton4Trans;
	public Transform outfitButton5Trans;
	public Transform outfitButton6Trans;
	public Transform outfitButton7Trans;
	public Transform outfitButton8Trans;
	public Transform outfitButton9Trans;
	public Transform outfitButton10Trans;
	public Transform outfitButton11Trans;
	public Transform outfitButton12Trans;
	/// <summary>
	/// Read only by TipNewText; this class never changes their enabled state, so whichever are
	/// enabled elsewhere keep the shared badge on.
	/// </summary>
	public Renderer newTextRender_O2;
	public Renderer newTextRender_O3;
	public Renderer newTextRender_O4;
	public Renderer newTextRender_O5;
	public Renderer newTextRender_O6;
	public Renderer newTextRender_O7;
	public Renderer newTextRender_O8;
	public Renderer newTextRender_O9;
	public Renderer newTextRender_O10;
	public Renderer newTextRender_O11;
	public Renderer newTextRender_O12;
	/// <summary>
	/// selectSprite starts fully transparent from Start and is faded back to zero by SelectFade
	/// through UpdateSelectAlpha.
	/// </summary>
	public Animation selectAnim;
	public tk2dSprite selectSprite;
	public bool firstSelect;
	/// <summary>
	/// Moved onto the selected outfit's button by CheckMark, which also replays checkAnim's
	/// CheckShake clip.
	/// </summary>
	public Transform checkTrans;
	public Animation checkAnim;
	/// <summary>
	/// Found in Awake through the object tagged GameLogic; SaveStats and Reset call it for per-stat
	/// star effects.
	/// </summary>
	private MapLogic mapLogic;
	/// <summary>
	/// Pooled StarEfx prefab fetched in Start; StarEfx_Outfit spawns it, so a save that changes the
	/// outfit must come after Start.
	/// </summary>
	private Transform starPrefab;
	/// <summary>
	/// Holds only the last of the stars spawned by StarEfx_Outfit.
	/// </summary>
	private Transform starInstance;
	
	/// <summary>
	/// Drops references to the stat texts, buttons, animations, info widgets and MapLogic when the
	/// object is destroyed; the tip, outfit, selection and check references are left as they are.
	/// </summary>
	public virtual void OnDestroy()
	{
		statsPointText = null;
		atkPointText = null;
		defPointText = null;
		magicPointText = null;
		dexPointText = null;
		atkAddRender = null;
		atkSubRender = null;
		defAddRender = null;
		defSubRender = null;
		magicAddRender = null;
		magicSubRender = null;
		dexAddRender = null;
		dexSubRender = null;
		atkPointAnim = null;
		defPointAnim = null;
		magicPointAnim = null;
		dexPointAnim = null;
		statsInfo = null;
		statsInfoTrans = null;
		statsInfoIcon = null;
		mapLogic = null;
	}
	
	public virtual void Awake()
	{
		// Requires an object tagged GameLogic carrying a MapLogic component to exist when Awake
		// runs.
		mapLogic = (MapLogic)GameObject.FindWithTag("GameLogic").GetComponent(typeof(MapLogic));
		// Each key falls back to a default when absent: level 1, a pool of 2 (which equals level *
		// 2 for level 1), and zero for every stat.
		if (ES2.Exists("PlayerLevel"))
		{
			playerLevel = ES2.Load<int>("PlayerLevel");
		}
		else
		{
			playerLevel = 1;
		}

		if (ES2.Exists("StatsPoint"))
		{
			statsPoint = ES2.Load<int>("StatsPoint");
		}
		else
		{
			statsPoint = 2;
		}

		if (ES2.Exists("AtkPoint"))
		{
			atkPoint = ES2.Load<int>("AtkPoint");
		}
		else
		{
			atkPoint = 0;
		}

		if (ES2.Exists("DefPoint"))
		{
			defPoint = ES2.Load<int>("DefPoint");
		}
		else
		{
			defPoint = 0;
		}

		if (ES2.Exists("MagicPoint"))
		{
			magicPoint = ES2.Load<int>("MagicPoint");
		}
		else
		{
			magicPoint = 0;
		}

		if (ES2.Exists("DexPoint"))
		{
			dexPoint = ES2.Load<int>("DexPoint");
		}
		else
		{
			dexPoint = 0;
		}

		// Hp is rewritten from the loaded defense on every Awake: 15 per defense point over a base
		// of 100, so defPoint 4 gives 160.
		int _hp = 15 * defPoint + 100;
		ES2.Save(_hp, "Hp");
		if (ES2.Exists("Outfit"))
		{
			outfitIndex = ES2.Load<int>("Outfit");
		}
		else
		{
			outfitIndex = 0;
		}
	}
	
	public virtual void Start()
	{
		// Looks up the star prefab by name in the GamePool pool.
		starPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["StarEfx"];
		// Baselines are copied from the loaded values so nothing counts as a pending change on
		// opening; UpdateStats below then shows no minus buttons.
		lastOutfitIndex = outfitIndex;
		// Hides the selection highlight by zeroing its alpha while keeping its color.
		selectSprite.color = new Color(selectSprite.color.r, selectSprite.color.g, selectSprite.color.b, 0);
		firstSelect = true;
		// Places the check mark on the loaded outfit's button.
		CheckMark();
		lastAtkPoint = atkPoint;
		lastDefPoint = defPoint;
		lastMagicPoint = magicPoint;
		lastDexPoint = dexPoint;
		// Displays 5 plus points; the def, magic and dex lines read the baselines, which equal the
		// current values at this point.
		atkPointText.text = (5 + atkPoint).ToString();
		defPointText.text = (5 + lastDefPoint).ToString();
		magicPointText.text = (5 + lastMagicPoint).ToString();
		dexPointText.text = (5 + lastDexPoint).ToString();
		statsPointText.text = statsPoint.ToString();
		UpdateStats();
	}
	
	public virtual void Update()
	{
	}
	
	/// <summary>
	/// Moves one point from the pool to atk when the pool is non-empty and atk is under 35.
	/// Example: atk 3 with pool 2 becomes atk 4 with pool 1, and the text reads 9. The change stays
	/// in memory until SaveStats. The description and refresh run even when the guard fails, so a
	/// click at the cap or with an empty pool still shows atk's text.
	/// </summary>
	public virtual void AddAtkPoint()
	{
		if (statsPoint > 0 && atkPoint < 35)
		{
			statsPoint--;
			atkPoint++;
			atkPointText.text = (5 + atkPoint).ToString();
			statsPointText.text = statsPoint.ToString();
			// Stopping first restarts the bounce clip from its beginning if it is still playing.
			atkPointAnim.Stop("StatsPointBounce");
			atkPointAnim.Play("StatsPointBounce");
		}

		TypeText1();
		UpdateStats();
	}
	
	/// <summary>
	/// Returns one point from atk to the pool, but only while atk is above the saved baseline, so
	/// points committed by SaveStats cannot be taken back here. With baseline 3 and atk 4, one call
	/// gives atk 3 and pool plus one; a second call changes nothing.
	/// </summary>
	public virtual void SubAtkPoint()
	{
		if (atkPoint > lastAtkPoint)
		{
			atkPoint--;
			statsPoint++;
			atkPointText.text = (5 + atkPoint).ToString();
			statsPointText.text = statsPoint.ToString();
			atkPointAnim.Stop("StatsPointBounce");
			atkPointAnim.Play("StatsPointBounce");
		}

		TypeText1();
		UpdateStats();
	}
	
	/// <summary>
	/// Same rule as AddAtkPoint for defense; the Hp derived from defense is not written until
	/// SaveStats.
	/// </summary>
	public virtual void AddDefPoint()
	{
		if (statsPoint > 0 && defPoint < 35)
		{
			statsPoint--;
			defPoint++;
			defPointText.text = (5 + defPoint).ToString();
			statsPointText.text = statsPoint.ToString();
			defPointAnim.Stop("StatsPointBounce");
			defPointAnim.Play("StatsPointBounce");
		}

		TypeText2();
		UpdateStats();
	}
	
	/// <summary>
	/// Same rule as SubAtkPoint for defense: no lower than lastDefPoint.
	/// </summary>
	public virtual void SubDefPoint()
	{
		if (defPoint > lastDefPoint)
		{
			defPoint--;
			statsPoint++;
			defPointText.text = (5 + defPoint).ToString();
			statsPointText.text = statsPoint.ToString();
			defPointAnim.Stop("StatsPointBounce");
			defPointAnim.Play("StatsPointBounce");
		}

		TypeText2();
		UpdateStats();
	}
	
	/// <summary>
	/// Same rule as AddAtkPoint for magic, with the cap of 35.
	/// </summary>
	public virtual void AddMagicPoint()
	{
		if (statsPoint > 0 && magicPoint < 35)
		{
			statsPoint--;
			magicPoint++;
			magicPointText.text = (5 + magicPoint).ToString();
			statsPointText.text = statsPoint.ToString();
			magicPointAnim.Stop("StatsPointBounce");
			magicPointAnim.Play("StatsPointBounce");
		}

		TypeText3();
		UpdateStats();
	}
	
	/// <summary>
	/// Same rule as SubAtkPoint for magic: no lower than lastMagicPoint.
	/// </summary>
	public virtual void SubMagicPoint()
	{
		if (magicPoint > lastMagicPoint)
		{
			magicPoint--;
			statsPoint++;
			magicPointText.text = (5 + magicPoint).ToString();
			statsPointText.text = statsPoint.ToString();
			magicPointAnim.Stop("StatsPointBounce");
			magicPointAnim.Play("StatsPointBounce");
		}

		TypeText3();
		UpdateStats();
	}
	
	/// <summary>
	/// Same rule as AddAtkPoint for dex, with the cap of 35.
	/// </summary>
	public virtual void AddDexPoint()
	{
		if (statsPoint > 0 && dexPoint < 35)
		{
			statsPoint--;
			dexPoint++;
			dexPointText.text = (5 + dexPoint).ToString();
			statsPointText.text = statsPoint.ToString();
			dexPointAnim.Stop("StatsPointBounce");
			dexPointAnim.Play("StatsPointBounce");
		}

		TypeText4();
		UpdateStats();
	}
	
	/// <summary>
	/// Same rule as SubAtkPoint for dex: no lower than lastDexPoint.
	/// </summary>
	public virtual void SubDexPoint()
	{
		if (dexPoint > lastDexPoint)
		{
			dexPoint--;
			statsPoint++;
			dexPointText.text = (5 + dexPoint).ToString();
			statsPointText.text = statsPoint.ToString();
			dexPointAnim.Stop("StatsPointBounce");
			dexPointAnim.Play("StatsPointBounce");
		}

		TypeText4();
		UpdateStats();
	}
	
	/// <summary>
	/// Returns the info area to a neutral stat text: hides the icon through its alpha, moves the
	/// text to x -0.7516032, hides the outfit texts and types id 0. Unlike the other TypeText
	/// methods it has no curId check, so each call restarts the text.
	/// </summary>
	public virtual void TypeText0()
	{
		statsInfoIcon.color = new Color(statsInfoIcon.color.r, statsInfoIcon.color.g, statsInfoIcon.color.b, 0);
		statsInfoTrans.localPosition = new Vector3(-0.7516032f, statsInfoTrans.localPosition.y, statsInfoTrans.localPosition.z);
		statsInfoTrans.localPosition = new Vector3(statsInfoTrans.localPosition.x, -0.7265987f, statsInfoTrans.localPosition.z);
		outfitNameRender.enabled = false;
		outfitInfoRender.enabled = false;
		statsInfoRender.enabled = true;
		// Stopping by name before starting keeps a single TypeText coroutine on statsInfo; curId
		// is set afterwards so the next call can compare against it.
		statsInfo.StopCoroutine("TypeText");
		statsInfo.StartCoroutine("TypeText", 0);
		statsInfo.curId = 0;
	}
	
	/// <summary>
	/// Shows atk's description with its icon unless curId already is 1, so repeated Add/Sub clicks
	/// on atk don't restart the typing.
	/// </summary>
	public virtual void TypeText1()
	{
		if (statsInfo.curId != 1)
		{
			statsInfoIcon.spriteId = statsInfoIcon.GetSpriteIdByName("AtkIcon");
			statsInfoIcon.color = new Color(statsInfoIcon.color.r, statsInfoIcon.color.g, statsInfoIcon.color.b, 1);
			statsInfoIcon.scale = new Vector3(1.03f, 1.03f, 1.03f);
			// With an icon the text sits at x -0.5762815, against -0.7516032 without one in
			// TypeText0.
			statsInfoTrans.localPosition = new Vector3(-0.5762815f, statsInfoTrans.localPosition.y, statsInfoTrans.localPosition.z);
			statsInfoTrans.localPosition = new Vector3(statsInfoTrans.localPosition.x, -0.7265987f, statsInfoTrans.localPosition.z);
			outfitNameRender.enabled = false;
			outfitInfoRender.enabled = false;
			statsInfoRender.enabled = true;
			statsInfo.StopCoroutine("TypeText");
			statsInfo.StartCoroutine("TypeText", 1);
			statsInfo.curId = 1;
		}
	}
	
	/// <summary>
	/// Defense version of TypeText1, id 2, same layout.
	/// </summary>
	public virtual void TypeText2()
	{
		if (statsInfo.curId != 2)
		{
			statsInfoIcon.spriteId = statsInfoIcon.GetSpriteIdByName("DefIcon");
			statsInfoIcon.color = new Color(statsInfoIcon.color.r, statsInfoIcon.color.g, statsInfoIcon.color.b, 1);
			statsInfoIcon.scale = new Vector3(1.03f, 1.03f, 1.03f);
			statsInfoTrans.localPosition = new Vector3(-0.5762815f, statsInfoTrans.localPosition.y, statsInfoTrans.localPosition.z);
			statsInfoTrans.localPosition = new Vector3(statsInfoTrans.localPosition.x, -0.7265987f, statsInfoTrans.localPosition.z);
			outfitNameRender.enabled = false;
			outfitInfoRender.enabled = false;
			statsInfoRender.enabled = true;
			statsInfo.StopCoroutine("TypeText");
			statsInfo.StartCoroutine("TypeText", 2);
			statsInfo.curId = 2;
		}
	}
	
	/// <summary>
	/// Magic version of TypeText1, id 3, same layout.
	/// </summary>
	public virtual void TypeText3()
	{
		if (statsInfo.curId != 3)
		{
			statsInfoIcon.spriteId = statsInfoIcon.GetSpriteIdByName("MgicIcon");
			statsInfoIcon.color = new Color(statsInfoIcon.color.r, statsInfoIcon.color.g, statsInfoIcon.color.b, 1);
			statsInfoIcon.scale = new Vector3(1.03f, 1.03f, 1.03f);
			statsInfoTrans.localPosition = new Vector3(-0.5762815f, statsInfoTrans.localPosition.y, statsInfoTrans.localPosition.z);
			statsInfoTrans.localPosition = new Vector3(statsInfoTrans.localPosition.x, -0.7265987f, statsInfoTrans.localPosition.z);
			outfitNameRender.enabled = false;
			outfitInfoRender.enabled = false;
			statsInfoRender.enabled = true;
			statsInfo.StopCoroutine("TypeText");
			statsInfo.StartCoroutine("TypeText", 3);
			statsInfo.curId = 3;
		}
	}
	
	/// <summary>
	/// Dex version of TypeText1, id 4.
	/// </summary>
	public virtual void TypeText4()
	{
		if (statsInfo.curId != 4)
		{
			statsInfoIcon.spriteId = statsInfoIcon.GetSpriteIdByName("DexIcon");
			statsInfoIcon.color = new Color(statsInfoIcon.color.r, statsInfoIcon.color.g, statsInfoIcon.color.b, 1);
			statsInfoIcon.scale = new Vector3(1.03f, 1.03f, 1.03f);
			statsInfoTrans.localPosition = new Vector3(-0.5762815f, statsInfoTrans.localPosition.y, statsInfoTrans.localPosition.z);
			// Dex text uses y -0.6791058 instead of the -0.7265987 used for the other stats.
			statsInfoTrans.localPosition = new Vector3(statsInfoTrans.localPosition.x, -0.6791058f, statsInfoTrans.localPosition.z);
			outfitNameRender.enabled = false;
			outfitInfoRender.enabled = false;
			statsInfoRender.enabled = true;
			statsInfo.StopCoroutine("TypeText");
			statsInfo.StartCoroutine("TypeText", 4);
			statsInfo.curId = 4;
		}
	}
	
	/// <summary>
	/// Switches the info area to the outfit layout for outfit 0: hero icon at scale 0.88, all three
	/// text renderers on, and coroutines started on statsInfo, outfitName and outfitInfo with ids
	/// 100, 200 and 300. The guard compares only statsInfo.curId, so all three texts restart
	/// together only when a different entry was shown.
	/// </summary>
	public virtual void TypeOutfitText0()
	{
		if (statsInfo.curId != 100)
		{
			statsInfoIcon.spriteId = statsInfoIcon.GetSpriteIdByName("Hero0");
			statsInfoIcon.color = new Color(statsInfoIcon.color.r, statsInfoIcon.color.g, statsInfoIcon.color.b, 1);
			statsInfoIcon.scale = new Vector3(0.88f, 0.88f, 0.88f);
			statsInfoTrans.localPosition = new Vector3(-0.515f, statsInfoTrans.localPosition.y, statsInfoTrans.localPosition.z);
			statsInfoTrans.localPosition = new Vector3(statsInfoTrans.localPosition.x, -0.705f, statsInfoTrans.localPosition.z);
			outfitNameRender.enabled = true;
			outfitInfoRender.enabled = true;
			statsInfoRender.enabled = true;
			// The outfit description sits at y -0.911 for outfits 0, 2, 4, 5, 8, 9, 10 and 12 and
			// at -0.826 for 1, 6, 7 and 11.
			outfitInfoTrans.localPosition = new Vector3(outfitInfoTrans.localPosition.x, -0.911f, outfitInfoTrans.localPosition.z);
			statsInfo.StopCoroutine("TypeText");
			statsInfo.StartCoroutine("TypeText", 100);
			outfitName.StopCoroutine("TypeText");
			outfitName.StartCoroutine("TypeText", 200);
			outfitInfo.StopCoroutine("TypeText");
			outfitInfo.StartCoroutine("TypeText", 300);
			statsInfo.curId = 100;
			outfitName.curId = 200;
			outfitInfo.curId = 300;
		}
	}
	
	/// <summary>
	/// Outfit 1 version of TypeOutfitText0, with ids 101, 201 and 301 and the description at y
	/// -0.826.
	/// </summary>
	public virtual void TypeOutfitText1()
	{
		if (statsInfo.curId != 101)
		{
			statsInfoIcon.spriteId = statsInfoIcon.GetSpriteIdByName("Hero1");
			statsInfoIcon.color = new Color(statsInfoIcon.color.r, statsInfoIcon.color.g, statsInfoIcon.color.b, 1);
			statsInfoIcon.scale = new Vector3(0.88f, 0.88f, 0.88f);
			statsInfoTrans.localPosition = new Vector3(-0.515f, statsInfoTrans.localPosition.y, statsInfoTrans.localPosition.z);
			statsInfoTrans.localPosition = new Vector3(statsInfoTrans.localPosition.x, -0.705f, statsInfoTrans.localPosition.z);
			outfitNameRender.enabled = true;
			outfitInfoRender.enabled = true;
			statsInfoRender.enabled = true;
			outfitInfoTrans.localPosition = new Vector3(outfitInfoTrans.localPosition.x, -0.826f, outfitInfoTrans.localPosition.z);
			statsInfo.StopCoroutine("TypeText");
			statsInfo.StartCoroutine("TypeText", 101);
			outfitName.StopCoroutine("TypeText");
			outfitName.StartCoroutine("TypeText", 201);
			outfitInfo.StopCoroutine("TypeText");
			outfitInfo.StartCoroutine("TypeText", 301);
			statsInfo.curId = 101;
			outfitName.curId = 201;
			outfitInfo.curId = 301;
		}
	}
	
	/// <summary>
	/// Outfit 2 version, ids 102, 202 and 302, description at y -0.911.
	/// </summary>
	public virtual void TypeOutfitText2()
	{
		if (statsInfo.curId != 102)
		{
			statsInfoIcon.spriteId = statsInfoIcon.GetSpriteIdByName("Hero2");
			statsInfoIcon.color = new Color(statsInfoIcon.color.r, statsInfoIcon.color.g, statsInfoIcon.color.b, 1);
			statsInfoIcon.scale = new Vector3(0.88f, 0.88f, 0.88f);
			statsInfoTrans.localPosition = new Vector3(-0.515f, statsInfoTrans.localPosition.y, statsInfoTrans.localPosition.z);
			statsInfoTrans.localPosition = new Vector3(statsInfoTrans.localPosition.x, -0.705f, statsInfoTrans.localPosition.z);
			outfitNameRender.enabled = true;
			outfitInfoRender.enabled = true;
			statsInfoRender.enabled = true;
			outfitInfoTrans.localPosition = new Vector3(outfitInfoTrans.localPosition.x, -0.911f, outfitInfoTrans.localPosition.z);
			statsInfo.StopCoroutine("TypeText");
			statsInfo.StartCoroutine("TypeText", 102);
			outfitName.StopCoroutine("TypeText");
			outfitName.StartCoroutine("TypeText", 202);
			outfitInfo.StopCoroutine("TypeText");
			outfitInfo.StartCoroutine("TypeText", 302);
			statsInfo.curId = 102;
			outfitName.curId = 202;
			outfitInfo.curId = 302;
		}
	}
	
	/// <summary>
	/// Outfit 4 version, ids 104, 204 and 304, description at y -0.911.
	/// </summary>
	public virtual void TypeOutfitText4()
	{
		if (statsInfo.curId != 104)
		{
			statsInfoIcon.spriteId = statsInfoIcon.GetSpriteIdByName("Hero4");
			statsInfoIcon.color = new Color(statsInfoIcon.color.r, statsInfoIcon.color.g, statsInfoIcon.color.b, 1);
			statsInfoIcon.scale = new Vector3(0.88f, 0.88f, 0.88f);
			statsInfoTrans.localPosition = new Vector3(-0.515f, statsInfoTrans.localPosition.y, statsInfoTrans.localPosition.z);
			statsInfoTrans.localPosition = new Vector3(statsInfoTrans.localPosition.x, -0.705f, statsInfoTrans.localPosition.z);
			outfitNameRender.enabled = true;
			outfitInfoRender.enabled = true;
			statsInfoRender.enabled = true;
			outfitInfoTrans.localPosition = new Vector3(outfitInfoTrans.localPosition.x, -0.911f, outfitInfoTrans.localPosition.z);
			statsInfo.StopCoroutine("TypeText");
			statsInfo.StartCoroutine("TypeText", 104);
			outfitName.StopCoroutine("TypeText");
			outfitName.StartCoroutine("TypeText", 204);
			outfitInfo.StopCoroutine("TypeText");
			outfitInfo.StartCoroutine("TypeText", 304);
			statsInfo.curId = 104;
			outfitName.curId = 204;
			outfitInfo.curId = 304;
		}
	}
	
	/// <summary>
	/// Outfit 5 version, ids 105, 205 and 305, description at y -0.911.
	/// </summary>
	public virtual void TypeOutfitText5()
	{
		if (statsInfo.curId != 105)
		{
			statsInfoIcon.spriteId = statsInfoIcon.GetSpriteIdByName("Hero5");
			statsInfoIcon.color = new Color(statsInfoIcon.color.r, statsInfoIcon.color.g, statsInfoIcon.color.b, 1);
			statsInfoIcon.scale = new Vector3(0.88f, 0.88f, 0.88f);
			statsInfoTrans.localPosition = new Vector3(-0.515f, statsInfoTrans.localPosition.y, statsInfoTrans.localPosition.z);
			statsInfoTrans.localPosition = new Vector3(statsInfoTrans.localPosition.x, -0.705f, statsInfoTrans.localPosition.z);
			outfitNameRender.enabled = true;
			outfitInfoRender.enabled = true;
			statsInfoRender.enabled = true;
			outfitInfoTrans.localPosition = new Vector3(outfitInfoTrans.localPosition.x, -0.911f, outfitInfoTrans.localPosition.z);
			statsInfo.StopCoroutine("TypeText");
			statsInfo.StartCoroutine("TypeText", 105);
			outfitName.StopCoroutine("TypeText");
			outfitName.StartCoroutine("TypeText", 205);
			outfitInfo.StopCoroutine("TypeText");
			outfitInfo.StartCoroutine("TypeText", 305);
			statsInfo.curId = 105;
			outfitName.curId = 205;
			outfitInfo.curId = 305;
		}
	}
	
	/// <summary>
	/// Outfit 6 version, ids 106, 206 and 306, description at y -0.826.
	/// </summary>
	public virtual void TypeOutfitText6()
	{
		if (statsInfo.curId != 106)
		{
			statsInfoIcon.spriteId = statsInfoIcon.GetSpriteIdByName("Hero6");
			statsInfoIcon.color = new Color(statsInfoIcon.color.r, statsInfoIcon.color.g, statsInfoIcon.color.b, 1);
			statsInfoIcon.scale = new Vector3(0.88f, 0.88f, 0.88f);
			statsInfoTrans.localPosition = new Vector3(-0.515f, statsInfoTrans.localPosition.y, statsInfoTrans.localPosition.z);
			statsInfoTrans.localPosition = new Vector3(statsInfoTrans.localPosition.x, -0.705f, statsInfoTrans.localPosition.z);
			outfitNameRender.enabled = true;
			outfitInfoRender.enabled = true;
			statsInfoRender.enabled = true;
			outfitInfoTrans.localPosition = new Vector3(outfitInfoTrans.localPosition.x, -0.826f, outfitInfoTrans.localPosition.z);
			statsInfo.StopCoroutine("TypeText");
			statsInfo.StartCoroutine("TypeText", 106);
			outfitName.StopCoroutine("TypeText");
			outfitName.StartCoroutine("TypeText", 206);
			outfitInfo.StopCoroutine("TypeText");
			outfitInfo.StartCoroutine("TypeText", 306);
			statsInfo.curId = 106;
			outfitName.curId = 206;
			outfitInfo.curId = 306;
		}
	}
	
	/// <summary>
	/// Outfit 7 version, ids 107, 207 and 307, description at y -0.826.
	/// </summary>
	public virtual void TypeOutfitText7()
	{
		if (statsInfo.curId != 107)
		{
			statsInfoIcon.spriteId = statsInfoIcon.GetSpriteIdByName("Hero7");
			statsInfoIcon.color = new Color(statsInfoIcon.color.r, statsInfoIcon.color.g, statsInfoIcon.color.b, 1);
			statsInfoIcon.scale = new Vector3(0.88f, 0.88f, 0.88f);
			statsInfoTrans.localPosition = new Vector3(-0.515f, statsInfoTrans.localPosition.y, statsInfoTrans.localPosition.z);
			statsInfoTrans.localPosition = new Vector3(statsInfoTrans.localPosition.x, -0.705f, statsInfoTrans.localPosition.z);
			outfitNameRender.enabled = true;
			outfitInfoRender.enabled = true;
			statsInfoRender.enabled = true;
			outfitInfoTrans.localPosition = new Vector3(outfitInfoTrans.localPosition.x, -0.826f, outfitInfoTrans.localPosition.z);
			statsInfo.StopCoroutine("TypeText");
			statsInfo.StartCoroutine("TypeText", 107);
			outfitName.StopCoroutine("TypeText");
			outfitName.StartCoroutine("TypeText", 207);
			outfitInfo.StopCoroutine("TypeText");
			outfitInfo.StartCoroutine("TypeText", 307);
			statsInfo.curId = 107;
			outfitName.curId = 207;
			outfitInfo.curId = 307;
		}
	}
	
	/// <summary>
	/// Outfit 8 version, ids 108, 208 and 308, description at y -0.911.
	/// </summary>
	public virtual void TypeOutfitText8()
	{
		if (statsInfo.curId != 108)
		{
			statsInfoIcon.spriteId = statsInfoIcon.GetSpriteIdByName("Hero8");
			statsInfoIcon.color = new Color(statsInfoIcon.color.r, statsInfoIcon.color.g, statsInfoIcon.color.b, 1);
			statsInfoIcon.scale = new Vector3(0.88f, 0.88f, 0.88f);
			statsInfoTrans.localPosition = new Vector3(-0.515f, statsInfoTrans.localPosition.y, statsInfoTrans.localPosition.z);
			statsInfoTrans.localPosition = new Vector3(statsInfoTrans.localPosition.x, -0.705f, statsInfoTrans.localPosition.z);
			outfitNameRender.enabled = true;
			outfitInfoRender.enabled = true;
			statsInfoRender.enabled = true;
			outfitInfoTrans.localPosition = new Vector3(outfitInfoTrans.localPosition.x, -0.911f, outfitInfoTrans.localPosition.z);
			statsInfo.StopCoroutine("TypeText");
			statsInfo.StartCoroutine("TypeText", 108);
			outfitName.StopCoroutine("TypeText");
			outfitName.StartCoroutine("TypeText", 208);
			outfitInfo.StopCoroutine("TypeText");
			outfitInfo.StartCoroutine("TypeText", 308);
			statsInfo.curId = 108;
			outfitName.curId = 208;
			outfitInfo.curId = 308;
		}
	}
	
	/// <summary>
	/// Outfit 9 version, ids 109, 209 and 309, description at y -0.911.
	/// </summary>
	public virtual void TypeOutfitText9()
	{
		if (statsInfo.curId != 109)
		{
			statsInfoIcon.spriteId = statsInfoIcon.GetSpriteIdByName("Hero9");
			statsInfoIcon.color = new Color(statsInfoIcon.color.r, statsInfoIcon.color.g, statsInfoIcon.color.b, 1);
			statsInfoIcon.scale = new Vector3(0.88f, 0.88f, 0.88f);
			statsInfoTrans.localPosition = new Vector3(-0.515f, statsInfoTrans.localPosition.y, statsInfoTrans.localPosition.z);
			statsInfoTrans.localPosition = new Vector3(statsInfoTrans.localPosition.x, -0.705f, statsInfoTrans.localPosition.z);
			outfitNameRender.enabled = true;
			outfitInfoRender.enabled = true;
			statsInfoRender.enabled = true;
			outfitInfoTrans.localPosition = new Vector3(outfitInfoTrans.localPosition.x, -0.911f, outfitInfoTrans.localPosition.z);
			statsInfo.StopCoroutine("TypeText");
			statsInfo.StartCoroutine("TypeText", 109);
			outfitName.StopCoroutine("TypeText");
			outfitName.StartCoroutine("TypeText", 209);
			outfitInfo.StopCoroutine("TypeText");
			outfitInfo.StartCoroutine("TypeText", 309);
			statsInfo.curId = 109;
			outfitName.curId = 209;
			outfitInfo.curId = 309;
		}
	}
	
	/// <summary>
	/// Outfit 10 version, ids 110, 210 and 310, description at y -0.911.
	/// </summary>
	public virtual void TypeOutfitText10()
	{
		if (statsInfo.curId != 110)
		{
			statsInfoIcon.spriteId = statsInfoIcon.GetSpriteIdByName("Hero10");
			statsInfoIcon.color = new Color(statsInfoIcon.color.r, statsInfoIcon.color.g, statsInfoIcon.color.b, 1);
			statsInfoIcon.scale = new Vector3(0.88f, 0.88f, 0.88f);
			statsInfoTrans.localPosition = new Vector3(-0.515f, statsInfoTrans.localPosition.y, statsInfoTrans.localPosition.z);
			statsInfoTrans.localPosition = new Vector3(statsInfoTrans.localPosition.x, -0.705f, statsInfoTrans.localPosition.z);
			outfitNameRender.enabled = true;
			outfitInfoRender.enabled = true;
			statsInfoRender.enabled = true;
			outfitInfoTrans.localPosition = new Vector3(outfitInfoTrans.localPosition.x, -0.911f, outfitInfoTrans.localPosition.z);
			statsInfo.StopCoroutine("TypeText");
			statsInfo.StartCoroutine("TypeText", 110);
			outfitName.StopCoroutine("TypeText");
			outfitName.StartCoroutine("TypeText", 210);
			outfitInfo.StopCoroutine("TypeText");
			outfitInfo.StartCoroutine("TypeText", 310);
			statsInfo.curId = 110;
			outfitName.curId = 210;
			outfitInfo.curId = 310;
		}
	}
	
	/// <summary>
	/// Outfit 11 version, ids 111, 211 and 311, description at y -0.826.
	/// </summary>
	public virtual void TypeOutfitText11()
	{
		if (statsInfo.curId != 111)
		{
			statsInfoIcon.spriteId = statsInfoIcon.GetSpriteIdByName("Hero11");
			statsInfoIcon.color = new Color(statsInfoIcon.color.r, statsInfoIcon.color.g, statsInfoIcon.color.b, 1);
			statsInfoIcon.scale = new Vector3(0.88f, 0.88f, 0.88f);
			statsInfoTrans.localPosition = new Vector3(-0.515f, statsInfoTrans.localPosition.y, statsInfoTrans.localPosition.z);
			statsInfoTrans.localPosition = new Vector3(statsInfoTrans.localPosition.x, -0.705f, statsInfoTrans.localPosition.z);
			outfitNameRender.enabled = true;
			outfitInfoRender.enabled = true;
			statsInfoRender.enabled = true;
			outfitInfoTrans.localPosition = new Vector3(outfitInfoTrans.localPosition.x, -0.826f, outfitInfoTrans.localPosition.z);
			statsInfo.StopCoroutine("TypeText");
			statsInfo.StartCoroutine("TypeText", 111);
			outfitName.StopCoroutine("TypeText");
			outfitName.StartCoroutine("TypeText", 211);
			outfitInfo.StopCoroutine("TypeText");
			outfitInfo.StartCoroutine("TypeText", 311);
			statsInfo.curId = 111;
			outfitName.curId = 211;
			outfitInfo.curId = 311;
		}
	}
	
	/// <summary>
	/// Outfit 12 version, ids 112, 212 and 312, description at y -0.911.
	/// </summary>
	public virtual void TypeOutfitText12()
	{
		if (statsInfo.curId != 112)
		{
			statsInfoIcon.spriteId = statsInfoIcon.GetSpriteIdByName("Hero12");
			statsInfoIcon.color = new Color(statsInfoIcon.color.r, statsInfoIcon.color.g, statsInfoIcon.color.b, 1);
			statsInfoIcon.scale = new Vector3(0.88f, 0.88f, 0.88f);
			statsInfoTrans.localPosition = new Vector3(-0.515f, statsInfoTrans.localPosition.y, statsInfoTrans.localPosition.z);
			statsInfoTrans.localPosition = new Vector3(statsInfoTrans.localPosition.x, -0.705f, statsInfoTrans.localPosition.z);
			outfitNameRender.enabled = true;
			outfitInfoRender.enabled = true;
			statsInfoRender.enabled = true;
			outfitInfoTrans.localPosition = new Vector3(outfitInfoTrans.localPosition.x, -0.911f, outfitInfoTrans.localPosition.z);
			statsInfo.StopCoroutine("TypeText");
			statsInfo.StartCoroutine("TypeText", 112);
			outfitName.StopCoroutine("TypeText");
			outfitName.StartCoroutine("TypeText", 212);
			outfitInfo.StopCoroutine("TypeText");
			outfitInfo.StartCoroutine("TypeText", 312);
			statsInfo.curId = 112;
			outfitName.curId = 212;
			outfitInfo.curId = 312;
		}
	}
	
	/// <summary>
	/// Recomputes every button, color and the tip badge from the current and baseline values, so it
	/// is safe to repeat after any change. A stat above its baseline gets the color (0, 0.945, 1)
	/// and shows its minus button; otherwise it gets (1, 0.894, 0) and the minus is hidden.
	/// </summary>
	public virtual void UpdateStats()
	{
		if (atkPoint > lastAtkPoint)
		{
			atkPointText.color = new Color(0, 0.945F, 1, 1);
			atkSubRender.enabled = true;
		}
		else
		{
			atkPointText.color = new Color(1, 0.894F, 0, 1);
			atkSubRender.enabled = false;
		}

		if (defPoint > lastDefPoint)
		{
			defPointText.color = new Color(0, 0.945F, 1, 1);
			defSubRender.enabled = true;
		}
		else
		{
			defPointText.color = new Color(1, 0.894F, 0, 1);
			defSubRender.enabled = false;
		}

		if (magicPoint > lastMagicPoint)
		{
			magicPointText.color = new Color(0, 0.945F, 1, 1);
			magicSubRender.enabled = true;
		}
		else
		{
			magicPointText.color = new Color(1, 0.894F, 0, 1);
			magicSubRender.enabled = false;
		}

		if (dexPoint > lastDexPoint)
		{
			dexPointText.color = new Color(0, 0.945F, 1, 1);
			dexSubRender.enabled = true;
		}
		else
		{
			dexPointText.color = new Color(1, 0.894F, 0, 1);
			dexSubRender.enabled = false;
		}

		// With zero points left all four plus buttons and the badge are hidden; otherwise each
		// plus is shown unless its stat has reached 35.
		if (statsPoint > 0)
		{
			if (atkPoint < 35)
				atkAddRender.enabled = true;
			else
				atkAddRender.enabled = false;
			if (defPoint < 35)
				defAddRender.enabled = true;
			else
				defAddRender.enabled = false;
			if (magicPoint < 35)
				magicAddRender.enabled = true;
			else
				magicAddRender.enabled = false;
			if (dexPoint < 35)
				dexAddRender.enabled = true;
			else
				dexAddRender.enabled = false;
			tipRender.enabled = true;
			tipTextRender.enabled = true;
			tipText.text = statsPoint.ToString();
		}
		else
		{
			atkAddRender.enabled = false;
			defAddRender.enabled = false;
			magicAddRender.enabled = false;
			dexAddRender.enabled = false;
			tipRender.enabled = false;
			tipTextRender.enabled = false;
			// The badge text is updated even while hidden, so it already holds the pool count when
			// shown again.
			tipText.text = statsPoint.ToString();
		}

		// Chained here so every stat change also refreshes the shared badge.
		TipNewText();
	}
	
	/// <summary>
	/// Commits pending changes. Order matters: the outfit and stat comparisons against the last*
	/// values run before those baselines are overwritten, or no effects would play; UpdateStats
	/// then runs with current equal to baseline, hiding every minus button and restoring the
	/// unraised color.
	/// </summary>
	public virtual void SaveStats()
	{
		// An unchanged outfit skips saving "Outfit" and the check and star effects.
		if (lastOutfitIndex != outfitIndex)
		{
			lastOutfitIndex = outfitIndex;
			ES2.Save(outfitIndex, "Outfit");
			CheckMark();
			// Star effect at the selected outfit's button with the same index-to-button mapping as
			// CheckMark; index 3, a negative index or anything above 12 plays nothing.
			if (outfitIndex == 0)
			{
				StarEfx_Outfit(outfitButton1Trans.position);
			}
			else if (outfitIndex == 1)
			{
				StarEfx_Outfit(outfitButton2Trans.position);
			}
			else if (outfitIndex == 2)
			{
				StarEfx_Outfit(outfitButton3Trans.position);
			}
			else if (outfitIndex == 4)
			{
				StarEfx_Outfit(outfitButton4Trans.position);
			}
			else if (outfitIndex == 5)
			{
				StarEfx_Outfit(outfitButton5Trans.position);
			}
			else if (outfitIndex == 6)
			{
				StarEfx_Outfit(outfitButton6Trans.position);
			}
			else if (outfitIndex == 7)
			{
				StarEfx_Outfit(outfitButton7Trans.position);
			}
			else if (outfitIndex == 8)
			{
				StarEfx_Outfit(outfitButton8Trans.position);
			}
			else if (outfitIndex == 9)
			{
				StarEfx_Outfit(outfitButton9Trans.position);
			}
			else if (outfitIndex == 10)
			{
				StarEfx_Outfit(outfitButton12Trans.position);
			}
			else if (outfitIndex == 11)
			{
				StarEfx_Outfit(outfitButton11Trans.position);
			}
			else if (outfitIndex == 12)
			{
				StarEfx_Outfit(outfitButton10Trans.position);
			}
		}

		// Each raised stat bounces and asks MapLogic for its own star effect; an unraised stat
		// gets neither.
		if (atkPoint > lastAtkPoint)
		{
			atkPointAnim.Play("StatsPointBounce");
			mapLogic.StatsStarEfx_Atk();
		}

		if (defPoint > lastDefPoint)
		{
			defPointAnim.Play("StatsPointBounce");
			mapLogic.StatsStarEfx_Def();
		}

		if (magicPoint > lastMagicPoint)
		{
			magicPointAnim.Play("StatsPointBounce");
			mapLogic.StatsStarEfx_Magic();
		}

		if (dexPoint > lastDexPoint)
		{
			dexPointAnim.Play("StatsPointBounce");
			mapLogic.StatsStarEfx_Dex();
		}

		lastAtkPoint = atkPoint;
		lastDefPoint = defPoint;
		lastMagicPoint = magicPoint;
		lastDexPoint = dexPoint;
		UpdateStats();
		// All five values are saved even when unchanged.
		ES2.Save(statsPoint, "StatsPoint");
		ES2.Save(atkPoint, "AtkPoint");
		ES2.Save(defPoint, "DefPoint");
		ES2.Save(magicPoint, "MagicPoint");
		ES2.Save(dexPoint, "DexPoint");
		// Same 15 * defPoint + 100 formula as Awake and Reset.
		int _hp = 15 * defPoint + 100;
		ES2.Save(_hp, "Hp");
	}
	
	/// <summary>
	/// When the highlight is visible, fades it out over 0.1 seconds: iTween interpolates from 1 to
	/// 0 and calls UpdateSelectAlpha with each value. iTween.Stop on this object first cancels any
	/// tween still running on it, so two fades don't fight over the alpha. firstSelect ends up true
	/// in every case.
	/// </summary>
	public virtual void SelectFade()
	{
		if (selectSprite.color.a > 0)
		{
			selectAnim.Stop("SelectShake");
			selectAnim.Stop("SelectFade");
			selectAnim.Play("SelectFade");
			iTween.Stop(this.gameObject);
			iTween.ValueTo(this.gameObject, new Hashtable { { "from", 1 }, { "to", 0 }, { "time", 0.1F }, { "onupdate", "UpdateSelectAlpha" }, { "easetype", iTween.EaseType.linear } });
		}

		if (!firstSelect)
			firstSelect = true;
	}
	
	/// <summary>
	/// Target of iTween's onupdate: sets only the alpha, keeping the sprite's color.
	/// </summary>
	public virtual void UpdateSelectAlpha(float alpha)
	{
		selectSprite.color = new Color(selectSprite.color.r, selectSprite.color.g, selectSprite.color.b, alpha);
	}
	
	/// <summary>
	/// Shows and animates the shared badge while at least one of the eleven outfit badges is
	/// enabled, otherwise stops the clip and hides it.
	/// </summary>
	public virtual void TipNewText()
	{
		if (newTextRender_O2.enabled || newTextRender_O3.enabled || newTextRender_O4.enabled || newTextRender_O5.enabled || newTextRender_O6.enabled || newTextRender_O7.enabled || newTextRender_O8.enabled || newTextRender_O9.enabled || newTextRender_O10.enabled || newTextRender_O11.enabled || newTextRender_O12.enabled)
		{
			newTextAnim.Play("StatsNewAnim");
			newTextRender.enabled = true;
		}
		else
		{
			newTextAnim.Stop("StatsNewAnim");
			newTextRender.enabled = false;
		}
	}
	
	/// <summary>
	/// Replays CheckShake and moves the check mark onto the selected outfit's button, copying the
	/// button's world x and y but keeping the mark's own z. An index with no branch leaves the mark
	/// where it was but still plays the clip.
	/// </summary>
	public virtual void CheckMark()
	{
		checkAnim.Stop("CheckShake");
		checkAnim.Play("CheckShake");
		if (outfitIndex == 0)
		{
			checkTrans.position = new Vector3(outfitButton1Trans.position.x, checkTrans.position.y, checkTrans.position.z);
			checkTrans.position = new Vector3(checkTrans.position.x, outfitButton1Trans.position.y, checkTrans.position.z);
		}

		if (outfitIndex == 1)
		{
			checkTrans.position = new Vector3(outfitButton2Trans.position.x, checkTrans.position.y, checkTrans.position.z);
			checkTrans.position = new Vector3(checkTrans.position.x, outfitButton2Trans.position.y, checkTrans.position.z);
		}

		if (outfitIndex == 2)
		{
			checkTrans.position = new Vector3(outfitButton3Trans.position.x, checkTrans.position.y, checkTrans.position.z);
			checkTrans.position = new Vector3(checkTrans.position.x, outfitButton3Trans.position.y, checkTrans.position.z);
		}

		if (outfitIndex == 4)
		{
			checkTrans.position = new Vector3(outfitButton4Trans.position.x, checkTrans.position.y, checkTrans.position.z);
			checkTrans.position = new Vector3(checkTrans.position.x, outfitButton4Trans.position.y, checkTrans.position.z);
		}

		if (outfitIndex == 5)
		{
			checkTrans.position = new Vector3(outfitButton5Trans.position.x, checkTrans.position.y, checkTrans.position.z);
			checkTrans.position = new Vector3(checkTrans.position.x, outfitButton5Trans.position.y, checkTrans.position.z);
		}

		if (outfitIndex == 6)
		{
			checkTrans.position = new Vector3(outfitButton6Trans.position.x, checkTrans.position.y, checkTrans.position.z);
			checkTrans.position = new Vector3(checkTrans.position.x, outfitButton6Trans.position.y, checkTrans.position.z);
		}

		if (outfitIndex == 7)
		{
			checkTrans.position = new Vector3(outfitButton7Trans.position.x, checkTrans.position.y, checkTrans.position.z);
			checkTrans.position = new Vector3(checkTrans.position.x, outfitButton7Trans.position.y, checkTrans.position.z);
		}

		if (outfitIndex == 8)
		{
			checkTrans.position = new Vector3(outfitButton8Trans.position.x, checkTrans.position.y, checkTrans.position.z);
			checkTrans.position = new Vector3(checkTrans.position.x, outfitButton8Trans.position.y, checkTrans.position.z);
		}

		if (outfitIndex == 9)
		{
			checkTrans.position = new Vector3(outfitButton9Trans.position.x, checkTrans.position.y, checkTrans.position.z);
			checkTrans.position = new Vector3(checkTrans.position.x, outfitButton9Trans.position.y, checkTrans.position.z);
		}

		if (outfitIndex == 10)
		{
			checkTrans.position = new Vector3(outfitButton12Trans.position.x, checkTrans.position.y, checkTrans.position.z);
			checkTrans.position = new Vector3(checkTrans.position.x, outfitButton12Trans.position.y, checkTrans.position.z);
		}

		if (outfitIndex == 11)
		{
			checkTrans.position = new Vector3(outfitButton11Trans.position.x, checkTrans.position.y, checkTrans.position.z);
			checkTrans.position = new Vector3(checkTrans.position.x, outfitButton11Trans.position.y, checkTrans.position.z);
		}

		if (outfitIndex == 12)
		{
			checkTrans.position = new Vector3(outfitButton10Trans.position.x, checkTrans.position.y, checkTrans.position.z);
			checkTrans.position = new Vector3(checkTrans.position.x, outfitButton10Trans.position.y, checkTrans.position.z);
		}
	}
	
	/// <summary>
	/// Spawns ten StarEfx instances from GamePool at the same point, offset 0.1 toward negative z,
	/// with no rotation.
	/// </summary>
	public virtual void StarEfx_Outfit(Vector3 pos)
	{
		for (int i = 0; i < 10; i++)
			starInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(starPrefab, pos + new Vector3(0, 0, -0.1f), Quaternion.Euler(0, 0, 0));
	}
	
	/// <summary>
	/// Refunds every allocation: all four stats and their baselines become 0 and the pool becomes
	/// playerLevel * 2, for example 6 at level 3. Unlike the Add/Sub methods it saves at once and
	/// cannot be undone with Sub, since the baselines are zero too. The outfit is not touched.
	/// </summary>
	public virtual void Reset()
	{
		atkPoint = 0;
		defPoint = 0;
		magicPoint = 0;
		dexPoint = 0;
		lastAtkPoint = atkPoint;
		lastDefPoint = defPoint;
		lastMagicPoint = magicPoint;
		lastDexPoint = dexPoint;
		statsPoint = playerLevel * 2;
		statsPointText.text = statsPoint.ToString();
		atkPointText.text = (5 + atkPoint).ToString();
		// These read the baselines, which were just set equal to the zeroed stats, so each text
		// shows 5.
		defPointText.text = (5 + lastDefPoint).ToString();
		magicPointText.text = (5 + lastMagicPoint).ToString();
		dexPointText.text = (5 + lastDexPoint).ToString();
		atkPointAnim.Play("StatsPointBounce");
		defPointAnim.Play("StatsPointBounce");
		magicPointAnim.Play("StatsPointBounce");
		dexPointAnim.Play("StatsPointBounce");
		ES2.Save(statsPoint, "StatsPoint");
		ES2.Save(atkPoint, "AtkPoint");
		ES2.Save(defPoint, "DefPoint");
		ES2.Save(magicPoint, "MagicPoint");
		ES2.Save(dexPoint, "DexPoint");
		// Runs after the baselines are zeroed, so no minus button shows and every plus shows when
		// the refunded pool is above zero.
		UpdateStats();
		mapLogic.StatsStarEfx_Reset();
		// With defense at 0 this always saves Hp 100.
		int _hp = 15 * defPoint + 100;
		ES2.Save(_hp, "Hp");
	}
	
	public virtual void ResetPanel()
	{
	}
	
	public virtual void Main()
	{
	}
	
	public Map_StatsRoot()
	{
	}
}

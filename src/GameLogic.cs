using System;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// The stage's game logic, beside the StageNNFlow on the stage's root object tagged "GameLogic".
/// It reads the settings the map saved, holds the wave counters and the slots the enemies, friends
/// and bonus labels register in, gives the attack turn to one enemy at a time, counts the combo,
/// and shows the flashes, hints, tutorials and the dead panel. The flows read outfit in their own
/// Awake, so this component must wake before the flow beside it.
/// </summary>
[Serializable]
public class GameLogic : MonoBehaviour
{
	//Settings
	public int outfit;
	public int musicTrigger = 1;
	public int sfxTrigger = 1;
	public int getSkillIndex = 1;
	public string skillType = "Fire";
	public int skill09Lv;
	public int skill13Lv;
	public string screenRatio = "16/9";

	//Stage
	public string stageName = "";
	public int difficulty = 1;
	public bool canDialog = true;
	public bool canDropWeapons = true;
	public int[] enemyWeapons = new int[] { 1 };
	public bool controllerConnected;
	public bool footPrint;
	public bool spawnShadow;
	public bool terrain;
	public float bgLoopSpeed;
	public int lv_Charge = 2;
	public int lv_Whirl = 4;
	public int lv_Super = 6;

	//Player
	public float criRate;
	public int burnPower;
	public float stealRate;
	public float stealRateOutfit = 0.2f;
	public int stealNum = 3;
	public bool snap;
	public float snapTime;

	//Trophy conditions
	public bool usedProps;
	public bool usedHealth;
	public bool getHurt;
	public int hurtCount;
	public int dropWeaponsNum;

	//Counters and slots
	public int enemyCount;
	public int totleCount;
	public int killCount;
	public int enemyCountAdd;
	public int totleCountAdd;
	public int killCountAdd;
	public int enemyCountBig;
	public int totleCountBig;
	public int killCountBig;
	public int friendCount;
	// Runtime slots: the enemies, FriendCtrl and HitsBonusText put themselves in and take
	// themselves out, so they are not scene data.
	[NonSerialized] public GameObject[] enemys = new GameObject[5];
	[NonSerialized] public GameObject[] enemysSub = new GameObject[10];
	[NonSerialized] public GameObject[] enemysBig = new GameObject[5];
	[NonSerialized] public FriendCtrl[] friends = new FriendCtrl[5];
	[NonSerialized] public HitsBonusText[] hitBonus = new HitsBonusText[4];

	//Combo
	private int hits;
	private float hitDur = 2;
	public tk2dTextMesh hitsText;
	private float hitTime;

	//Attack turn
	private GameObject attacker;
	private GameObject attackerBig;

	//Scene
	public Animation flashAnim;
	public GameObject deadPanelObj;
	public GameObject switchButtonObj;
	public GameObject tutorial02Obj;
	public GameObject tutorial03Obj;
	public GameObject superTutorialObj;
	public GameObject iceTutorialObj;
	public GameObject electricTutorialObj;
	public GameObject outfitTutorialObj;
	private Transform trophyHintInstance;
	private Transform levelHintInstance;

	public virtual void Awake()
	{
		// A missing key means the default outfit, and music and sound on, as on the map.
		if (ES2.Exists("Outfit"))
			outfit = ES2.Load<int>("Outfit");
		else
			outfit = 0;

		if (ES2.Exists("Music"))
			musicTrigger = ES2.Load<int>("Music");
		else
			musicTrigger = 1;

		if (ES2.Exists("SFX"))
			sfxTrigger = ES2.Load<int>("SFX");
		else
			sfxTrigger = 1;

		if (ES2.Exists("GetSkillIndex"))
			getSkillIndex = ES2.Load<int>("GetSkillIndex");
		else
			getSkillIndex = 1;

		if (ES2.Exists("Skill09Lv"))
			skill09Lv = ES2.Load<int>("Skill09Lv");
		else
			skill09Lv = 0;

		if (ES2.Exists("Skill13Lv"))
			skill13Lv = ES2.Load<int>("Skill13Lv");
		else
			skill13Lv = 0;

		// Each level of the coin skill raises the chance that a hit drops extra coins.
		stealRate = skill09Lv * 0.1f;

		// The screen aspect is width over height; each ratio takes the nearest of the four layouts.
		float scale = (float)Screen.width / (float)Screen.height;
		if (scale < 1.42f)
			screenRatio = "4/3";
		else if (scale < 1.64f)
			screenRatio = "3/2";
		else if (scale < 1.9f)
			screenRatio = "16/9";
		else
			screenRatio = "19.5/9";
	}

	public virtual void Start()
	{
		SwitchButtonRefresh();
	}

	/// <summary>
	/// An attack turn whose holder has left the slots (dead, despawned, or given up) passes on, so
	/// one small and one big enemy attack while any is listed. The sub slots (ghosts) take the
	/// turn only while no small enemy is listed.
	/// </summary>
	public virtual void Update()
	{
		if (!Listed(attacker, Turns()))
			Select();
		if (!Listed(attackerBig, enemysBig))
			SelectBig();
	}

	//Combo
	/// <summary>
	/// Started by name on every counted hit, after stopping the running one: it adds num to the
	/// combo and restarts its timer. The combo ends when hitDur passes without a hit.
	/// </summary>
	public virtual IEnumerator HitIncrease(int num)
	{
		hits += num;
		hitsText.text = hits.ToString();
		hitTime = hitDur;
		while (hitTime > 0)
		{
			hitTime -= Time.deltaTime;
			yield return null;
		}
		hits = 0;
		hitsText.text = "";
	}

	/// <summary>
	/// A blocked or uncounted hit keeps the running combo alive without adding to it.
	/// </summary>
	public virtual IEnumerator HitTimeIncrease()
	{
		hitTime = hitDur;
		yield break;
	}

	/// <summary>
	/// The player was hurt: the combo is lost.
	/// </summary>
	public virtual IEnumerator RestoreHit()
	{
		StopCoroutine("HitIncrease");
		hitTime = 0;
		hits = 0;
		hitsText.text = "";
		yield break;
	}

	//Enemies
	/// <summary>
	/// Gives the attack turn to a random listed enemy, which then gets "AtkStart".
	/// </summary>
	public virtual void Select()
	{
		attacker = Pick(Turns());
		if (attacker != null)
			attacker.SendMessage("AtkStart", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void SelectBig()
	{
		attackerBig = Pick(enemysBig);
		if (attackerBig != null)
			attackerBig.SendMessage("AtkStart", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// The boss is beaten: every enemy still listed is knocked down dead.
	/// </summary>
	public virtual void ClearEnemy()
	{
		SendToAll(enemys, "ProcessHpAir", 9999);
		SendToAll(enemysBig, "ProcessHpAir", 9999);
	}

	public virtual void ClearEnemySub()
	{
		SendToAll(enemysSub, "ProcessHpAir", 9999);
	}

	public virtual void EnemyLaugh()
	{
		SendToAll(enemys, "Laugh", null);
		SendToAll(enemysBig, "Laugh", null);
	}

	/// <summary>
	/// One enemy is about to roar: every listed enemy starts its roar wait again, so no other one
	/// roars with it.
	/// </summary>
	public virtual void EnemyRoarRecover()
	{
		SendToAll(enemys, "RoarRecover", null);
		SendToAll(enemysBig, "RoarRecover", null);
	}

	/// <summary>
	/// The floor gave way: every enemy lands on the ground below (y -2) from now on.
	/// </summary>
	public virtual void EnemyFall()
	{
		SendToAll(enemys, "FallGround", null);
		SendToAll(enemysSub, "FallGround", null);
		SendToAll(enemysBig, "FallGround", null);
	}

	public virtual void KillCountAdd()
	{
		killCount++;
	}

	public virtual void KillCountBigAdd()
	{
		killCountBig++;
	}

	public virtual void KillCountAddAdd()
	{
		killCountAdd++;
	}

	private bool Listed(GameObject obj, GameObject[] slots)
	{
		if (obj == null)
			return false;
		for (int i = 0; i < slots.Length; i++)
			if (slots[i] == obj)
				return true;
		return false;
	}

	private GameObject[] Turns()
	{
		return Count(enemys) > 0 ? enemys : enemysSub;
	}

	private GameObject Pick(GameObject[] slots)
	{
		int n = Count(slots);
		if (n == 0)
			return null;
		int pick = Random.Range(0, n);
		for (int i = 0; i < slots.Length; i++)
			if (slots[i] != null && pick-- == 0)
				return slots[i];
		return null;
	}

	private int Count(GameObject[] slots)
	{
		int n = 0;
		for (int i = 0; i < slots.Length; i++)
			if (slots[i] != null)
				n++;
		return n;
	}

	private void SendToAll(GameObject[] slots, string message, object value)
	{
		// The list is copied first, since a receiver may leave its slot at once.
		GameObject[] targets = (GameObject[])slots.Clone();
		for (int i = 0; i < targets.Length; i++)
		{
			if (targets[i] == null)
				continue;
			if (value == null)
				targets[i].SendMessage(message, SendMessageOptions.DontRequireReceiver);
			else
				targets[i].SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
		}
	}

	//Skill
	/// <summary>
	/// Makes the spell family the one of skill index 1 (fire), 2 (ice) or 3 (electric).
	/// </summary>
	public virtual void SwitchSkillTypeOnce(int index)
	{
		if (index == 1)
			skillType = "Fire";
		else if (index == 2)
			skillType = "Ice";
		else if (index == 3)
			skillType = "Electric";
	}

	/// <summary>
	/// The switch button's tap (the scene wires its click to this): the next learned spell family,
	/// back to fire after the last one learned (getSkillIndex).
	/// </summary>
	public virtual void SwitchSkillType()
	{
		int index = skillType == "Ice" ? 2 : skillType == "Electric" ? 3 : 1;
		SwitchSkillTypeOnce(index < getSkillIndex ? index + 1 : 1);
	}

	/// <summary>
	/// The switch button is shown once a second magic treasure has been found.
	/// </summary>
	public virtual void SwitchButtonRefresh()
	{
		switchButtonObj.SetActiveRecursively(getSkillIndex > 1);
	}

	//Level hints
	public virtual IEnumerator ChargeLevelHint()
	{
		return LevelHint("Charge", 0);
	}

	public virtual IEnumerator WhirlLevelHint()
	{
		return LevelHint("Whirl", 0);
	}

	public virtual IEnumerator SuperLevelHint()
	{
		return LevelHint("Super", 0);
	}

	public virtual IEnumerator IceSkillHint()
	{
		return LevelHint("Ice", 0);
	}

	public virtual IEnumerator ElectricSkillHint()
	{
		return LevelHint("Electric", 0);
	}

	public virtual void OutfitHint(int o)
	{
		StartCoroutine(LevelHint("Outfit", o));
	}

	/// <summary>
	/// The banner holds the game still until it is tapped away (HideLevelHint); it plays on real
	/// time meanwhile.
	/// </summary>
	private IEnumerator LevelHint(string kind, int o)
	{
		if (levelHintInstance != null)
			Destroy(levelHintInstance.gameObject);
		GameObject levelHintObj = (GameObject)Resources.Load("Tutorial/LevelHint");
		levelHintInstance = (Transform)Instantiate(levelHintObj.GetComponent<Transform>());
		if (kind == "Outfit")
			levelHintInstance.gameObject.SendMessage(kind, o, SendMessageOptions.DontRequireReceiver);
		else
			levelHintInstance.gameObject.SendMessage(kind, SendMessageOptions.DontRequireReceiver);
		Time.timeScale = 0;
		yield break;
	}

	public virtual void HideLevelHint()
	{
		if (levelHintInstance != null)
			Destroy(levelHintInstance.gameObject);
		levelHintInstance = null;
		Time.timeScale = 1;
	}

	//Tutorials
	public virtual void ShowTutorial02()
	{
		tutorial02Obj.SetActiveRecursively(true);
	}

	public virtual void ShowTutorial03()
	{
		tutorial03Obj.SetActiveRecursively(true);
	}

	public virtual void ShowSuperTutorial()
	{
		superTutorialObj.SetActiveRecursively(true);
	}

	public virtual void ShowIceTutorial()
	{
		iceTutorialObj.SetActiveRecursively(true);
	}

	public virtual void ShowElectricTutorial()
	{
		electricTutorialObj.SetActiveRecursively(true);
	}

	public virtual void ShowOutfitTutorial()
	{
		outfitTutorialObj.SetActiveRecursively(true);
	}

	//Trophy
	public virtual IEnumerator TrophyHint(int index)
	{
		GameObject trophyHintObj = (GameObject)Resources.Load("Tutorial/TrophyHint");
		trophyHintInstance = (Transform)Instantiate(trophyHintObj.GetComponent<Transform>());
		trophyHintInstance.gameObject.SendMessage("ChangeTrophy", index, SendMessageOptions.DontRequireReceiver);

		// On a 4:3 screen the hint is scaled down as on the map.
		if (screenRatio == "4/3") trophyHintInstance.localScale = new Vector3(0.7474f, 0.7474f, 0.7474f);
		else trophyHintInstance.localScale = new Vector3(1.0f, 1.0f, 1.0f);

		yield return new WaitForSeconds(5);

		Destroy(trophyHintInstance.gameObject);
	}

	/// <summary>
	/// Only one hint shows at a time: a new one replaces the last and its 5 s timer.
	/// </summary>
	public virtual void ShowTrophyHint(int index)
	{
		if (trophyHintInstance != null) Destroy(trophyHintInstance.gameObject);
		StopCoroutine("TrophyHint");
		StartCoroutine("TrophyHint", index);
	}

	//Dead
	/// <summary>
	/// The player lies dead: the dead panel comes up and checks whether the relive button may
	/// be used.
	/// </summary>
	public virtual void ShowDeadPanel()
	{
		deadPanelObj.SetActiveRecursively(true);
		deadPanelObj.SendMessage("Check", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void BgLoopStop()
	{
		bgLoopSpeed = 0;
	}

	//Flash
	public virtual void ScreenFlash01()
	{
		Flash("ScreenFlash01");
	}

	public virtual void ScreenFlash03()
	{
		Flash("ScreenFlash03");
	}

	public virtual void ScreenFlash04()
	{
		Flash("ScreenFlash04");
	}

	public virtual void ScreenFlash05()
	{
		Flash("ScreenFlash05");
	}

	public virtual void ScreenFlash06()
	{
		Flash("ScreenFlash06");
	}

	public virtual void ScreenFlash07()
	{
		Flash("ScreenFlash07");
	}

	public virtual void ScreenFlash08()
	{
		Flash("ScreenFlash08");
	}

	public virtual void DeadFlash()
	{
		Flash("DeadFlash");
	}

	private void Flash(string clip)
	{
		flashAnim.Stop(clip);
		flashAnim.Play(clip);
	}
}

using UnityEngine;

/// <summary>
/// The stage's item bar (tag "ItemPanel"): how many of each item the player carries. The shop
/// panel reads the counts against the carry limits; swimMode is set by the swimming stages.
/// The counts go with the player from stage to stage in the save, as his money does. A tap on a
/// potion's slot (the scene wires its click to UseHealthPotion, UseMagicPotion or
/// UsePowerPotion) uses one on the hero; an empty slot does nothing.
/// </summary>
[System.Serializable]
public class ItemPanel : MonoBehaviour
{
	public bool swimMode;
	public int healthPotionNum;
	public int magicPotionNum;
	public int speedPotionNum;
	public int bombNum;
	public int phoenixFeatherNum;
	// The hp a health potion gives.
	public int healthPotionHp = 50;

	public virtual void Awake()
	{
		if (ES2.Exists("HealthPotionNum")) healthPotionNum = ES2.Load<int>("HealthPotionNum");
		if (ES2.Exists("MagicPotionNum")) magicPotionNum = ES2.Load<int>("MagicPotionNum");
		if (ES2.Exists("SpeedPotionNum")) speedPotionNum = ES2.Load<int>("SpeedPotionNum");
		if (ES2.Exists("BombNum")) bombNum = ES2.Load<int>("BombNum");
		if (ES2.Exists("PhoenixFeatherNum")) phoenixFeatherNum = ES2.Load<int>("PhoenixFeatherNum");
	}

	public virtual void OnDestroy()
	{
		ES2.Save<int>(healthPotionNum, "HealthPotionNum");
		ES2.Save<int>(magicPotionNum, "MagicPotionNum");
		ES2.Save<int>(speedPotionNum, "SpeedPotionNum");
		ES2.Save<int>(bombNum, "BombNum");
		ES2.Save<int>(phoenixFeatherNum, "PhoenixFeatherNum");
	}

	public virtual void UseHealthPotion()
	{
		if (healthPotionNum <= 0) return;
		healthPotionNum--;
		Player().HealthPotion(healthPotionHp);
	}

	public virtual void UseMagicPotion()
	{
		if (magicPotionNum <= 0) return;
		magicPotionNum--;
		Player().MagicPotion();
	}

	public virtual void UsePowerPotion()
	{
		if (speedPotionNum <= 0) return;
		speedPotionNum--;
		Player().PowerPotion();
	}

	private PlayerCtrl_Touch Player()
	{
		return (PlayerCtrl_Touch)GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCtrl_Touch));
	}
}

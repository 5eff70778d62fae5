/*
 * Holds static per-level enemy stats, five fields for each of the levels 1 to 15, with no methods.
 * EnemyCtrl.Difficulty picks the group that matches gameLogic.difficulty and passes its Hp, Power
 * and AtkInterval to SetAttr. A difficulty outside 1 to 15 matches no case and leaves the enemy's
 * stats as they were. The fields are static and not readonly, so a change at run time reaches
 * every enemy spawned after it.
 */
using System;

// The enemies' stats by difficulty level (GameLogic.difficulty, 1 to 15), read by each enemy's
// Difficulty() when it is spawned. Every member is static, as in WeaponsAttr. Power and Hp go into
// int atk and hp and rise with the level; Dash, Jump and AtkInterval are the base waits in seconds
// between dashes, jump attacks and attacks, and shorten as the level rises.
[Serializable]
public class EnemyAttr
{
	/// <summary>
	/// SetAttr draws atk with the integer Random.Range(power - 1, power + 1), whose upper bound is
	/// excluded, so a level 1 enemy hits for 2 or 3, never 4.
	/// </summary>
	public static int enemy_Power_Lv1 = 3;
	/// <summary>
	/// Becomes both hp and maxHp on each spawn.
	/// </summary>
	public static int enemy_Hp_Lv1 = 60;
	public static float enemy_Dash_Lv1 = 6.0f;
	public static float enemy_Jump_Lv1 = 10.0f;
	/// <summary>
	/// SetAttr draws the wait from this value up to half a second more, so a level 1 enemy waits
	/// 1.5 to 2.0 s between swings.
	/// </summary>
	public static float enemy_AtkInterval_Lv1 = 1.50f;

	/// <summary>
	/// Each level adds 1 power and 20 hp and takes 0.2 s off Dash, 0.3 s off Jump and 0.05 s off
	/// AtkInterval; level 2 gives 4, 80, 5.8, 9.7 and 1.45.
	/// </summary>
	public static int enemy_Power_Lv2 = 4;
	public static int enemy_Hp_Lv2 = 80;
	public static float enemy_Dash_Lv2 = 5.8f;
	public static float enemy_Jump_Lv2 = 9.7f;
	public static float enemy_AtkInterval_Lv2 = 1.45f;

	public static int enemy_Power_Lv3 = 5;
	public static int enemy_Hp_Lv3 = 100;
	public static float enemy_Dash_Lv3 = 5.6f;
	public static float enemy_Jump_Lv3 = 9.4f;
	public static float enemy_AtkInterval_Lv3 = 1.40f;

	public static int enemy_Power_Lv4 = 6;
	public static int enemy_Hp_Lv4 = 120;
	public static float enemy_Dash_Lv4 = 5.4f;
	public static float enemy_Jump_Lv4 = 9.1f;
	public static float enemy_AtkInterval_Lv4 = 1.35f;

	public static int enemy_Power_Lv5 = 7;
	public static int enemy_Hp_Lv5 = 140;
	public static float enemy_Dash_Lv5 = 5.2f;
	public static float enemy_Jump_Lv5 = 8.8f;
	public static float enemy_AtkInterval_Lv5 = 1.30f;

	public static int enemy_Power_Lv6 = 8;
	public static int enemy_Hp_Lv6 = 160;
	public static float enemy_Dash_Lv6 = 5.0f;
	public static float enemy_Jump_Lv6 = 8.5f;
	public static float enemy_AtkInterval_Lv6 = 1.25f;

	public static int enemy_Power_Lv7 = 9;
	public static int enemy_Hp_Lv7 = 180;
	public static float enemy_Dash_Lv7 = 4.8f;
	public static float enemy_Jump_Lv7 = 8.2f;
	public static float enemy_AtkInterval_Lv7 = 1.20f;

	public static int enemy_Power_Lv8 = 10;
	public static int enemy_Hp_Lv8 = 200;
	public static float enemy_Dash_Lv8 = 4.6f;
	public static float enemy_Jump_Lv8 = 7.9f;
	public static float enemy_AtkInterval_Lv8 = 1.15f;

	public static int enemy_Power_Lv9 = 11;
	public static int enemy_Hp_Lv9 = 220;
	public static float enemy_Dash_Lv9 = 4.4f;
	public static float enemy_Jump_Lv9 = 7.6f;
	public static float enemy_AtkInterval_Lv9 = 1.10f;

	public static int enemy_Power_Lv10 = 12;
	public static int enemy_Hp_Lv10 = 240;
	public static float enemy_Dash_Lv10 = 4.2f;
	public static float enemy_Jump_Lv10 = 7.3f;
	public static float enemy_AtkInterval_Lv10 = 1.05f;

	public static int enemy_Power_Lv11 = 13;
	public static int enemy_Hp_Lv11 = 260;
	public static float enemy_Dash_Lv11 = 4.0f;
	public static float enemy_Jump_Lv11 = 7.0f;
	public static float enemy_AtkInterval_Lv11 = 1.00f;

	public static int enemy_Power_Lv12 = 14;
	public static int enemy_Hp_Lv12 = 280;
	public static float enemy_Dash_Lv12 = 3.8f;
	public static float enemy_Jump_Lv12 = 6.7f;
	public static float enemy_AtkInterval_Lv12 = 0.95f;

	public static int enemy_Power_Lv13 = 15;
	public static int enemy_Hp_Lv13 = 300;
	public static float enemy_Dash_Lv13 = 3.6f;
	public static float enemy_Jump_Lv13 = 6.4f;
	public static float enemy_AtkInterval_Lv13 = 0.90f;

	public static int enemy_Power_Lv14 = 16;
	public static int enemy_Hp_Lv14 = 320;
	public static float enemy_Dash_Lv14 = 3.4f;
	public static float enemy_Jump_Lv14 = 6.1f;
	public static float enemy_AtkInterval_Lv14 = 0.85f;

	public static int enemy_Power_Lv15 = 17;
	public static int enemy_Hp_Lv15 = 340;
	public static float enemy_Dash_Lv15 = 3.2f;
	public static float enemy_Jump_Lv15 = 5.8f;
	/// <summary>
	/// At the top level an enemy has atk 16 or 17, 340 hp, and 0.8 to 1.3 s between attacks.
	/// </summary>
	public static float enemy_AtkInterval_Lv15 = 0.80f;
}

using System;

// The hero's skill tables, read by Map_TrainSkillButton_tk2d.SetSkillAttr. Every member is static,
// as in WeaponsAttr. skillNNAttr holds the level points that each next level of a skill costs (its
// length is the skill's top level, 3); skillNNNeedLv holds the player level that each next level
// needs (skills 13 to 15 are unlocked by the story instead).
[Serializable]
public class Cha01SkillAttr
{
	public static int[] skill01Attr = new int[] { 1, 2, 3 };
	public static int[] skill02Attr = new int[] { 1, 2, 3 };
	public static int[] skill03Attr = new int[] { 1, 2, 3 };
	public static int[] skill04Attr = new int[] { 1, 2, 3 };
	public static int[] skill05Attr = new int[] { 2, 3, 4 };
	public static int[] skill06Attr = new int[] { 2, 3, 4 };
	public static int[] skill07Attr = new int[] { 2, 3, 4 };
	public static int[] skill08Attr = new int[] { 2, 3, 4 };
	public static int[] skill09Attr = new int[] { 3, 4, 5 };
	public static int[] skill10Attr = new int[] { 3, 4, 5 };
	public static int[] skill11Attr = new int[] { 3, 4, 5 };
	public static int[] skill12Attr = new int[] { 3, 4, 5 };
	public static int[] skill13Attr = new int[] { 2, 3, 4 };
	public static int[] skill14Attr = new int[] { 3, 4, 5 };
	public static int[] skill15Attr = new int[] { 4, 5, 6 };

	public static int[] skill01NeedLv = new int[] { 1, 5, 10 };
	public static int[] skill02NeedLv = new int[] { 2, 6, 12 };
	public static int[] skill03NeedLv = new int[] { 3, 8, 14 };
	public static int[] skill04NeedLv = new int[] { 4, 10, 16 };
	public static int[] skill05NeedLv = new int[] { 6, 12, 18 };
	public static int[] skill06NeedLv = new int[] { 8, 14, 20 };
	public static int[] skill07NeedLv = new int[] { 10, 16, 22 };
	public static int[] skill08NeedLv = new int[] { 12, 18, 24 };
	public static int[] skill09NeedLv = new int[] { 14, 20, 26 };
	public static int[] skill10NeedLv = new int[] { 16, 22, 28 };
	public static int[] skill11NeedLv = new int[] { 18, 24, 30 };
	public static int[] skill12NeedLv = new int[] { 20, 26, 32 };
}

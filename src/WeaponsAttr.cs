/*
 * Holds a table of forty-five weapon entries, plus a set of five-element integer arrays whose
 * names start with p, all as static field initializers. Each weapon k is spread over four parallel
 * fields: an English name nk, a Chinese name nk_CH, a six-element array wk and a four-element
 * array dk. The number in the field name is the only link between them. The class has no methods,
 * so any lookup is done by code that names a field directly. Every field is public static and
 * mutable, so the table is one shared state for the whole run, and a write to any array element is
 * seen by every later reader.
 */
using System;
using UnityEngine;

/// <summary>
/// Serializable has nothing to carry here: the class declares only static fields, which neither
/// .NET nor Unity serialization writes, so an instance holds no data and every value is reached
/// through the type name.
/// </summary>
[Serializable]
public class WeaponsAttr
{
	/// <summary>
	/// Defaults to false, as a static bool with no initializer; nothing in this class reads or
	/// writes it, so what it changes depends on callers.
	/// </summary>
	[NonSerialized]
	public static bool copyright;

	[NonSerialized]
	public static bool hideUi;

	/// <summary>
	/// English name for weapon 1, and the field with the _CH suffix holds its Chinese counterpart.
	/// Nothing here pairs the two, so keeping each number's names in step is left to whoever edits
	/// the table.
	/// </summary>
	[NonSerialized]
	public static string n1 = "Sword";

	[NonSerialized]
	public static string n1_CH = "士兵剑";

	/// <summary>
	/// Six integers for weapon 1. In all forty-five w arrays, index 0 is 0 and index 5 is 1.
	/// Indices 1 to 4 vary and may be negative, as in w14, w23, w28, w33, w35 and w41.
	/// </summary>
	[NonSerialized]
	public static int[] w1 = new int[] { 0, 1, 0, 0, 0, 1 };

	/// <summary>
	/// In every entry, indices 1 to 3 of the d array list, in ascending order, the positions from 1
	/// to 4 where the matching w array is nonzero. Unused slots are filled with 0, and index 0 is
	/// 0. Here w1 is nonzero only at 1, so d1 is {0,1,0,0}. Editing a w array without redoing its d
	/// array breaks this pairing.
	/// </summary>
	[NonSerialized]
	public static int[] d1 = new int[] { 0, 1, 0, 0 };

	[NonSerialized]
	public static string n2 = "Iron Sword";

	[NonSerialized]
	public static string n2_CH = "钢剑";

	/// <summary>
	/// Nonzero only at positions 1 and 3, so d2 below reads {0,1,3,0}. The zero at position 2 is
	/// skipped rather than kept as a gap.
	/// </summary>
	[NonSerialized]
	public static int[] w2 = new int[] { 0, 2, 0, 1, 0, 1 };

	[NonSerialized]
	public static int[] d2 = new int[] { 0, 1, 3, 0 };

	[NonSerialized]
	public static string n3 = "Gladiator";

	[NonSerialized]
	public static string n3_CH = "角斗士之斧";

	[NonSerialized]
	public static int[] w3 = new int[] { 0, 3, 2, 2, 0, 1 };

	[NonSerialized]
	public static int[] d3 = new int[] { 0, 1, 2, 3 };

	[NonSerialized]
	public static string n4 = "Femur";

	[NonSerialized]
	public static string n4_CH = "巨魔腿骨";

	[NonSerialized]
	public static int[] w4 = new int[] { 0, 5, 2, 3, 0, 1 };

	[NonSerialized]
	public static int[] d4 = new int[] { 0, 1, 2, 3 };

	[NonSerialized]
	public static string n5 = "Golden Hammer";

	[NonSerialized]
	public static string n5_CH = "黄金之锤";

	[NonSerialized]
	public static int[] w5 = new int[] { 0, 9, 5, 5, 0, 1 };

	[NonSerialized]
	public static int[] d5 = new int[] { 0, 1, 2, 3 };

	[NonSerialized]
	public static string n6 = "Rapier";

	[NonSerialized]
	public static string n6_CH = "重击剑";

	[NonSerialized]
	public static int[] w6 = new int[] { 0, 4, 1, 3, 0, 1 };

	[NonSerialized]
	public static int[] d6 = new int[] { 0, 1, 2, 3 };

	[NonSerialized]
	public static string n7 = "Stick";

	[NonSerialized]
	public static string n7_CH = "粗壮树枝";

	[NonSerialized]
	public static int[] w7 = new int[] { 0, 3, 3, 4, 0, 1 };

	[NonSerialized]
	public static int[] d7 = new int[] { 0, 1, 2, 3 };

	[NonSerialized]
	public static string n8 = "Crossbones";

	[NonSerialized]
	public static string n8_CH = "死亡先锋";

	/// <summary>
	/// Position 3 is zero while position 4 holds 7, so d8 lists 1, 2 and 4. Entries with position 4
	/// set follow this shape.
	/// </summary>
	[NonSerialized]
	public static int[] w8 = new int[] { 0, 10, 4, 0, 7, 1 };

	[NonSerialized]
	public static int[] d8 = new int[] { 0, 1, 2, 4 };

	[NonSerialized]
	public static string n9 = "Hammer Edge";

	[NonSerialized]
	public static string n9_CH = "锤刃";

	[NonSerialized]
	public static int[] w9 = new int[] { 0, 4, 2, 1, 0, 1 };

	[NonSerialized]
	public static int[] d9 = new int[] { 0, 1, 2, 3 };

	[NonSerialized]
	public static string n10 = "Acid Edge";

	[NonSerialized]
	public static string n10_CH = "硫磺之刃";

	[NonSerialized]
	public static int[] w10 = new int[] { 0, 7, 1, 5, 0, 1 };

	[NonSerialized]
	public static int[] d10 = new int[] { 0, 1, 2, 3 };

	[NonSerialized]
	public static string n11 = "Hammer";

	[NonSerialized]
	public static string n11_CH = "流星锤";

	[NonSerialized]
	public static int[] w11 = new int[] { 0, 6, 2, 0, 3, 1 };

	[NonSerialized]
	public static int[] d11 = new int[] { 0, 1, 2, 4 };

	[NonSerialized]
	public static string n12 = "Dwarf's Axe";

	[NonSerialized]
	public static string n12_CH = "矮人斧";

	[NonSerialized]
	public static int[] w12 = new int[] { 0, 4, 4, 0, 0, 1 };

	[NonSerialized]
	public static int[] d12 = new int[] { 0, 1, 2, 0 };

	[NonSerialized]
	public static string n13 = "Poison Edge";

	[NonSerialized]
	public static string n13_CH = "痛苦荆棘";

	[NonSerialized]
	public static int[] w13 = new int[] { 0, 7, 3, 5, 0, 1 };

	[NonSerialized]
	public static int[] d13 = new int[] { 0, 1, 2, 3 };

	[NonSerialized]
	public static string n14 = "Banana";

	[NonSerialized]
	public static string n14_CH = "香蕉";

	/// <summary>
	/// A negative value still counts as nonzero for the d list: the -3 at position 2 puts 2 into
	/// d14.
	/// </summary>
	[NonSerialized]
	public static int[] w14 = new int[] { 0, 6, -3, 6, 0, 1 };

	[NonSerialized]
	public static int[] d14 = new int[] { 0, 1, 2, 3 };

	[NonSerialized]
	public static string n15 = "Ham";

	[NonSerialized]
	public static string n15_CH = "风干火腿";

	[NonSerialized]
	public static int[] w15 = new int[] { 0, 5, 6, 3, 0, 1 };

	[NonSerialized]
	public static int[] d15 = new int[] { 0, 1, 2, 3 };

	[NonSerialized]
	public static string n16 = "Crushing Blade";

	[NonSerialized]
	public static string n16_CH = "破坏之刃";

	[NonSerialized]
	public static int[] w16 = new int[] { 0, 7, 2, 4, 0, 1 };

	[NonSerialized]
	public static int[] d16 = new int[] { 0, 1, 2, 3 };

	[NonSerialized]
	public static string n17 = "Jaws";

	[NonSerialized]
	public static string n17_CH = "大白鲨";

	/// <summary>
	/// Zero at position 2 but set at 3 and 4, giving d17 {0,1,3,4}. No w array has all four of
	/// positions 1 to 4 nonzero, which keeps every d list within its three slots.
	/// </summary>
	[NonSerialized]
	public static int[] w17 = new int[] { 0, 8, 0, 6, 7, 1 };

	[NonSerialized]
	public static int[] d17 = new int[] { 0, 1, 3, 4 };

	[NonSerialized]
	public static string n18 = "Blood Sword";

	[NonSerialized]
	public static string n18_CH = "重创者";

	[NonSerialized]
	public static int[] w18 = new int[] { 0, 7, 3, 0, 5, 1 };

	[NonSerialized]
	public static int[] d18 = new int[] { 0, 1, 2, 4 };

	[NonSerialized]
	public static string n19 = "Watcher Sword";

	[NonSerialized]
	public static string n19_CH = "守望者";

	[NonSerialized]
	public static int[] w19 = new int[] { 0, 9, 6, 0, 0, 1 };

	[NonSerialized]
	public static int[] d19 = new int[] { 0, 1, 2, 0 };

	[NonSerialized]
	public static string n20 = "Penetrator";

	[NonSerialized]
	public static string n20_CH = "穿透者";

	[NonSerialized]
	public static int[] w20 = new int[] { 0, 9, 5, 0, 7, 1 };

	[NonSerialized]
	public static int[] d20 = new int[] { 0, 1, 2, 4 };

	[NonSerialized]
	public static string n21 = "Shaver";

	[NonSerialized]
	public static string n21_CH = "剃刀";

	[NonSerialized]
	public static int[] w21 = new int[] { 0, 8, 4, 0, 8, 1 };

	[NonSerialized]
	public static int[] d21 = new int[] { 0, 1, 2, 4 };

	[NonSerialized]
	public static string n22 = "Key of Truth";

	[NonSerialized]
	public static string n22_CH = "真理之匙";

	[NonSerialized]
	public static int[] w22 = new int[] { 0, 11, 6, 8, 0, 1 };

	[NonSerialized]
	public static int[] d22 = new int[] { 0, 1, 2, 3 };

	[NonSerialized]
	public static string n23 = "Cleaver";

	[NonSerialized]
	public static string n23_CH = "屠夫之刃";

	[NonSerialized]
	public static int[] w23 = new int[] { 0, 11, 0, -3, 9, 1 };

	[NonSerialized]
	public static int[] d23 = new int[] { 0, 1, 3, 4 };

	[NonSerialized]
	public static string n24 = "Snack";

	[NonSerialized]
	public static string n24_CH = "美味点心";

	[NonSerialized]
	public static int[] w24 = new int[] { 0, 5, 0, 6, 0, 1 };

	[NonSerialized]
	public static int[] d24 = new int[] { 0, 1, 3, 0 };

	[NonSerialized]
	public static string n25 = "Sashimi";

	[NonSerialized]
	public static string n25_CH = "三文鱼刺身";

	/// <summary>
	/// The only w array whose position 1 is zero; its single nonzero value sits at position 2.
	/// </summary>
	[NonSerialized]
	public static int[] w25 = new int[] { 0, 0, 15, 0, 0, 1 };

	/// <summary>
	/// Because of that, d25 is the only d array whose index 1 is not 1: its list starts at 2 and
	/// pads the rest with 0.
	/// </summary>
	[NonSerialized]
	public static int[] d25 = new int[] { 0, 2, 0, 0 };

	[NonSerialized]
	public static string n26 = "Devil's Fang";

	[NonSerialized]
	public static string n26_CH = "恶魔之牙";

	[NonSerialized]
	public static int[] w26 = new int[] { 0, 10, 5, 6, 0, 1 };

	[NonSerialized]
	public static int[] d26 = new int[] { 0, 1, 2, 3 };

	[NonSerialized]
	public static string n27 = "Hotdog";

	[NonSerialized]
	public static string n27_CH = "热狗";

	[NonSerialized]
	public static int[] w27 = new int[] { 0, 7, 9, 3, 0, 1 };

	[NonSerialized]
	public static int[] d27 = new int[] { 0, 1, 2, 3 };

	[NonSerialized]
	public static string n28 = "Muramasa";

	[NonSerialized]
	public static string n28_CH = "妖刀村正";

	[NonSerialized]
	public static int[] w28 = new int[] { 0, 10, -5, 0, 12, 1 };

	[NonSerialized]
	public static int[] d28 = new int[] { 0, 1, 2, 4 };

	[NonSerialized]
	public static string n29 = "Ice Kiss";

	[NonSerialized]
	public static string n29_CH = "冰霜之吻";

	[NonSerialized]
	public static int[] w29 = new int[] { 0, 10, 0, 7, 0, 1 };

	[NonSerialized]
	public static int[] d29 = new int[] { 0, 1, 3, 0 };

	[NonSerialized]
	public static string n30 = "Mythril Sword";

	[NonSerialized]
	public static string n30_CH = "秘银剑";

	[NonSerialized]
	public static int[] w30 = new int[] { 0, 6, 2, 5, 0, 1 };

	[NonSerialized]
	public static int[] d30 = new int[] { 0, 1, 2, 3 };

	[NonSerialized]
	public static string n31 = "Witch's Dagger";

	[NonSerialized]
	public static string n31_CH = "女巫毒刺";

	[NonSerialized]
	public static int[] w31 = new int[] { 0, 9, 3, 9, 0, 1 };

	[NonSerialized]
	public static int[] d31 = new int[] { 0, 1, 2, 3 };

	[NonSerialized]
	public static string n32 = "Frozen Fish";

	[NonSerialized]
	public static string n32_CH = "冷冻鱼";

	[NonSerialized]
	public static int[] w32 = new int[] { 0, 8, 4, 5, 0, 1 };

	[NonSerialized]
	public static int[] d32 = new int[] { 0, 1, 2, 3 };

	[NonSerialized]
	public static string n33 = "Dawn of Blood";

	[NonSerialized]
	public static string n33_CH = "血色黎明";

	[NonSerialized]
	public static int[] w33 = new int[] { 0, 12, -10, 8, 0, 1 };

	[NonSerialized]
	public static int[] d33 = new int[] { 0, 1, 2, 3 };

	[NonSerialized]
	public static string n34 = "Sword of Landlord";

	[NonSerialized]
	public static string n34_CH = "领主之剑";

	[NonSerialized]
	public static int[] w34 = new int[] { 0, 10, 8, 4, 0, 1 };

	[NonSerialized]
	public static int[] d34 = new int[] { 0, 1, 2, 3 };

	[NonSerialized]
	public static string n35 = "Executor";

	[NonSerialized]
	public static string n35_CH = "行刑者";

	/// <summary>
	/// Shares with w25 the largest magnitude in the w arrays, 15, here with both signs. Both values
	/// are nonzero, so d35 lists positions 2 and 3.
	/// </summary>
	[NonSerialized]
	public static int[] w35 = new int[] { 0, 15, 7, -15, 0, 1 };

	[NonSerialized]
	public static int[] d35 = new int[] { 0, 1, 2, 3 };

	[NonSerialized]
	public static string n36 = "Wind Blessing";

	[NonSerialized]
	public static string n36_CH = "风之祝福";

	[NonSerialized]
	public static int[] w36 = new int[] { 0, 9, 0, 7, 9, 1 };

	[NonSerialized]
	public static int[] d36 = new int[] { 0, 1, 3, 4 };

	[NonSerialized]
	public static string n37 = "Dragon Killer";

	[NonSerialized]
	public static string n37_CH = "屠龙之刃";

	[NonSerialized]
	public static int[] w37 = new int[] { 0, 11, 0, 6, 6, 1 };

	[NonSerialized]
	public static int[] d37 = new int[] { 0, 1, 3, 4 };

	[NonSerialized]
	public static string n38 = "Whisperer";

	[NonSerialized]
	public static string n38_CH = "暗语者";

	[NonSerialized]
	public static int[] w38 = new int[] { 0, 8, 3, 5, 0, 1 };

	[NonSerialized]
	public static int[] d38 = new int[] { 0, 1, 2, 3 };

	[NonSerialized]
	public static string n39 = "Freezing Touch";

	[NonSerialized]
	public static string n39_CH = "极寒之触";

	[NonSerialized]
	public static int[] w39 = new int[] { 0, 7, 7, 9, 0, 1 };

	[NonSerialized]
	public static int[] d39 = new int[] { 0, 1, 2, 3 };

	[NonSerialized]
	public static string n40 = "Saws";

	[NonSerialized]
	public static string n40_CH = "铁齿刀";

	[NonSerialized]
	public static int[] w40 = new int[] { 0, 8, 0, 4, 5, 1 };

	[NonSerialized]
	public static int[] d40 = new int[] { 0, 1, 3, 4 };

	[NonSerialized]
	public static string n41 = "Hercules' Gift";

	[NonSerialized]
	public static string n41_CH = "海格力斯的礼物";

	[NonSerialized]
	public static int[] w41 = new int[] { 0, 12, -5, 5, 0, 1 };

	[NonSerialized]
	public static int[] d41 = new int[] { 0, 1, 2, 3 };

	[NonSerialized]
	public static string n42 = "Armored Sword";

	[NonSerialized]
	public static string n42_CH = "武装剑";

	[NonSerialized]
	public static int[] w42 = new int[] { 0, 10, 9, 0, 0, 1 };

	[NonSerialized]
	public static int[] d42 = new int[] { 0, 1, 2, 0 };

	[NonSerialized]
	public static string n43 = "Long Sword";

	[NonSerialized]
	public static string n43_CH = "守卫长刃";

	[NonSerialized]
	public static int[] w43 = new int[] { 0, 9, 2, 3, 0, 1 };

	[NonSerialized]
	public static int[] d43 = new int[] { 0, 1, 2, 3 };

	[NonSerialized]
	public static string n44 = "Wing of Liberty";

	[NonSerialized]
	public static string n44_CH = "自由之翼";

	[NonSerialized]
	public static int[] w44 = new int[] { 0, 5, 7, 12, 0, 1 };

	[NonSerialized]
	public static int[] d44 = new int[] { 0, 1, 2, 3 };

	/// <summary>
	/// Last weapon entry; the numbering of the n, n_CH, w and d fields runs from 1 to 45.
	/// </summary>
	[NonSerialized]
	public static string n45 = "LightSaber";

	[NonSerialized]
	public static string n45_CH = "激光剑";

	[NonSerialized]
	public static int[] w45 = new int[] { 0, 8, 2, 8, 0, 1 };

	[NonSerialized]
	public static int[] d45 = new int[] { 0, 1, 2, 3 };

	/// <summary>
	/// Five zeros from default initialization rather than a literal, so it has the same length as
	/// the other p arrays but no nonzero entry.
	/// </summary>
	[NonSerialized]
	public static int[] p0 = new int[5];

	/// <summary>
	/// Each p array holds five integers, and index 0 is 0 in every one. Unlike the w arrays, these
	/// have no d-style companion and can have four nonzero entries at once, as p13 and p14 do.
	/// </summary>
	[NonSerialized]
	public static int[] p1 = new int[] { 0, 8, 8, 0, 7 };

	[NonSerialized]
	public static int[] p2 = new int[] { 0, 5, 0, 9, 8 };

	[NonSerialized]
	public static int[] p3 = new int[] { 0, 4, 7, 8, 0 };

	[NonSerialized]
	public static int[] p4 = new int[] { 0, 6, 10, 0, 7 };

	[NonSerialized]
	public static int[] p5 = new int[] { 0, 7, 0, 7, 6 };

	[NonSerialized]
	public static int[] p6 = new int[] { 0, 6, 4, 10, 0 };

	[NonSerialized]
	public static int[] p7 = new int[] { 0, 7, 0, 6, 5 };

	[NonSerialized]
	public static int[] p9 = new int[] { 0, 9, 7, 0, 7 };

	/// <summary>
	/// Position 1 is zero here, and position 4 holds 12, a value matched only by p15 and exceeded
	/// only by p13's 14.
	/// </summary>
	[NonSerialized]
	public static int[] p10 = new int[] { 0, 0, 1, 8, 12 };

	[NonSerialized]
	public static int[] p11 = new int[] { 0, 8, 0, 7, 3 };

	[NonSerialized]
	public static int[] p12 = new int[] { 0, 3, 8, 10, 0 };

	/// <summary>
	/// The only p array with a negative entry, -3 at position 1, so code reading these values
	/// cannot assume they are non-negative.
	/// </summary>
	[NonSerialized]
	public static int[] p13 = new int[] { 0, -3, 1, 14, 1 };

	[NonSerialized]
	public static int[] p14 = new int[] { 0, 1, 8, 7, 8 };

	/// <summary>
	/// Last p array; position 4 is zero here, as it also is in p3, p6 and p12.
	/// </summary>
	[NonSerialized]
	public static int[] p15 = new int[] { 0, 4, 12, 4, 0 };
}

/*
 * Holds the display text for 45 trophies as static strings, grouped by a shared number: nN is the
 * English title, nN_CH the Chinese title, and iN_CH the Chinese description of the unlock
 * condition. The class has no methods, so callers pick a trophy by reading the fields with its
 * number. Keeping each number's three fields together and in step matters. No English description
 * field exists, so the descriptions are available only in Chinese.
 */
using UnityEngine;
using System;

/// <summary>
/// Static fields belong to the type, not to an instance, so serializing a TrophyAttr object carries
/// none of this text with it.
/// </summary>
[Serializable]
public class TrophyAttr {

	/// <summary>
	/// These fields are neither const nor readonly, so any code can reassign them at runtime, and
	/// every later reader then sees the new text.
	/// </summary>
	public static string n1="The Escapists";
	public static string n1_CH="逃脱者";
	/// <summary>
	/// The "\n" splits the description onto two display lines; descriptions without it, such as
	/// i4_CH, stay on a single line.
	/// </summary>
	public static string i1_CH="逃脱石巨人的追杀\n不受任何伤害";



	public static string n2="Beast Master";
	public static string n2_CH="驯兽大师";
	public static string i2_CH="驾驭喷火龙杀死\n20个敌人";

	public static string n3="Dream Killer";
	public static string n3_CH="睡梦杀手";
	public static string i3_CH="在野蛮洞穴偷袭4个\n睡梦中的哥布林";


	public static string n4="Smart Driver";
	public static string n4_CH="驾驶天才";
	public static string i4_CH="驾驶马车不受任何伤害";

	public static string n5="Fishing Man";
	public static string n5_CH="捕鱼高手";
	public static string i5_CH="在尖牙湾杀死30只\n食人鱼";

	public static string n6="The Hurt Locker";
	public static string n6_CH="拆弹专家";
	public static string i6_CH="45秒内拆除4个炸弹";

	public static string n7="Mission Impossible";
	public static string n7_CH="谍中谍";
	public static string i7_CH="在电气陷阱中不受到\n激光的伤害";

	public static string n8="ACE";
	public static string n8_CH="王牌驾驶员";
	public static string i8_CH="驾驶铁拳机器人杀死\n20个敌人";

	public static string n9="Skimeister";
	public static string n9_CH="滑雪冠军";
	public static string i9_CH="滑雪时不受到任何伤害";

	public static string n10="Enter Nowhere";
	public static string n10_CH="鬼打墙";
	public static string i10_CH="在颤栗之屋走错路3次";

	public static string n11="High Protein";
	public static string n11_CH="高蛋白 鸡肉味";
	public static string i11_CH="在与骷髅王的战斗中\n杀死30只蠕虫";

	public static string n12="Meal Addition";
	public static string n12_CH="章鱼烧";
	public static string i12_CH="在不受伤害的情况下\n砍断2只海怪触手";

	public static string n13="Smasher";
	public static string n13_CH="破坏狂";
	public static string i13_CH="在奖励关卡中30秒\n内摧毁汽车";

	public static string n14="Booze Up";
	public static string n14_CH="豪饮一通";
	public static string i14_CH="在奖励关卡中破坏\n95个酒桶";

	/// <summary>
	/// Trophies 15 and 16 are two tiers of one goal: 15 asks for 10 weapons and 16 for all of them,
	/// so earning 16 also means 15's count was reached.
	/// </summary>
	public static string n15="Hoarder";
	public static string n15_CH="收藏家";
	public static string i15_CH="收集10种武器";

	public static string n16="Armory";
	public static string n16_CH="军械库";
	public static string i16_CH="集齐所有武器";

	public static string n17="Black Friday";
	public static string n17_CH="黑色星期五";
	public static string i17_CH="花掉超过10000枚金币";

	public static string n18="Arsonist";
	public static string n18_CH="纵火犯";
	public static string i18_CH="经常使用火魔法\n进行战斗";

	public static string n19="Keep Fresh";
	public static string n19_CH="保鲜能手";
	public static string i19_CH="经常使用冰魔法\n进行战斗";

	public static string n20="The Power Of Thor";
	public static string n20_CH="雷神之锤";
	public static string i20_CH="经常使用雷电魔法\n进行战斗";

	public static string n21="Battle Scarred";
	public static string n21_CH="百人斩";
	public static string i21_CH="杀死300个敌人";

	public static string n22="Sweeper";
	public static string n22_CH="清道夫";
	public static string i22_CH="在一个关卡中用终结技\n杀死10个敌人";

	public static string n23="Burning Hands";
	public static string n23_CH="炙热双手";
	/// <summary>
	/// Trophies 23 and 24 are combo tiers of 150 and 300, so a 300 combo passes through the 150
	/// mark on the way.
	/// </summary>
	public static string i23_CH="达到150连击";

	public static string n24="Never Stop";
	public static string n24_CH="永不停歇";
	public static string i24_CH="达到300连击";

	public static string n25="Crasher";
	public static string n25_CH="毁灭者";
	public static string i25_CH="使用必杀技一次杀死\n4个敌人";

	public static string n26="Tornado";
	public static string n26_CH="龙卷风";
	public static string i26_CH="使用蓄力旋风斩同时\n击中3个敌人";

	public static string n27="Change Your Mood";
	public static string n27_CH="转换心情";
	public static string i27_CH="得到第一件战斗套装";


	public static string n28="Fashion Star";
	public static string n28_CH="时尚之星";
	public static string i28_CH="得到所有的战斗套装";

	/// <summary>
	/// Trophies 29 and 30 are gold tiers of 5000 and 15000 coins. Trophy 17 is a different measure,
	/// counting coins spent rather than coins obtained.
	/// </summary>
	public static string n29="First Pot Of Gold";
	public static string n29_CH="第一桶金";
	public static string i29_CH="获得5000枚金币";

	public static string n30="Rich Man";
	public static string n30_CH="大富翁";
	public static string i30_CH="获得15000枚金币";

	public static string n31="Ranger";
	public static string n31_CH="游侠";
	public static string i31_CH="人物等级到达20级";

	public static string n32="Hero";
	public static string n32_CH="英雄";
	public static string i32_CH=" 人物等级到达40级";

	/// <summary>
	/// Trophies 33, 34 and 36 to 43 share one condition pattern, defeating a boss without recovery
	/// items, and differ only in the boss named. Trophy 35 instead asks to beat the giant slime
	/// before it revives.
	/// </summary>
	public static string n33="Warhammer";
	public static string n33_CH="战车回收服务";
	public static string i33_CH="不使用回复道具\n击败战车";

	public static string n34="Monster Hunter";
	public static string n34_CH="怪物猎人";
	public static string i34_CH="不使用回复道具\n击败巨兽";

	public static string n35="Good Gather Good Spread";
	public static string n35_CH="好聚好散";
	public static string i35_CH="在巨型史莱姆复活\n前击败它";

	public static string n36="Goblin's Confession";
	public static string n36_CH="哥布林的忏悔";
	public static string i36_CH="不使用回复道具\n击败哥布林王";

	public static string n37="Fish Dinner";
	public static string n37_CH="大吉大利 今晚吃鱼";
	public static string i37_CH="不使用回复道具\n击败水怪";

	public static string n38="Insect Killer";
	public static string n38_CH="驱虫专家";
	public static string i38_CH="不使用回复道具\n击败蜘蛛女王";

	public static string n39="Technology Explosion";
	public static string n39_CH="科技大爆炸";
	public static string i39_CH="不使用回复道具\n击败机器战警";

	public static string n40="Frozen";
	public static string n40_CH="冰雪奇缘";
	public static string i40_CH="不使用回复道具\n击败冰霜女巫";

	public static string n41="See The Truth";
	public static string n41_CH="看破真相之眼";
	public static string i41_CH="不使用回复道具\n击败死神";

	public static string n42="Ash One";
	public static string n42_CH="无火的余烬";
	public static string i42_CH="不使用回复道具\n击败骷髅王";

	public static string n43="Seafood Feast";
	public static string n43_CH="海鲜大餐";
	public static string i43_CH="不使用回复道具\n击败海怪";

	/// <summary>
	/// Trophy 44's condition is completing all levels, while 21 counts total kills across play.
	/// </summary>
	public static string n44="Unfinished Journey";
	public static string n44_CH="未尽的旅程";
	public static string i44_CH="完成所有关卡";

	/// <summary>
	/// Trophy 45's description asks for every other achievement, so its meaning covers the whole
	/// list above, including any entry added or removed.
	/// </summary>
	public static string n45="I Am Legend";
	public static string n45_CH="我是传奇";
	public static string i45_CH="解锁所有成就";
}

/*
 * Picks one of sixty tip strings at random, in English or Chinese, and shows it on the tk2d text
 * mesh attached to the same GameObject. Awake reads the saved language through ES2 and caches the
 * components. Start then applies that language's font and optional position and scale overrides,
 * rolls a random id, and writes the matching text. TypeText can also be called directly to show a
 * chosen entry. The language value set in Awake is shared state that Start and TypeText both
 * branch on, so Awake must run before either of them.
 */
using System;
using UnityEngine;

[Serializable]
public class TypeTipsInfo : MonoBehaviour
{
    /// <summary>
    /// Holds the string picked by the most recent TypeText call and is kept between calls. An id
    /// with no matching branch leaves the previous choice in place, or null before any match, and
    /// that value is still written to the mesh.
    /// </summary>
    private string word;

    /// <summary>
    /// Public and -1 until TypeText first runs. After that it holds the last id passed in,
    /// including ids outside the table, because it is assigned before any lookup.
    /// </summary>
    public int textID = -1;
    /// <summary>
    /// English entries, numbered by the two digits in each field name: TypeText maps id 1 to
    /// text01EN and so on up to 60. Entries 06 through 60 all hold the same text, so most English
    /// rolls show that same tip. The embedded "\n" breaks split each tip across lines on the mesh.
    /// </summary>
    private string text01EN = "Hahahaha.";
    private string text02EN = "Hahahahahahahaha.";
    private string text03EN = " . . . . ";
    private string text04EN = "Use the corner buttons tool\nEach button corresponds to\na different weapons.";
    private string text05EN = "Use the corner buttons tool\nEach button corresponds to";
    private string text06EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text07EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text08EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text09EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text10EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text11EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text12EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text13EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text14EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text15EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text16EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text17EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text18EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text19EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text20EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text21EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text22EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text23EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text24EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text25EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text26EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text27EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text28EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text29EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text30EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text31EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text32EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text33EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text34EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text35EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text36EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text37EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text38EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text39EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text40EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text41EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text42EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text43EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text44EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text45EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text46EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text47EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text48EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text49EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text50EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text51EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text52EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text53EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text54EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text55EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text56EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text57EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text58EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text59EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";
    private string text60EN = "Use the corner buttons to at.\nEach button corresponds to\na different weapons.";

    /// <summary>
    /// Chinese entries, numbered the same way as the English list, so one id selects the
    /// same-numbered entry in whichever language Awake loaded.
    /// </summary>
    private string text01CH = "请打开包裹查看您的出招列表.";
    private string text02CH = "被敌人包围时使用躲避技能是非常有用的技巧.";
    private string text03CH = "在攻击中可随时释放各种魔法来进行连击.";
    private string text04CH = "别忘了在战斗中随时喝瓶果汁来恢复体力.";
    private string text05CH = "时刻注意您的道具数量, 有备无患才能后顾无忧.";
    private string text06CH = "战斗中是可以随时切换魔法类型的哦.";
    private string text07CH = "面对更强大的敌人前, 别忘了先升级你的技能.";
    private string text08CH = "多多练习连击技巧, 对战斗有非常大的帮助.";
    private string text09CH = "灵活利用躲避与跳跃来中断目前的攻击行动.";
    private string text10CH = "BOSS的攻击威力强大, 找准空隙对其造成伤害吧.";
    private string text11CH = "魔法值是可以随着时间慢慢恢复的.";
    private string text12CH = "连击数达到一定数量可以获得奖励.";
    private string text13CH = "冰魔法可以暂时封印敌人的行动能力.";
    private string text14CH = "雷魔法可以释放持续的电流麻痹敌人.";
    private string text15CH = "小心狡猾的敌人总是会想办法绕到你的背后进行攻击.";
    private string text16CH = "小心一些特殊的敌人 ! 他们会用不同的方式来对付你.";
    private string text17CH = "其实国王戴的是假发.";
    private string text18CH = "没有人见过黑骑士的真实面目.";
    private string text19CH = "恭喜你, 你是第五百八十三个前来面试的女婿了.";
    private string text20CH = "王国的军队其实数量稀少, 否则还需要您亲自出马 ?";
    private string text21CH = "公主讨厌青椒.";
    private string text22CH = "下落的重击能同时波及到多个聚集在一起的敌人.";
    private string text23CH = "在世界各处都能找到金币和宝石, 成为财宝猎人也是个不错的选择.";
    private string text24CH = "翻滚躲避是逃脱包围的好办法, 但有时跳跃攻击也能事半功倍.";
    private string text25CH = "不要对敌人穷追猛打, 因为敌人也是会进行闪躲的.";
    private string text26CH = "尽量不要背对着你的敌人.";
    private string text27CH = "时刻关注我们的最新动向, 我们将提供精彩的后续更新内容";
    private string text28CH = "杀死敌人有几率会获得新武器.";
    private string text29CH = "越强大的武器越难掉落.";
    private string text30CH = "武器在某些属性上很强力, 但不代表它在其他方面没有副作用.";
    private string text31CH = "可骑乘的坐骑通常拥有强力的特殊攻击方式.";
    private string text32CH = "尝试在奖励关卡中更新高分来获取丰富的奖励.";
    private string text33CH = "某些特殊关卡会有完全不同的游戏方式.";
    private string text34CH = "敌人掉落的金钱可以用来购买武器和道具";
    private string text35CH = "敌人掉落的食物可能已经被咬过了";
    private string text36CH = "魔法通常都拥有第二种攻击方式.";
    private string text37CH = "切换魔法后, 甚至某些招式也会产生变化.";
    private string text38CH = "技能是可以进行三段升级的.";
    private string text39CH = "别忘了利用属性点来提升自己的各项能力.";
    private string text40CH = "按住攻击按钮可以进行蓄力攻击.";
    private string text41CH = "切换任意一种魔法都可以使出独一无二的必杀技.";
    private string text42CH = "连续攻击敌人来累积必杀槽.";
    private string text43CH = "在商人营地不仅可以购买道具, 也可以购买武器.";
    private string text44CH = "有的敌人死后会自爆.";
    private string text45CH = "蝙蝠只要被打中就会死";
    private string text46CH = "你可以重新游玩您通关过的任意关卡.";
    private string text47CH = "黑骑士最喜欢巧克力.";
    private string text48CH = "公主喜欢棒棒糖.";
    private string text49CH = "有传言声称黑骑士的城堡也是巧克力做的.";
    private string text50CH = "有人说黑骑士打算利用公主来威迫王国交出世界上最好吃的巧克力.";
    private string text51CH = "可骑乘的坐骑并不会死亡.";
    private string text52CH = "不要被帅气的武器的外表欺骗, 并不是所有的事物都能表里如一.";
    private string text53CH = "某些药品会提升你的攻击力.";
    private string text54CH = "新的英雄正在整装待发中, 请关注之后的更新内容.";
    private string text55CH = "其实魔法剑士是很少见的稀少职业, 我们的英雄便是其中一人.";
    private string text56CH = "国王很自恋.";
    private string text57CH = "公主其实目前正在经历青春叛逆期.";
    private string text58CH = "虽然均衡能力是很重要的, 但是一开始不妨强化自己中意的某一项能力";
    private string text59CH = "我们的英雄身先士卒, 国王的军队也在执行不同的任务中.";
    private string text60CH = "有的关卡存在一些陷阱, 请务必小心前进.";

    /// <summary>
    /// Fetched in Awake from this GameObject. Start and TypeText both dereference it without a
    /// check, so the tk2dTextMesh component must be present.
    /// </summary>
    private tk2dTextMesh textMesh;

    /// <summary>
    /// English display settings. The font is assigned in Start when language is 0. Position and
    /// scale are applied only when their use flag is set; otherwise the transform keeps the values
    /// it already has.
    /// </summary>
    public tk2dFontData fontEN;
    public bool usePosEN;
    public Vector3 posEN;
    public bool useScaleEN;
    public Vector3 scaleEN;

    /// <summary>
    /// Chinese counterparts of the English settings, applied in Start when language is 1.
    /// </summary>
    public tk2dFontData fontCH;
    public bool usePosCH;
    public Vector3 posCH;
    public bool useScaleCH;
    public Vector3 scaleCH;

    /// <summary>
    /// 0 selects the EN fields and 1 the CH fields. Any other value matches neither branch: Start
    /// leaves the font and transform alone, and TypeText assigns no word, so the mesh gets whatever
    /// word already holds.
    /// </summary>
    private int language;
    /// <summary>
    /// Cached only when at least one of the four use flags is set. Start dereferences it only under
    /// those same flags, so this guard in Awake and the flag checks in Start must stay in step, or
    /// Start reaches a null transform.
    /// </summary>
    private Transform thisTrans;

    /// <summary>
    /// Drops the references to the Chinese font, the text mesh and the cached transform. fontEN
    /// keeps its reference.
    /// </summary>
    public virtual void OnDestory()
    {
        fontCH = null;
        textMesh = null;
        thisTrans = null;
    }

    /// <summary>
    /// Runs before Start and sets up the state Start depends on: the language value and the
    /// component references.
    /// </summary>
    public virtual void Awake()
    {
        // When no "Language" key has been saved, the component falls back to 0 and uses the
        // English fields.
        if (ES2.Exists("Language"))
            language = ES2.Load<int>("Language");
        else
            language = 0;
        // Non-generic GetComponent returns Component, so the result is cast to tk2dTextMesh.
        textMesh = (tk2dTextMesh)GetComponent(typeof(tk2dTextMesh));
        // Same four flags that Start checks before touching thisTrans. When all four are false,
        // the transform is never fetched and never used.
        if (usePosEN || useScaleEN || usePosCH || useScaleCH)
            thisTrans = (Transform)GetComponent(typeof(Transform));
    }

    /// <summary>
    /// The font and transform are set before RandomText, so the text written by TypeText is
    /// rendered with the font for the current language.
    /// </summary>
    public virtual void Start()
    {
        // English branch. The anchor is left as already set on the mesh, unlike the Chinese branch
        // below.
        if (language == 0)
        {
            textMesh.font = fontEN;
            if (usePosEN)
                thisTrans.localPosition = posEN;
            if (useScaleEN)
                thisTrans.localScale = scaleEN;
        }
        // A separate if rather than else, so a language value other than 0 or 1 skips both
        // branches.
        if (language == 1)
        {
            textMesh.font = fontCH;
            if (usePosCH)
                thisTrans.localPosition = posCH;
            if (useScaleCH)
                thisTrans.localScale = scaleCH;
            // Only the Chinese path recentres the anchor to MiddleCenter. Together with posCH and
            // scaleCH, this lets the Chinese layout differ from the English one.
            textMesh.anchor = TextAnchor.MiddleCenter;
        }
        // Chooses and writes the text. TypeText assigns textMesh.text and commits on its own.
        RandomText();
        // A second Commit after the one inside TypeText, run with the font and anchor already set.
        textMesh.Commit();
    }

    /// <summary>
    /// Empty: the tip is chosen once in Start and does not change per frame unless RandomText or
    /// TypeText is called again.
    /// </summary>
    public virtual void Update()
    {
    }

    /// <summary>
    /// Shows a random tip by rolling an id and passing it to TypeText. It can be called again at
    /// any time to change the displayed tip.
    /// </summary>
    public virtual void RandomText()
    {
        // With int arguments, Random.Range excludes the upper bound, so the id is 1 to 60
        // inclusive, each equally likely. For example, Range(1, 61) can return 60 but never 61.
        int id = UnityEngine.Random.Range(1, 61);
        TypeText(id);
    }

    /// <summary>
    /// Maps an id to a string for the current language, writes it to the mesh and commits. Valid
    /// ids are 1 to 61, where 61 shows the same string as 60. For 0, negative values or anything
    /// above 61, word keeps its previous value.
    /// </summary>
    public virtual void TypeText(int id)
    {
        // The id is stored before validation, so textID reflects the request even when no string
        // matches it.
        textID = id;
        // The branch depends on the language read in Awake. Calling TypeText before Awake has run
        // would use the default 0 and a null textMesh.
        if (language == 0)
        {

            // Linear chain checked from 1 upward. For example, with language 0 and id 7, the first
            // six tests fail and word becomes text07EN. An id of 61 falls through to the last test
            // and gets text60EN.
            if (textID == 1)
                word = text01EN;
            else if (textID == 2)
                word = text02EN;
            else if (textID == 3)
                word = text03EN;
            else if (textID == 4)
                word = text04EN;
            else if (textID == 5)
                word = text05EN;
            else if (textID == 6)
                word = text06EN;
            else if (textID == 7)
                word = text07EN;
            else if (textID == 8)
                word = text08EN;
            else if (textID == 9)
                word = text09EN;
            else if (textID == 10)
                word = text10EN;
            else if (textID == 11)
                word = text11EN;
            else if (textID == 12)
                word = text12EN;
            else if (textID == 13)
                word = text13EN;
            else if (textID == 14)
                word = text14EN;
            else if (textID == 15)
                word = text15EN;
            else if (textID == 16)
                word = text16EN;
            else if (textID == 17)
                word = text17EN;
            else if (textID == 18)
                word = text18EN;
            else if (textID == 19)
                word = text19EN;
            else if (textID == 20)
                word = text20EN;
            else if (textID == 21)
                word = text21EN;
            else if (textID == 22)
                word = text22EN;
            else if (textID == 23)
                word = text23EN;
            else if (textID == 24)
                word = text24EN;
            else if (textID == 25)
                word = text25EN;
            else if (textID == 26)
                word = text26EN;
            else if (textID == 27)
                word = text27EN;
            else if (textID == 28)
                word = text28EN;
            else if (textID == 29)
                word = text29EN;
            else if (textID == 30)
                word = text30EN;
            else if (textID == 31)
                word = text31EN;
            else if (textID == 32)
                word = text32EN;
            else if (textID == 33)
                word = text33EN;
            else if (textID == 34)
                word = text34EN;
            else if (textID == 35)
                word = text35EN;
            else if (textID == 36)
                word = text36EN;
            else if (textID == 37)
                word = text37EN;
            else if (textID == 38)
                word = text38EN;
            else if (textID == 39)
                word = text39EN;
            else if (textID == 40)
                word = text40EN;
            else if (textID == 41)
                word = text41EN;
            else if (textID == 42)
                word = text42EN;
            else if (textID == 43)
                word = text43EN;
            else if (textID == 44)
                word = text44EN;
            else if (textID == 45)
                word = text45EN;
            else if (textID == 46)
                word = text46EN;
            else if (textID == 47)
                word = text47EN;
            else if (textID == 48)
                word = text48EN;
            else if (textID == 49)
                word = text49EN;
            else if (textID == 50)
                word = text50EN;
            else if (textID == 51)
                word = text51EN;
            else if (textID == 52)
                word = text52EN;
            else if (textID == 53)
                word = text53EN;
            else if (textID == 54)
                word = text54EN;
            else if (textID == 55)
                word = text55EN;
            else if (textID == 56)
                word = text56EN;
            else if (textID == 57)
                word = text57EN;
            else if (textID == 58)
                word = text58EN;
            else if (textID == 59)
                word = text59EN;
            else if (textID == 60)
                word = text60EN;
            else if (textID == 61)
                word = text60EN;

        }

        // Mirrors the English chain, with the same ids and the same 61-to-60 mapping, but it reads
        // the CH fields.
        if (language == 1)
        {

            if (textID == 1)
                word = text01CH;
            else if (textID == 2)
                word = text02CH;
            else if (textID == 3)
                word = text03CH;
            else if (textID == 4)
                word = text04CH;
            else if (textID == 5)
                word = text05CH;
            else if (textID == 6)
                word = text06CH;
            else if (textID == 7)
                word = text07CH;
            else if (textID == 8)
                word = text08CH;
            else if (textID == 9)
                word = text09CH;
            else if (textID == 10)
                word = text10CH;
            else if (textID == 11)
                word = text11CH;
            else if (textID == 12)
                word = text12CH;
            else if (textID == 13)
                word = text13CH;
            else if (textID == 14)
                word = text14CH;
            else if (textID == 15)
                word = text15CH;
            else if (textID == 16)
                word = text16CH;
            else if (textID == 17)
                word = text17CH;
            else if (textID == 18)
                word = text18CH;
            else if (textID == 19)
                word = text19CH;
            else if (textID == 20)
                word = text20CH;
            else if (textID == 21)
                word = text21CH;
            else if (textID == 22)
                word = text22CH;
            else if (textID == 23)
                word = text23CH;
            else if (textID == 24)
                word = text24CH;
            else if (textID == 25)
                word = text25CH;
            else if (textID == 26)
                word = text26CH;
            else if (textID == 27)
                word = text27CH;
            else if (textID == 28)
                word = text28CH;
            else if (textID == 29)
                word = text29CH;
            else if (textID == 30)
                word = text30CH;
            else if (textID == 31)
                word = text31CH;
            else if (textID == 32)
                word = text32CH;
            else if (textID == 33)
                word = text33CH;
            else if (textID == 34)
                word = text34CH;
            else if (textID == 35)
                word = text35CH;
            else if (textID == 36)
                word = text36CH;
            else if (textID == 37)
                word = text37CH;
            else if (textID == 38)
                word = text38CH;
            else if (textID == 39)
                word = text39CH;
            else if (textID == 40)
                word = text40CH;
            else if (textID == 41)
                word = text41CH;
            else if (textID == 42)
                word = text42CH;
            else if (textID == 43)
                word = text43CH;
            else if (textID == 44)
                word = text44CH;
            else if (textID == 45)
                word = text45CH;
            else if (textID == 46)
                word = text46CH;
            else if (textID == 47)
                word = text47CH;
            else if (textID == 48)
                word = text48CH;
            else if (textID == 49)
                word = text49CH;
            else if (textID == 50)
                word = text50CH;
            else if (textID == 51)
                word = text51CH;
            else if (textID == 52)
                word = text52CH;
            else if (textID == 53)
                word = text53CH;
            else if (textID == 54)
                word = text54CH;
            else if (textID == 55)
                word = text55CH;
            else if (textID == 56)
                word = text56CH;
            else if (textID == 57)
                word = text57CH;
            else if (textID == 58)
                word = text58CH;
            else if (textID == 59)
                word = text59CH;
            else if (textID == 60)
                word = text60CH;
            else if (textID == 61)
                word = text60CH;

        }

        // Writes the chosen string, or the leftover value of word when no branch matched.
        textMesh.text = word;
        // tk2d text meshes rebuild their geometry on Commit. The text set just above is committed
        // here, so callers of TypeText do not need to commit themselves.
        textMesh.Commit();
    }

    /// <summary>
    /// Empty method with no callers in this class.
    /// </summary>
    public virtual void Main()
    {
    }
}

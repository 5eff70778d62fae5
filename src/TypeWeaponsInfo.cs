/*
 * Shows a weapon's description on a tk2d text mesh one character at a time, in one of two
 * languages. Awake reads the saved language index through ES2 (0 when none is saved) and fetches
 * the text mesh; it fetches the transform only if a position or scale override is enabled. Start
 * then applies that language's font and overrides and commits the mesh. Callers start TypeText as
 * a coroutine with an id from 1 to 45; it picks the matching string from the language's set, which
 * the constructor fills, and appends it letter by letter with a pause after each letter.
 */
using UnityEngine;
using System.Collections;
using System;
using Boo.Lang.Runtime;

[Serializable]
public class TypeWeaponsInfo : MonoBehaviour
{
   
	/// <summary>
	/// Pause in real seconds after each letter for language 0; language 1 waits this twice per
	/// letter. Example: 0.05 types "Laliho !" (8 chars) in about 0.4 s.
	/// </summary>
	public float letterPause;
	
	/// <summary>
	/// Full string picked by TypeText and then read character by character; an id that matches
	/// nothing leaves it as the previous call set it.
	/// </summary>
	private string word;
	
	/// <summary>
	/// Last id passed to TypeText; the constructor sets -1, so it is -1 until the first call.
	/// </summary>
	public int textID;
	
	/// <summary>
	/// Start of the language-0 set; the two digits in each field name are the id that TypeText
	/// compares against.
	/// </summary>
	private string text01EN;
	
	private string text02EN;
	
	private string text03EN;
	
	private string text04EN;
	
	private string text05EN;
	
	private string text06EN;
	
	private string text07EN;
	
	private string text08EN;
	
	private string text09EN;
	
	private string text10EN;
	
	private string text11EN;
	
	private string text12EN;
	
	private string text13EN;
	
	private string text14EN;
	
	private string text15EN;
	
	private string text16EN;
	
	private string text17EN;
	
	private string text18EN;
	
	private string text19EN;
	
	private string text20EN;
	
	private string text21EN;
	
	private string text22EN;
	
	private string text23EN;
	
	private string text24EN;
	
	private string text25EN;
	
	private string text26EN;
	
	private string text27EN;
	
	private string text28EN;
	
	private string text29EN;
	
	private string text30EN;

	private string text31EN;
	
	private string text32EN;
	
	private string text33EN;
	
	private string text34EN;
	
	private string text35EN;
	
	private string text36EN;
	
	private string text37EN;
	
	private string text38EN;
	
	private string text39EN;
	
	private string text40EN;
	
	private string text41EN;
	
	private string text42EN;
	
	private string text43EN;
	
	private string text44EN;
	
	private string text45EN;
	
	/// <summary>
	/// Start of the language-1 set, numbered the same way and chosen when language is 1.
	/// </summary>
	private string text01CH;
	
	private string text02CH;
	
	private string text03CH;
	
	private string text04CH;
	
	private string text05CH;
	
	private string text06CH;
	
	private string text07CH;
	
	private string text08CH;
	
	private string text09CH;
	
	private string text10CH;
	
	private string text11CH;
	
	private string text12CH;
	
	private string text13CH;
	
	private string text14CH;
	
	private string text15CH;
	
	private string text16CH;
	
	private string text17CH;
	
	private string text18CH;
	
	private string text19CH;
	
	private string text20CH;
	
	private string text21CH;
	
	private string text22CH;
	
	private string text23CH;
	
	private string text24CH;
	
	private string text25CH;
	
	private string text26CH;
	
	private string text27CH;
	
	private string text28CH;
	
	private string text29CH;
	
	private string text30CH;

	private string text31CH;
	
	private string text32CH;
	
	private string text33CH;
	
	private string text34CH;
	
	private string text35CH;
	
	private string text36CH;
	
	private string text37CH;
	
	private string text38CH;
	
	private string text39CH;
	
	private string text40CH;
	
	private string text41CH;
	
	private string text42CH;
	
	private string text43CH;
	
	private string text44CH;
	
	private string text45CH;
	
	/// <summary>
	/// The part typed so far; it is reassigned to the mesh after every letter.
	/// </summary>
	private string text;
	
	private tk2dTextMesh textMesh;
	
	/// <summary>
	/// Font Start puts on the mesh when language is 0.
	/// </summary>
	public tk2dFontData fontEN;
	
	/// <summary>
	/// When set, Start moves the object to posEN in local space. This flag and the other three also
	/// decide whether Awake fetches thisTrans at all.
	/// </summary>
	public bool usePosEN;
	
	public Vector3 posEN;
	
	/// <summary>
	/// When set, Start applies scaleEN as the local scale for language 0.
	/// </summary>
	public bool useScaleEN;
	
	public Vector3 scaleEN;
	
	/// <summary>
	/// Font Start puts on the mesh when language is 1, with usePosCH and useScaleCH working like
	/// their EN counterparts.
	/// </summary>
	public tk2dFontData fontCH;
	
	public bool usePosCH;
	
	public Vector3 posCH;
	
	public bool useScaleCH;
	
	public Vector3 scaleCH;
	
	/// <summary>
	/// 0 selects the EN fields and fontEN, and 1 selects the CH ones. Any other saved value leaves
	/// the font and layout unchanged and makes TypeText choose no new string.
	/// </summary>
	private int language;
	
	/// <summary>
	/// Stays null unless one of the four override flags is set; every write to it in Start sits
	/// behind the matching flag.
	/// </summary>
	private Transform thisTrans;
	
	public TypeWeaponsInfo()
	{
		// -1 marks that no text has been requested yet.
		this.textID = -1;
		// Fills all 45 strings of each set. Each \n is a hard line break on the mesh; TypeText
		// appends it like any other character, so it also takes one pause.
		this.text01EN = "A regular sword. You spent 3 days\nto figure out what\'s special about\nit and failed.";
		this.text02EN = "Easy to rust it. Like an apple.";
		this.text03EN = "\'\'Amo Musa sapientum fixa !\'\'\n You said.";
		this.text04EN = "It\'s like a big bone. How many\nbones do you have, by the way?";
		this.text05EN = "The hard part is to prevent it from\nbeing stolen.";
		this.text06EN = "Well balanced.\nIf you don\'t fumble, of course.";
		this.text07EN = "You stick your stick to a sticker.";
		this.text08EN = "This is the regular blade widely used\nby pirates, not to be confused with\nthe Crossbone Gundam.";
		this.text09EN = "It\'s a sharp hammer.";
		this.text10EN = "Anti B.O.W.";
		this.text11EN = "You wish you can try this on the\ncat downstairs at night.";
		this.text12EN = "Laliho !";
		this.text13EN = "It\'s an edge with poison. You hope\nthe poison has not expired like your\nsleeping pills.";
		this.text14EN = "Keep a distance to the monkeys.";
		this.text15EN = "Now you need a burger.";
		this.text16EN = "You try to crash a castle with it\nand realize it\'s not that destructive.";
		this.text17EN = "You imaganed some jaws without\na shark body. Like a smile without\na face.";
		this.text18EN = "Nobody will stop bleeding if hit.";
		this.text19EN = "You think maybe the last owner\nwatch lots of football, hence the\nname.";
		this.text20EN = "They say it can penetrate everything.\nYou can\'t stop thinking about what\'s\nyour sword covering is made of.";
		this.text21EN = "It looks like your grandpa\'s shaver,\nbut much bigger and sharper.";
		this.text22EN = "There is no door to be opened with\nthis key. That\'s the truth in it.";
		this.text23EN = "Ahh... fresh meat !!!";
		this.text24EN = "A good bait to distract enemies.";
		this.text25EN = "It\'s actually more powerful without\nthe fish on it.";
		this.text26EN = "It\'s so evil that its color turned\nblack.";
		this.text27EN = "The only kind of dogs that is\nsupposed to be eaten.";
		this.text28EN = "You try your best to distinguish it\nfrom Murasame.\nOr sushi, or something.";
		this.text29EN = "You\'re better off to be kissed by\nice than by arse.";
		this.text30EN = "You pretend to be a warrior of light\nwho tries to save the crystals.";
		this.text31EN = "It is full of the witch\'s evilness.";
		this.text32EN = "It\'s been frozen for a while, before\nit gets eaten.";
		this.text33EN = "They say somebody used this weapon\nto kill people for a whole night. You\nthink that was quite bad for health.";
		this.text34EN = "You thought it would come with\nsome kinda fire emblem.";
		this.text35EN = "You took a while and decided not\nto call it \'\'exe file\'\'.";
		this.text36EN = "Blessed by wind spirits as if nothing\nhad happened to it.";
		this.text37EN = "Actually, a female dragon might work\nbetter than this.";
		this.text38EN = "Too bad the whisper is in Russian.";
		this.text39EN = "They say it\'s an exhibit from a museum.\nSure, it\'s not hard to display a touch.\nHow hard could that be?";
		this.text40EN = "You pretend to be Marcus Chicken\nwith the lancer and bandana.";
		this.text41EN = "You have endless power with it,\nat least until Cratos takes it from\nyou.";
		this.text42EN = "You think it\'s weird because it uses\nmore armor than you do.";
		this.text43EN = "I used to be an adventurer like\nyou, but then I took an arrow in\nthe knee.";
		this.text44EN = "You hoped to have more liberty with\nit, but then realized that there\'s not\nliberty left with the wings.";
		this.text45EN = "Use the force and run !";
		// The CH strings use the same layout: line breaks are written in by hand with \n and sit
		// at the same places the mesh will show them.
		this.text01CH = "给一般士兵配发的武器, 其最大的特点\n就是没有特点.";
		this.text02CH = "一把不宜生锈的钢剑, 如果不计较威力\n的话可以勉强使用.";
		this.text03CH = "在握住它旋转的时候, 经常会不小心把\n自己给甩了出去 !";
		this.text04CH = "某种大型生物的腿骨, 据说用来煲汤十\n分美味.";
		this.text05CH = "由价值连城的黄金打造而成的锤子, 经\n常用着用着就被人偷走了......";
		this.text06CH = "沉重的质量和稳定的手感, 能力很均衡\n的一把武器.";
		this.text07CH = "从树林中随手捡来的树枝, 没有什么比\n把敌人敲的满头是包更让人开心了.";
		this.text08CH = "著名海盗大胡子船长惯用的长刀, 如果\n不计较出处的话实际和其他海盗爱用的\n武器没什么不同.";
		this.text09CH = "一种刀刃像花朵般绽开的奇特武器, 不\n知是用刃还是用锤来形容更为合适.";
		this.text10CH = "用硫磺石锻造而成的武器, 不小心碰到\n的话会烧伤皮肤.";
		this.text11CH = "我能想象某个倒霉蛋被这玩意儿砸中脑\n袋时的表情.";
		this.text12CH = "矮人族惯用的阔斧, 不过那粗大的握柄\n似乎不太适合人类的手掌.";
		this.text13CH = "\'\'我这可是在刀刃上涂了毒药的毒刃 !\'\'\n你一脸得瑟表情地说, 然后伸出舌头在\n刀刃上舔了一口.";
		this.text14CH = "使用此武器时请小心避开山里的猴子.";
		this.text15CH = "你只要再来个汉堡坯子就齐活了 !";
		this.text16CH = "制作工艺复杂的武器, 既坚固又锋利, \n十分易于上手.";
		this.text17CH = "模仿大白鲨牙齿结构而制作的武器, 请\n尽情享受用锯齿般的刀刃撕裂敌人的\n快感.";
		this.text18CH = "被它砍伤后伤口会流血不止, 原因不得\n而知, 作者就是这么设定的.";
		this.text19CH = "守卫在王国边疆的士兵所佩戴的武器, \n用特质材料打造的剑身在月光下反射\n出皎洁的光芒.";
		this.text20CH = "可以轻易穿透盔甲的武器, 手持此武器\n的人看到敌人成串站在面前就会莫名的\n兴奋.";
		this.text21CH = "看上去就像你爷爷用的剃须刀, 但是更\n大也更锋利.";
		this.text22CH = "其中蕴含的真理就是你没法用它来打开\n任何东西, 除了敌人的脑袋.";
		this.text23CH = "只要带上它与橄榄球面具, 就可以去演\n黑色星期五了.";
		this.text24CH = "用香味馋死你的敌人, 不知是哪个混球\n想出来的战术.";
		this.text25CH = "如果吃掉那块肉, 或许还能发挥一些作用.";
		this.text26CH = "拔下了很多恶魔的牙齿才制作出的武器, \n手持这把武器会遭到各种恶魔的通缉.";
		this.text27CH = "廉价且美味, 唯一能吃的一种狗.";
		this.text28CH = "所谓妖刀, 就是人妖使用的刀.";
		this.text29CH = "不明材料打造而成的武器, 拿在手中十\n分冰冷.";
		this.text30CH = "秘银矿石十分稀有, 因此我怀疑起这个\n名字只是为了好听而已.";
		this.text31CH = "恶毒的女巫用恶毒的诅咒锻造出的恶毒\n武器.";
		this.text32CH = "不知被冻了多久的鱼, 硬的像块砖头.";
		this.text33CH = "据说曾有人使用这把散发着红光的武器\n从深夜一直杀戮到了黎明, 于是便有了\n这个名字.";
		this.text34CH = "拿着它与红酒, 端坐在高贵华丽的大椅\n上会十分搭配";
		this.text35CH = "古时候在行刑时所用的砍头铡刀, 巨大\n的体积通常要三四个平民才抬得起来.";
		this.text36CH = "剑身中融入了风之精灵的祝福, 握在手\n中时会感到一股微风拂面而过.";
		this.text37CH = "古代屠龙勇士曾使用过的武器, 龙血的\n滋润使这把刀散发着异样的光芒.";
		this.text38CH = "剑身上雕刻着神秘的咒文, 寂静时仿佛\n会听到从剑身传来的窃窃私语.";
		this.text39CH = "王国博物馆失窃已久的展物, 传说只要\n高举它, 天空就会飘降雪花.";
		this.text40CH = "除了砍人以外, 用来据木头也十分好用.";
		this.text41CH = "大力神赠与凡间勇者的武器, 握在手中\n会感受到无穷的力量喷涌而来.";
		this.text42CH = "最好穿上一套密不透风的盔甲来搭配这\n把剑的风格, 记住在头盔上留几个缝.";
		this.text43CH = "我以前TM和你一样是个冒险家, 直到\n我脑子中了一箭......";
		this.text44CH = "装饰有象征着飞翔的双翼的奇特武器, \n威力不俗, 就是拿在手里非常娘们儿.";
		this.text45CH = "某日从天空掉下来的奇怪武器, 连锻\n造材料也不得而知, 挥动时会发出嗡\n嗡声.";
	}
	
	public virtual void Awake()
	{
		// ES2 stores the language index under the key "Language"; without a saved value the
		// component falls back to 0.
		if (ES2.Exists("Language"))
		{
			this.language = (int)ES2.Load<int>("Language");
		}
		else
		{
			this.language = 0;
		}
		this.textMesh = (tk2dTextMesh)this.GetComponent(typeof(tk2dTextMesh));
		// The transform is only needed for the override writes in Start, so it is fetched only
		// when one of those flags is on.
		if (this.usePosEN || (this.useScaleEN || (this.usePosCH || this.useScaleCH)))
		{
			this.thisTrans = (Transform)this.GetComponent(typeof(Transform));
		}
	}
	
	public virtual void Start()
	{
		// Start runs after Awake, so language is already loaded when the font is chosen.
		if (this.language == 0)
		{
			this.textMesh.font = this.fontEN;
			if (this.usePosEN)
			{
				this.thisTrans.localPosition = this.posEN;
			}
			if (this.useScaleEN)
			{
				this.thisTrans.localScale = this.scaleEN;
			}
		}
		// A separate if rather than else if; language holds one value, so at most one of the two
		// blocks runs.
		if (this.language == 1)
		{
			this.textMesh.font = this.fontCH;
			if (this.usePosCH)
			{
				this.thisTrans.localPosition = this.posCH;
			}
			if (this.useScaleCH)
			{
				this.thisTrans.localScale = this.scaleCH;
			}
		}
		// tk2d rebuilds the mesh only on Commit, so the new font shows up after this. It runs even
		// when language matched neither block.
		this.textMesh.Commit();
	}
	
	public virtual void Update()
	{
	}
	
	/// <summary>
	/// Coroutine: it has to be started with StartCoroutine, and it finishes after the wait that
	/// follows the last letter.
	/// </summary>
	public virtual IEnumerator TypeText(int id)
	{
		// Each call types from an empty string instead of adding to the previous text.
		this.text = string.Empty;
		this.textID = id;
		if (this.language == 0)
		{
			// Language-0 lookup as a chain of exact int tests: id n matches after n-1 failed
			// tests, so id 3 reaches text03EN after two.
			if (this.textID == 1)
			{
				this.word = this.text01EN;
			}
			else
			{
				if (this.textID == 2)
				{
					this.word = this.text02EN;
				}
				else
				{
					if (this.textID == 3)
					{
						this.word = this.text03EN;
					}
					else
					{
						if (this.textID == 4)
						{
							this.word = this.text04EN;
						}
						else
						{
							if (this.textID == 5)
							{
								this.word = this.text05EN;
							}
							else
							{
								// Id 6 stops here after tests 1 to 5 fail; 7 and above carry on
								// into the else.
								if (this.textID == 6)
								{
									this.word = this.text06EN;
								}
								else
								{
									if (this.textID == 7)
									{
										this.word = this.text07EN;
									}
									else
									{
										if (this.textID == 8)
										{
											this.word = this.text08EN;
										}
										else
										{
											if (this.textID == 9)
											{
												this.word = this.text09EN;
											}
											else
											{
												if (this.textID == 10)
												{
													this.word = this.text10EN;
												}
												else
												{
													// Ids are compared as given, with no 0-based shift:
													// 11 picks text11EN, not the eleventh field counted
													// from zero.
													if (this.textID == 11)
													{
														this.word = this.text11EN;
													}
													else
													{
														if (this.textID == 12)
														{
															this.word = this.text12EN;
														}
														else
														{
															if (this.textID == 13)
															{
																this.word = this.text13EN;
															}
															else
															{
																if (this.textID == 14)
																{
																	this.word = this.text14EN;
																}
																else
																{
																	if (this.textID == 15)
																	{
																		this.word = this.text15EN;
																	}
																	else
																	{
																		// textID already holds the argument of this call, so
																		// the chain reads the new id, not the one from the
																		// earlier call.
																		if (this.textID == 16)
																		{
																			this.word = this.text16EN;
																		}
																		else
																		{
																			if (this.textID == 17)
																			{
																				this.word = this.text17EN;
																			}
																			else
																			{
																				if (this.textID == 18)
																				{
																					this.word = this.text18EN;
																				}
																				else
																				{
																					if (this.textID == 19)
																					{
																						this.word = this.text19EN;
																					}
																					else
																					{
																						if (this.textID == 20)
																						{
																							this.word = this.text20EN;
																						}
																						else
																						{
																							// The branches only set word; nothing appears on the
																							// mesh until the typing loop further down.
																							if (this.textID == 21)
																							{
																								this.word = this.text21EN;
																							}
																							else
																							{
																								if (this.textID == 22)
																								{
																									this.word = this.text22EN;
																								}
																								else
																								{
																									if (this.textID == 23)
																									{
																										this.word = this.text23EN;
																									}
																									else
																									{
																										if (this.textID == 24)
																										{
																											this.word = this.text24EN;
																										}
																										else
																										{
																											if (this.textID == 25)
																											{
																												this.word = this.text25EN;
																											}
																											else
																											{
																												// Only textID decides the string; letterPause, fonts
																												// and overrides play no part in the choice.
																												if (this.textID == 26)
																												{
																													this.word = this.text26EN;
																												}
																												else
																												{
																													if (this.textID == 27)
																													{
																														this.word = this.text27EN;
																													}
																													else
																													{
																														if (this.textID == 28)
																														{
																															this.word = this.text28EN;
																														}
																														else
																														{
																															if (this.textID == 29)
																															{
																																this.word = this.text29EN;
																															}
																															else
																															{
																																if (this.textID == 30)
																																{
																																	this.word = this.text30EN;
																																}
																																else
																																{
																																	// Each id is linked to its string only by the pair
																																	// of branches in the two chains, together with its
																																	// field and its assignment in the constructor.
																																	if (this.textID == 31)
																																	{
																																		this.word = this.text31EN;
																																	}
																																	else
																																	{
																																		if (this.textID == 32)
																																		{
																																			this.word = this.text32EN;
																																		}
																																		else
																																		{
																																			if (this.textID == 33)
																																			{
																																				this.word = this.text33EN;
																																			}
																																			else
																																			{
																																				if (this.textID == 34)
																																				{
																																					this.word = this.text34EN;
																																				}
																																				else
																																				{
																																					if (this.textID == 35)
																																					{
																																						this.word = this.text35EN;
																																					}
																																					else
																																					{
																																						// Id 36 is reached after 35 failed tests.
																																						if (this.textID == 36)
																																						{
																																							this.word = this.text36EN;
																																						}
																																						else
																																						{
																																							if (this.textID == 37)
																																							{
																																								this.word = this.text37EN;
																																							}
																																							else
																																							{
																																								if (this.textID == 38)
																																								{
																																									this.word = this.text38EN;
																																								}
																																								else
																																								{
																																									if (this.textID == 39)
																																									{
																																										this.word = this.text39EN;
																																									}
																																									else
																																									{
																																										if (this.textID == 40)
																																										{
																																											this.word = this.text40EN;
																																										}
																																										else
																																										{
																																											// Ids 41 to 45 sit deepest; id 45 runs all 45 tests
																																											// before it matches.
																																											if (this.textID == 41)
																																											{
																																												this.word = this.text41EN;
																																											}
																																											else
																																											{
																																												if (this.textID == 42)
																																												{
																																													this.word = this.text42EN;
																																												}
																																												else
																																												{
																																													if (this.textID == 43)
																																													{
																																														this.word = this.text43EN;
																																													}
																																													else
																																													{
																																														if (this.textID == 44)
																																														{
																																															this.word = this.text44EN;
																																														}
																																														else
																																														{
																																															// Last test: ids outside 1 to 45 (such as 0, -1 or
																																															// 46) match nothing, and word keeps the string from
																																															// the previous call.
																																															if (this.textID == 45)
																																															{
																																																this.word = this.text45EN;
																																															}
																																														}
																																													}
																																												}
																																											}
																																										}
																																									}
																																								}
																																							}
																																						}
																																					}
																																				}
																																			}
																																		}
																																	}
																																}
																															}
																														}
																													}
																												}
																											}
																										}
																									}
																								}
																							}
																						}
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// Language-1 lookup. It runs after the language-0 block, and that block's language test
		// fails for language 1, so only this chain sets word.
		if (this.language == 1)
		{
			// Same structure as the EN chain: id n picks the CH field with the same two-digit
			// number.
			if (this.textID == 1)
			{
				this.word = this.text01CH;
			}
			else
			{
				if (this.textID == 2)
				{
					this.word = this.text02CH;
				}
				else
				{
					if (this.textID == 3)
					{
						this.word = this.text03CH;
					}
					else
					{
						if (this.textID == 4)
						{
							this.word = this.text04CH;
						}
						else
						{
							if (this.textID == 5)
							{
								this.word = this.text05CH;
							}
							else
							{
								if (this.textID == 6)
								{
									this.word = this.text06CH;
								}
								else
								{
									if (this.textID == 7)
									{
										this.word = this.text07CH;
									}
									else
									{
										if (this.textID == 8)
										{
											this.word = this.text08CH;
										}
										else
										{
											if (this.textID == 9)
											{
												this.word = this.text09CH;
											}
											else
											{
												if (this.textID == 10)
												{
													this.word = this.text10CH;
												}
												else
												{
													// Id 11 picks text11CH here, just as it picks
													// text11EN in the other chain.
													if (this.textID == 11)
													{
														this.word = this.text11CH;
													}
													else
													{
														if (this.textID == 12)
														{
															this.word = this.text12CH;
														}
														else
														{
															if (this.textID == 13)
															{
																this.word = this.text13CH;
															}
															else
															{
																if (this.textID == 14)
																{
																	this.word = this.text14CH;
																}
																else
																{
																	if (this.textID == 15)
																	{
																		this.word = this.text15CH;
																	}
																	else
																	{
																		if (this.textID == 16)
																		{
																			this.word = this.text16CH;
																		}
																		else
																		{
																			if (this.textID == 17)
																			{
																				this.word = this.text17CH;
																			}
																			else
																			{
																				if (this.textID == 18)
																				{
																					this.word = this.text18CH;
																				}
																				else
																				{
																					if (this.textID == 19)
																					{
																						this.word = this.text19CH;
																					}
																					else
																					{
																						if (this.textID == 20)
																						{
																							this.word = this.text20CH;
																						}
																						else
																						{
																							// Id 21 matches after 20 failed tests, the same
																							// depth as in the EN chain.
																							if (this.textID == 21)
																							{
																								this.word = this.text21CH;
																							}
																							else
																							{
																								if (this.textID == 22)
																								{
																									this.word = this.text22CH;
																								}
																								else
																								{
																									if (this.textID == 23)
																									{
																										this.word = this.text23CH;
																									}
																									else
																									{
																										if (this.textID == 24)
																										{
																											this.word = this.text24CH;
																										}
																										else
																										{
																											if (this.textID == 25)
																											{
																												this.word = this.text25CH;
																											}
																											else
																											{
																												if (this.textID == 26)
																												{
																													this.word = this.text26CH;
																												}
																												else
																												{
																													if (this.textID == 27)
																													{
																														this.word = this.text27CH;
																													}
																													else
																													{
																														if (this.textID == 28)
																														{
																															this.word = this.text28CH;
																														}
																														else
																														{
																															if (this.textID == 29)
																															{
																																this.word = this.text29CH;
																															}
																															else
																															{
																																if (this.textID == 30)
																																{
																																	this.word = this.text30CH;
																																}
																																else
																																{
																																	// For id 31 and above the CH chain goes as deep as
																																	// the EN one; each extra id adds one level to both
																																	// chains.
																																	if (this.textID == 31)
																																	{
																																		this.word = this.text31CH;
																																	}
																																	else
																																	{
																																		if (this.textID == 32)
																																		{
																																			this.word = this.text32CH;
																																		}
																																		else
																																		{
																																			if (this.textID == 33)
																																			{
																																				this.word = this.text33CH;
																																			}
																																			else
																																			{
																																				if (this.textID == 34)
																																				{
																																					this.word = this.text34CH;
																																				}
																																				else
																																				{
																																					if (this.textID == 35)
																																					{
																																						this.word = this.text35CH;
																																					}
																																					else
																																					{
																																						if (this.textID == 36)
																																						{
																																							this.word = this.text36CH;
																																						}
																																						else
																																						{
																																							if (this.textID == 37)
																																							{
																																								this.word = this.text37CH;
																																							}
																																							else
																																							{
																																								if (this.textID == 38)
																																								{
																																									this.word = this.text38CH;
																																								}
																																								else
																																								{
																																									if (this.textID == 39)
																																									{
																																										this.word = this.text39CH;
																																									}
																																									else
																																									{
																																										if (this.textID == 40)
																																										{
																																											this.word = this.text40CH;
																																										}
																																										else
																																										{
																																											// Ids 41 to 45 are checked last here too.
																																											if (this.textID == 41)
																																											{
																																												this.word = this.text41CH;
																																											}
																																											else
																																											{
																																												if (this.textID == 42)
																																												{
																																													this.word = this.text42CH;
																																												}
																																												else
																																												{
																																													if (this.textID == 43)
																																													{
																																														this.word = this.text43CH;
																																													}
																																													else
																																													{
																																														if (this.textID == 44)
																																														{
																																															this.word = this.text44CH;
																																														}
																																														else
																																														{
																																															// No match leaves word as it was, the same as at the
																																															// end of the EN chain.
																																															if (this.textID == 45)
																																															{
																																																this.word = this.text45CH;
																																															}
																																														}
																																													}
																																												}
																																											}
																																										}
																																									}
																																								}
																																							}
																																						}
																																					}
																																				}
																																			}
																																		}
																																	}
																																}
																															}
																														}
																													}
																												}
																											}
																										}
																									}
																								}
																							}
																						}
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// Typing loop: one character per pass, each followed by one or two waits depending on the
		// language.
		int i = 0;
		// ToCharArray splits the string into UTF-16 chars. Characters in the Basic Multilingual
		// Plane, such as the Chinese ones in these strings, are one char each, so each takes one
		// pass.
		char[] chars = this.word.ToCharArray();
		int length = chars.Length;
		while (i < length)
		{
			// Adding a char to a string appends that single character. Example: after three passes
			// over "Laliho !" text is "Lal".
			this.text = this.text + (object)((char)chars[i]);
			this.textMesh.text = this.text;
			// Commit after every letter, so the mesh shows each partial string as it grows.
			this.textMesh.Commit();
			if (this.language == 0)
			{
				// WaitForSeconds counts scaled time, so multiplying by timeScale keeps the real
				// pause near letterPause. Example: letterPause 0.05 at timeScale 0.5 waits 0.025
				// scaled seconds, about 0.05 real seconds.
				yield return (object)new WaitForSeconds(this.letterPause * Time.timeScale);
			}
			if (this.language == 1)
			{
				// Two waits per letter, so typing takes twice as long. Example: the 17 chars of
				// text14CH at 0.05 make 34 waits, about 1.7 s.
				yield return (object)new WaitForSeconds(this.letterPause * Time.timeScale);
				yield return (object)new WaitForSeconds(this.letterPause * Time.timeScale);
			}
			i++;
		}
	}
	
	public virtual void Main()
	{
	}
}

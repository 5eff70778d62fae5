/*
 * Types tutorial messages into a tk2dTextMesh one character at a time, in English for language 0
 * and Chinese for 1. The constructor fills 33 strings per language under non-consecutive ids.
 * Awake reads the stored language and fetches the components, and Start sets the
 * inspector-assigned font for that language plus optional position and scale. A caller then runs
 * TypeText(id) as a coroutine, which selects the message through a long chain of id tests and
 * reveals it character by character, committing after each one.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using Boo.Lang;

[System.Serializable]
public class TypeTutorialInfo : MonoBehaviour
{
	/// <summary>
	/// Seconds requested per wait; the loop in TypeText waits once per English character and twice
	/// per Chinese one.
	/// </summary>
	public float letterPause;
	private String word;
	/// <summary>
	/// Holds -1 until TypeText records the id it was asked for.
	/// </summary>
	public int textID;
	/// <summary>
	/// The English fields match the ids TypeText accepts: 1, 3, 5, 7, 10 to 13, 16, 17, 19, 20, 25,
	/// 26, 28, 30 to 34, 41, 42, 45 to 48 and 50 to 56. Numbers in between have no field and no
	/// branch.
	/// </summary>
	private String text01EN;
	private String text03EN;
	private String text05EN;
	private String text07EN;
	private String text10EN;
	private String text11EN;
	private String text12EN;
	private String text13EN;
	private String text16EN;
	private String text17EN;
	private String text19EN;
	private String text20EN;
	private String text25EN;
	private String text26EN;
	private String text28EN;
	private String text30EN;
	private String text31EN;
	private String text32EN;
	private String text33EN;
	private String text34EN;
	private String text41EN;
	private String text42EN;
	private String text45EN;
	private String text46EN;
	private String text47EN;
	private String text48EN;
	private String text50EN;
	private String text51EN;
	private String text52EN;
	private String text53EN;
	private String text54EN;
	private String text55EN;
	private String text56EN;
	/// <summary>
	/// The Chinese fields use exactly the same ids, so adding a message needs a field in each list,
	/// a string for each in the constructor and a branch in both chains of TypeText.
	/// </summary>
	private String text01CH;
	private String text03CH;
	private String text05CH;
	private String text07CH;
	private String text10CH;
	private String text11CH;
	private String text12CH;
	private String text13CH;
	private String text16CH;
	private String text17CH;
	private String text19CH;
	private String text20CH;
	private String text25CH;
	private String text26CH;
	private String text28CH;
	private String text30CH;
	private String text31CH;
	private String text32CH;
	private String text33CH;
	private String text34CH;
	private String text41CH;
	private String text42CH;
	private String text45CH;
	private String text46CH;
	private String text47CH;
	private String text48CH;
	private String text50CH;
	private String text51CH;
	private String text52CH;
	private String text53CH;
	private String text54CH;
	private String text55CH;
	private String text56CH;
	/// <summary>
	/// The part of word shown so far; TypeText resets it to empty and grows it one character per
	/// step.
	/// </summary>
	private String text;
	private tk2dTextMesh textMesh;
	/// <summary>
	/// Assigned in the inspector; Start puts this or fontCH on the mesh as it is, with no check.
	/// </summary>
	public tk2dFontData fontEN;
	public bool usePosEN;
	public Vector3 posEN;
	public bool useScaleEN;
	public Vector3 scaleEN;
	public tk2dFontData fontCH;
	public bool usePosCH;
	public Vector3 posCH;
	public bool useScaleCH;
	public Vector3 scaleCH;
	private int language;
	private Transform thisTrans;

	public TypeTutorialInfo()
	{
		// With 0.001 s per wait, the pace is set by frames: a WaitForSeconds never resumes before
		// a later frame, so English shows about one character per frame and Chinese about one per
		// two.
		this.letterPause = 0.001f;
		this.textID = (-1);
		// Each string uses \n to break into at most three lines.
		this.text01EN = "Welcome to Wonder Blade !\nMake sure you read all these\nmessages before the battle.";
		// Sequences beginning with ^c sit inside the text and are appended one character at a time
		// like any other, so part of such a sequence can be in the mesh text mid-typing.
		this.text03EN = "Use this ^c0bffBLUE JOYSTICK^cffff to\nmove around and change the\ndirection of attacking.";
		this.text05EN = "Tap ^cf00fX BUTTON^cffff to attack !";
		this.text07EN = "Tap ^c0bffY BUTTON^cffff to unleash the\nmagical spell !";
		this.text10EN = "If you are in danger, tap\n^cfa0fB BUTTON^cffff to quick-roll to\ndodge enemy\'s attack.";
		this.text11EN = "Besides, rolling can also be\nused to shorten the distance\nbetween you and the enemies !";
		this.text12EN = "Tap ^c0e0fA BUTTON^cffff to jump!\nIt\'s a good way to get out of\ndanger as well.";
		this.text13EN = "You can attack or unleash\nmagical spell while jumping, in\nmost cases it\'s very effective.";
		this.text16EN = "Okay, if you\'re ready, tap\nthe button and give it a try.";
		this.text17EN = "Well done ! You really catch my\neyes !  But there\'s something\nelse I\'d like to show you.";
		this.text19EN = "The ^cf00fRED BAR^cffff is your health.\nBe careful not to deplete it.";
		this.text20EN = "The ^c0bffBLUE BAR^cffff is your skill bar.\nUnleash magic or spin attack\nwill cost 1 of the 4.";
		this.text25EN = "This circle bar is your XP. Gain\nenough XP you\'ll gain a level\nand receive upgrade points.";
		this.text26EN = "You can allocate your upgrade\npoints to attributes or upgrade\nyour skill cards on the map.";
		this.text28EN = "Finally, tap here to pause the\nbattle and open your bag.";
		this.text30EN = "OKAY ! LET'S KICK SOME ASS ! !";
		// The English strings for ids 31 to 34 and 42 carry ^c sequences; the Chinese strings for
		// the same ids carry none.
		this.text31EN = "Notice the ^cfa0fB button^cffff mark on\nthe enemy\'s head ? That means\nyour enemies can be ^cf00fEXECUTED^cffff !";
		this.text32EN = "Pounce on to the enemy when\nyou are ^cfa0fCLOSE^cffff and tap \n^cfa0fB BUTTON^cffff.";
		this.text33EN = "You can catch the enemy and\nunleash the ^cf00fEXECUTION TECHNI\nQUE^cffff !";
		this.text34EN = "^cf00fEXECUTION TECHNIQUE^cffff can break\naway from the enemies and kill\nthe enemy immediately !";
		this.text41EN = "Hitting enemies gradually fills\nthis orb. It will shine and flash\nwhen it is full.";
		this.text42EN = "Then tap it to unleash the\npowerful ^cfa0fULTIMATE TECHNIQUE^cffff\nand FLIP the battle.";
		this.text45EN = "Ice magical spell can freeze\nenemies and make your attack\nmore effective.";
		this.text46EN = "Tap ^c0bffY BUTTON^cffff to unleash\nice magical spell when you\nselect \'\' Frozen Heart \'\'.";
		this.text47EN = "You can even call a magical\nhelper when you unleash the\n^cfa0fICE ULTIMATE TECHNIQUE^cffff !";
		this.text48EN = "This new button allows you to\nquickly switch between different\nmagical treasures.";
		this.text50EN = "Electric magical spell can give\nthe enemies continuous damage\nand paralyze them.";
		this.text51EN = "Hold down ^c0bffY BUTTON^cffff to\nunleash continuous electric\nshock !";
		this.text52EN = "You can also unleash all the\nelectricity when you unleash\n^cfa0fELECTRIC ULTIMATE TECHNIQUE^cffff !";
		// Ids 53 and 54 hold a single space in both languages, so typing either shows one blank
		// character after one wait in English, or two in Chinese.
		this.text53EN = " ";
		this.text54EN = " ";
		this.text55EN = "Tap the status button on\nthe map to enter the status\ninterface.";
		this.text56EN = "Then you can select the\noutfit you got on the panel\nto your left.";
		// The Chinese strings follow the same \n layout rule as the English ones, with at most two
		// breaks each.
		this.text01CH = "欢迎你！惊奇剑士！\n我是这个国家的君主！也就是你\n敬爱的国王陛下！";
		this.text03CH = "注意左下角的^c0aff深蓝色圆环^cffff！士兵！\n它能让你四处走动，还能改变你\n跳跃和攻击的方向！";
		this.text05CH = "利用^cf00f红色按钮^cffff来挥舞你的剑！战\n士和菜鸟的最大区别就是懂得如\n何在适当的时机对敌人施展攻击！";
		this.text07CH = "^c0bff蓝色按钮^cffff能够释放绚丽致命的奥\n术！也就是魔法！利用强大的魔\n法突破重围是十分重要的技巧！";
		this.text10CH = "注意那个^cfa0f黄色按钮^cffff，非常重要！\n它可以让你通过闪躲动作来躲避\n敌人的攻击！";
		this.text11CH = "^cfd0f经常闪躲寻找良机来突袭或缩短\n与敌人的距离也是保命的关键！^cffff\n这没什么丢人的！";
		this.text12CH = "^c0e0f绿色按钮^cffff能让你跳到空中！通过\n跳跃来躲避敌人的攻击也是个不\n错的点子！";
		this.text13CH = "在跳跃中同样可以施展攻击与魔\n法，后面还能学到其他只有在空\n中才能施展的招式！";
		this.text16CH = "下面试着利用剑和魔法，小试一\n下身手吧！加油！我看好你哦！";
		this.text17CH = "哇哦！还不错嘛，士兵！有些让\n我刮目相看了呢！不过还有一些\n事情需要告诉你，注意看好哦！";
		this.text19CH = "最上方的^cf00f红色气槽^cffff是你的生命值，\n时刻注意！不要丢了小命！";
		this.text20CH = "下方的^c0bff蓝色气槽^cffff是你的精力值，\n分成4格，每次释放魔法或者蓄\n力攻击会耗费1格。";
		this.text25CH = "边上的^cfa0f圆环气槽^cffff是你的经验值，\n每次攻击敌人都可以获得增长！";
		this.text26CH = "当经验值积满后，毫无疑问便可\n以提升你的等级！";
		this.text28CH = "右上角的按钮可以打开你的背包，\n选择使用一些有助于战斗的道具！";
		this.text30CH = "综合以上的知识，拿起剑，让我\n瞧瞧你是否能把这些活用到实战\n中！给我狠狠的踢敌人的屁股!!!";
		this.text31CH = "注意到敌人头上的B按钮标志\n了吗？这代表敌人进入了被终结\n状态！";
		this.text32CH = "这时候靠近敌人，并按下B按键\n毫不犹豫地扑上去!";
		this.text33CH = "接着便可抓住敌人并使出漂亮的\n终结技！";
		this.text34CH = "终结技可以冲破敌人的包围，瞬\n间瓦解敌人！快点来试一下！";
		this.text41CH = "左上角的这个圆形气槽是你的必\n杀按钮，当怒气值积满时，必杀\n按钮会发光并闪烁。";
		this.text42CH = "这个时候点击必杀按钮，就可以\n使出威力无比强大的必杀技，扭\n转局势。";
		this.text45CH = "冰魔法兼顾了控制力与攻击力，\n可以使你的进攻更为有效！";
		this.text46CH = "在冰魔法状态下，点击魔法按钮\n便可以释放冰属性的法术！其他\n属性的法术也一样！";
		this.text47CH = "另外在冰魔法状态下，释放必杀\n技可以召唤冰霜守护者！成为你\n在战斗中的得力帮手！";
		this.text48CH = "注意到这个新的按钮了吗？你可\n以轻触这个按钮在不同的宝物之\n间进行快速切换，非常方便！";
		this.text50CH = "雷魔法可以在牵制敌人行动的同\n时附加一定的伤害，可谓两全其\n美！";
		this.text51CH = "在雷魔法状态下，持续按住魔法\n按钮不放便可以释放持续的电流\n攻击！";
		this.text52CH = "另外在雷魔法状态下，必杀技会\n释放大范围的十万伏特！还不快\n去爽一下？";
		this.text53CH = " ";
		this.text54CH = " ";
		this.text55CH = "在地图页面点击角色按钮可以进\n入角色面板。";
		this.text56CH = "接着在角色面板左侧就可以更换\n你获得的战斗套装啦！";
	}

	/// <summary>
	/// Awake runs before Start, so language is known when Start picks the font; a missing
	/// "Language" entry means English.
	/// </summary>
	public virtual void Awake()
	{
		if (ES2.Exists("Language"))
		{
			this.language = ((int)ES2.Load<int>("Language"));
		}
		else
		{
			this.language = 0;
		}
		this.textMesh = ((tk2dTextMesh)this.GetComponent(typeof(tk2dTextMesh)));
		// thisTrans is fetched only if a position or scale flag is set, and Start reads it only
		// under those same flags, so the two checks must change together.
		if (!(this.usePosEN || (this.useScaleEN || (this.usePosCH || this.useScaleCH))))
		{
		}
		else
		{
			this.thisTrans = ((Transform)this.GetComponent(typeof(Transform)));
		}
	}

	/// <summary>
	/// Applies font and layout once. A language outside 0 and 1 matches neither block, and the mesh
	/// is committed with its authored font, position and scale.
	/// </summary>
	public virtual void Start()
	{
		if (this.language == 0)
		{
			this.textMesh.font = this.fontEN;
			if (this.usePosEN)
			{
				this.thisTrans.localPosition = this.posEN;
			}
			if (!this.useScaleEN)
			{
			}
			else
			{
				this.thisTrans.localScale = this.scaleEN;
			}
		}
		if (this.language == 1)
		{
			this.textMesh.font = this.fontCH;
			if (this.usePosCH)
			{
				this.thisTrans.localPosition = this.posCH;
			}
			if (!this.useScaleCH)
			{
			}
			else
			{
				this.thisTrans.localScale = this.scaleCH;
			}
		}
		this.textMesh.Commit();
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// Records the id and picks word from the chain for the current language, then types it out. An
	/// id without a branch, or a language other than 0 or 1, keeps word from an earlier call. text
	/// and word are fields shared by any overlapping runs of this coroutine.
	/// </summary>
	public virtual IEnumerator TypeText(int id)
	{
		// Resetting the prefix means the first loop step replaces whatever the mesh showed with
		// just the first character of the new message.
		this.text = string.Empty;
		this.textID = id;
		if (this.language == 0)
		{
			// Tests run in ascending id order and stop at the first match. For example,
			// TypeText(17) fails the tests for 1, 3, 5, 7, 10, 11, 12, 13 and 16, then matches on
			// the tenth.
			if (this.textID == 1)
			{
				this.word = this.text01EN;
			}
			else
			{
				if (this.textID == 3)
				{
					this.word = this.text03EN;
				}
				else
				{
					if (this.textID == 5)
					{
						this.word = this.text05EN;
					}
					else
					{
						if (this.textID == 7)
						{
							this.word = this.text07EN;
						}
						else
						{
							// There is no test for 8 or 9; such ids fall past every branch below.
							if (this.textID == 10)
							{
								this.word = this.text10EN;
							}
							else
							{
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
															if (this.textID == 25)
															{
																this.word = this.text25EN;
															}
															else
															{
																if (this.textID == 26)
																{
																	this.word = this.text26EN;
																}
																else
																{
																	if (this.textID == 28)
																	{
																		this.word = this.text28EN;
																	}
																	else
																	{
																		// TypeText(33) fails 18 tests (1 through 32 in the
																		// list) and matches on the 19th.
																		if (this.textID == 30)
																		{
																			this.word = this.text30EN;
																		}
																		else
																		{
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
																									if (this.textID == 45)
																									{
																										this.word = this.text45EN;
																									}
																									else
																									{
																										if (this.textID == 46)
																										{
																											this.word = this.text46EN;
																										}
																										else
																										{
																											if (this.textID == 47)
																											{
																												this.word = this.text47EN;
																											}
																											else
																											{
																												if (this.textID == 48)
																												{
																													this.word = this.text48EN;
																												}
																												else
																												{
																													// 50 to 56 is the longest run of consecutive ids; 49
																													// has no branch and falls through.
																													if (this.textID == 50)
																													{
																														this.word = this.text50EN;
																													}
																													else
																													{
																														if (this.textID == 51)
																														{
																															this.word = this.text51EN;
																														}
																														else
																														{
																															if (this.textID == 52)
																															{
																																this.word = this.text52EN;
																															}
																															else
																															{
																																// 53 and 54 select one-space strings, so the loop
																																// below runs once for them.
																																if (this.textID == 53)
																																{
																																	this.word = this.text53EN;
																																}
																																else
																																{
																																	if (this.textID == 54)
																																	{
																																		this.word = this.text54EN;
																																	}
																																	else
																																	{
																																		if (this.textID == 55)
																																		{
																																			this.word = this.text55EN;
																																		}
																																		else
																																		{
																																			// This is the last English test; an id that gets
																																			// here without matching, such as 2, 14 or 57, leaves
																																			// word as an earlier call set it.
																																			if (this.textID == 56)
																																			{
																																				this.word = this.text56EN;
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
		// The Chinese chain tests the same ids in the same order, so both chains must change
		// together. With language 1 the English chain above was skipped.
		if (this.language == 1)
		{
			// Example: TypeText(1) with language 1 matches on the first test and types text01CH.
			if (this.textID == 1)
			{
				this.word = this.text01CH;
			}
			else
			{
				if (this.textID == 3)
				{
					this.word = this.text03CH;
				}
				else
				{
					if (this.textID == 5)
					{
						this.word = this.text05CH;
					}
					else
					{
						if (this.textID == 7)
						{
							this.word = this.text07CH;
						}
						else
						{
							if (this.textID == 10)
							{
								this.word = this.text10CH;
							}
							else
							{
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
																	if (this.textID == 28)
																	{
																		this.word = this.text28CH;
																	}
																	else
																	{
																		if (this.textID == 30)
																		{
																			this.word = this.text30CH;
																		}
																		else
																		{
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
																									if (this.textID == 45)
																									{
																										this.word = this.text45CH;
																									}
																									else
																									{
																										if (this.textID == 46)
																										{
																											this.word = this.text46CH;
																										}
																										else
																										{
																											if (this.textID == 47)
																											{
																												this.word = this.text47CH;
																											}
																											else
																											{
																												if (this.textID == 48)
																												{
																													this.word = this.text48CH;
																												}
																												else
																												{
																													if (this.textID == 50)
																													{
																														this.word = this.text50CH;
																													}
																													else
																													{
																														if (this.textID == 51)
																														{
																															this.word = this.text51CH;
																														}
																														else
																														{
																															if (this.textID == 52)
																															{
																																this.word = this.text52CH;
																															}
																															else
																															{
																																// In Chinese too, 53 and 54 select a single space.
																																if (this.textID == 53)
																																{
																																	this.word = this.text53CH;
																																}
																																else
																																{
																																	if (this.textID == 54)
																																	{
																																		this.word = this.text54CH;
																																	}
																																	else
																																	{
																																		if (this.textID == 55)
																																		{
																																			this.word = this.text55CH;
																																		}
																																		else
																																		{
																																			// This is the last Chinese test; an unmatched id
																																			// leaves word from an earlier call, as in the
																																			// English chain.
																																			if (this.textID == 56)
																																			{
																																				this.word = this.text56CH;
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
		// Example: TypeText(5) in English types "Tap ^cf00fX BUTTON^cffff to attack !", 36
		// characters counting both ^c sequences, so there are 36 commits and 36 waits.
		char[] cs = this.word.ToCharArray();
		for (int i = 0; i < ((Array)cs).Length; i++)
		{
			// Appends the next character with the Boo runtime's string-plus-char addition; the
			// whole prefix is then sent to the mesh.
			this.text = RuntimeServices.op_Addition(this.text, cs[i]);
			this.textMesh.text = this.text;
			// Committing on every step rebuilds the mesh once per character, so the reveal is
			// visible as it grows.
			this.textMesh.Commit();
			if (this.language == 0)
			{
				// The request scales with Time.timeScale; at timeScale 0.5 each wait asks for
				// 0.0005 s.
				yield return new WaitForSeconds(this.letterPause * Time.timeScale);
			}
			if (this.language == 1)
			{
				// Two waits per Chinese character make its reveal take twice as long per character
				// as English for the same letterPause.
				yield return new WaitForSeconds(this.letterPause * Time.timeScale);
				yield return new WaitForSeconds(this.letterPause * Time.timeScale);
			}
		}
	}

	public virtual void Main()
	{
	}
}

/*
 * Shows item descriptions typed out one character at a time, in English for language 0 or Chinese
 * for language 1. The constructor fills nine strings per language. Awake reads the stored language
 * and fetches the components, and Start loads the matching font from Resources and applies
 * optional position and scale. A caller then runs TypeText(id) as a coroutine, which picks the
 * string for ids 1 to 9 and reveals it character by character, committing the mesh after each one.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using Boo.Lang;

[System.Serializable]
public class TypeItemInfo : MonoBehaviour
{
	/// <summary>
	/// Seconds requested per wait; English waits once per character and Chinese twice.
	/// </summary>
	public float letterPause;
	private String word;
	/// <summary>
	/// Starts at -1 and afterwards holds the id from the latest TypeText call.
	/// </summary>
	public int textID;
	private String text01EN;
	private String text02EN;
	private String text03EN;
	private String text04EN;
	private String text05EN;
	private String text06EN;
	private String text07EN;
	private String text08EN;
	private String text09EN;
	private String text01CH;
	private String text02CH;
	private String text03CH;
	private String text04CH;
	private String text05CH;
	private String text06CH;
	private String text07CH;
	private String text08CH;
	private String text09CH;
	/// <summary>
	/// The part of word shown so far; each TypeText call resets it to empty before it grows again.
	/// </summary>
	private String text;
	private tk2dTextMesh textMesh;
	private GameObject fontDataObj;
	private tk2dFontData fontData;
	public bool usePosEN;
	public Vector3 posEN;
	public bool useScaleEN;
	public Vector3 scaleEN;
	public bool usePosCH;
	public Vector3 posCH;
	public bool useScaleCH;
	public Vector3 scaleCH;
	private int language;
	private GameLogic gl;
	private Transform thisTrans;

	public TypeItemInfo()
	{
		// 0.001 s is shorter than a frame, and a WaitForSeconds never resumes before a later
		// frame, so English reveals about one character per frame and Chinese about one per two
		// frames.
		this.letterPause = 0.001f;
		this.textID = (-1);
		// Line breaks are written into the strings with \n, at most two per string; ids 4 and 6
		// hold ten dots in both languages.
		this.text01EN = "Health potion, restores your\nhealth.";
		this.text02EN = "Mana potion, enhance SP\nrecovery speed for 30 secs.";
		this.text03EN = "Power potion, increases\nattack power for 30 secs.";
		this.text04EN = "..........";
		this.text05EN = "Feather of the immortal bird,\nget a second chance in life.";
		this.text06EN = "..........";
		this.text07EN = "A pair of magical gloves\nwith burning fire, it\'ll burn\nanything you touch.";
		this.text08EN = "A cold and hard heart, seems\nto have been frozen by some\npowerful magic.";
		this.text09EN = "A skull like electronic compo\nnent with electric current, it\'s\npart of a high-tech product.";
		this.text01CH = "美味的果汁, 一种很好喝的饮料,\n使用后可恢复大量HP .";
		this.text02CH = "可使人活力充沛的神奇药水, 可\n提升魔力恢复速度, 持续30秒 .";
		this.text03CH = "矮人力量药剂, 可刺激肾上腺素\n分泌从而提升力量, 持续30秒 .";
		this.text04CH = "..........";
		this.text05CH = "不死鸟的羽毛, 传说有使人起死\n回生的功效 .";
		this.text06CH = "..........";
		this.text07CH = "一副炽热的蕴藏着火之力量的\n手套, 任何碰触到的东西都会被\n点燃 .";
		this.text08CH = "一颗冰冷而坚硬的怪物心脏, 看\n起来像是被某种神秘的魔法冰\n封了起来, 还能用来解暑 .";
		this.text09CH = "不停地涌动着电流的机械头骨元\n件, 应该是某种高等科技下的\n产物, 小心触电 .";
	}

	public virtual void OnDestroy()
	{
		this.textMesh = null;
		this.thisTrans = null;
	}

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
		this.gl = ((GameLogic)((GameObject)GameObject.FindWithTag("GameLogic")).GetComponent(typeof(GameLogic)));
		this.textMesh = ((tk2dTextMesh)this.GetComponent(typeof(tk2dTextMesh)));
		if (!(this.usePosEN || (this.useScaleEN || (this.usePosCH || this.useScaleCH))))
		{
		}
		else
		{
			this.thisTrans = ((Transform)this.GetComponent(typeof(Transform)));
		}
	}

	public virtual void Start()
	{
		if (this.language == 0)
		{
			// The asset must exist at this path under a Resources folder and carry a tk2dFontData
			// component; if it is missing, Resources.Load gives null and the next line throws
			// before the mesh is committed.
			this.fontDataObj = ((GameObject)Resources.Load("Font/NewFont01_Small/NewFont01_Smalldata"));
			this.fontData = ((tk2dFontData)this.fontDataObj.GetComponent(typeof(tk2dFontData)));
			this.textMesh.font = this.fontData;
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
			this.fontDataObj = ((GameObject)Resources.Load("Font/ChineseFont01/ChineseFont01data"));
			this.fontData = ((tk2dFontData)this.fontDataObj.GetComponent(typeof(tk2dFontData)));
			this.textMesh.font = this.fontData;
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
	/// Sets textID, then chooses word from the language and the id, then appends one character per
	/// step with a pause after each. An id outside 1 to 9, or a language other than 0 or 1, matches
	/// nothing and keeps word from an earlier call. text and word are fields, so two overlapping
	/// runs write into the same text.
	/// </summary>
	public virtual IEnumerator TypeText(int id)
	{
		this.text = string.Empty;
		this.textID = id;
		if (this.language == 0)
		{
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
										}
									}
								}
							}
						}
					}
				}
			}
		}
		if (this.language == 1)
		{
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
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// Example: TypeText(3) in English picks a 49-character string (the \n counts as one), so
		// the loop commits 49 times with 49 waits of 0.001 s at timeScale 1.
		char[] cs = this.word.ToCharArray();
		for (int i = 0; i < ((Array)cs).Length; i++)
		{
			// Appends the next character with the Boo runtime's string-plus-char addition, then
			// sends the whole prefix to the mesh and commits so it redraws.
			this.text = RuntimeServices.op_Addition(this.text, cs[i]);
			this.textMesh.text = this.text;
			this.textMesh.Commit();
			if (this.language == 0)
			{
				// The request scales with Time.timeScale; at timeScale 0.5 each wait asks for
				// 0.0005 s.
				yield return new WaitForSeconds(this.letterPause * Time.timeScale);
			}
			if (this.language == 1)
			{
				// With two waits per character, Chinese runs at half the English pace per
				// character for the same letterPause.
				yield return new WaitForSeconds(this.letterPause * Time.timeScale);
				yield return new WaitForSeconds(this.letterPause * Time.timeScale);
			}
		}
	}

	public virtual void Main()
	{
	}
}

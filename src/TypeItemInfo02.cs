/*
 * Types a short usage prompt for an item into a tk2dTextMesh, in English for language 0 and
 * Chinese for 1, using ids 1 to 9. Awake reads the stored language and fetches the components.
 * Start loads the font from Resources and applies optional position and scale. TypeText(id), run
 * as a coroutine, reveals the chosen prompt one character at a time and commits the mesh after
 * each.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using Boo.Lang;

[System.Serializable]
public class TypeItemInfo02 : MonoBehaviour
{
	public float letterPause;
	private String word;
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

	public TypeItemInfo02()
	{
		this.letterPause = 0.001f;
		// Holds -1 until the first TypeText call replaces it with the requested id.
		this.textID = (-1);
		// Ids 1 to 4 and 6 share one prompt and 5 has its own; 7 to 9 hold a single space, so
		// typing them shows one blank after one wait in English, or two in Chinese.
		this.text01EN = "Tap again to use.";
		this.text02EN = "Tap again to use.";
		this.text03EN = "Tap again to use.";
		this.text04EN = "Tap again to use.";
		this.text05EN = "Use when you die.";
		this.text06EN = "Tap again to use.";
		this.text07EN = " ";
		this.text08EN = " ";
		this.text09EN = " ";
		this.text01CH = "再次点击即可使用";
		this.text02CH = "再次点击即可使用";
		this.text03CH = "再次点击即可使用";
		this.text04CH = "再次点击即可使用";
		this.text05CH = "死亡后可以使用";
		this.text06CH = "再次点击即可使用";
		this.text07CH = " ";
		this.text08CH = " ";
		this.text09CH = " ";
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
			// Fetched only when a position or scale flag is on; Start uses it only under the same
			// flags.
			this.thisTrans = ((Transform)this.GetComponent(typeof(Transform)));
		}
	}

	public virtual void Start()
	{
		if (this.language == 0)
		{
			// This asset must exist under a Resources folder with a tk2dFontData component; a
			// missing asset makes Resources.Load return null, and the next line then throws.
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
			// The Chinese font is loaded the same way, so the same precondition holds for this
			// path.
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
	/// Clears the shown text, records the id, then the two if chains pick word by language. Because
	/// each branch is an if rather than an else, at most one chain runs. An unmatched id, or a
	/// language outside 0 and 1, keeps word from an earlier call.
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
		// Example: TypeText(5) in English types "Use when you die.", 17 characters, so there are
		// 17 commits and 17 waits. The 7-character Chinese prompt takes 14 waits.
		char[] cs = this.word.ToCharArray();
		for (int i = 0; i < ((Array)cs).Length; i++)
		{
			// Each step re-sends the full prefix and commits, so the mesh is rebuilt once per
			// character.
			this.text = RuntimeServices.op_Addition(this.text, cs[i]);
			this.textMesh.text = this.text;
			this.textMesh.Commit();
			if (this.language == 0)
			{
				yield return new WaitForSeconds(this.letterPause * Time.timeScale);
			}
			if (this.language == 1)
			{
				// Chinese takes two waits per character, which doubles the time per character.
				yield return new WaitForSeconds(this.letterPause * Time.timeScale);
				yield return new WaitForSeconds(this.letterPause * Time.timeScale);
			}
		}
	}

	public virtual void Main()
	{
	}
}

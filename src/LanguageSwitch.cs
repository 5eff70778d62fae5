/*
 * Sets up a tk2dTextMesh once for the stored language. Awake reads the saved "Language" int (0
 * when nothing is stored) and fetches the components. Start then applies the English or Chinese
 * font, can replace the text in Chinese, can move or rescale the transform, and commits the mesh.
 * A language other than 0 or 1 leaves the font, text and layout as authored, but the mesh is still
 * committed.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class LanguageSwitch : MonoBehaviour
{
	public tk2dFontData fontEN;
	public bool usePosEN;
	public Vector3 posEN;
	public bool useScaleEN;
	public Vector3 scaleEN;
	public tk2dFontData fontCH;
	public String textCH;
	public bool useTextCH;
	public bool usePosCH;
	public Vector3 posCH;
	public bool useScaleCH;
	public Vector3 scaleCH;
	private int language;
	private tk2dTextMesh textMesh;
	private Transform thisTrans;

	public LanguageSwitch()
	{
		// This is the default for a newly added component; a value saved with the scene or prefab
		// replaces it.
		this.useTextCH = true;
	}

	public virtual void OnDestroy()
	{
		this.fontEN = null;
		this.fontCH = null;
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
		this.textMesh = ((tk2dTextMesh)this.GetComponent(typeof(tk2dTextMesh)));
		// thisTrans is fetched only when a position or scale flag is set, and Start reads it only
		// under those same flags, so the two checks must stay in step.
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
			if (this.useTextCH)
			{
				this.textMesh.text = this.textCH;
			}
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

	public virtual void Main()
	{
	}
}

/*
 * Does the same per-language setup as LanguageSwitch, without text replacement. Awake reads the
 * stored "Language" int (defaulting to 0) and fetches the components. Start applies the matching
 * font and the optional position and scale, then commits the mesh so the change is drawn.
 */
using System;
using UnityEngine;

[System.Serializable]
public class LanguageSwitch_SkillUnlock : MonoBehaviour
{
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
	private tk2dTextMesh textMesh;
	private Transform thisTrans;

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
		// thisTrans stays null unless one of these four flags is set; Start touches it only under
		// the same flags.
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

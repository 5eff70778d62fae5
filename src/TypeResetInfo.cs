/*
 * Shows a fixed confirmation prompt, in English or Chinese, for resetting either skill points (id
 * 1) or stat points (id 2) on a tk2d text mesh. Awake reads the saved language and caches the
 * mesh. Start then applies the matching font and overrides and writes the whole prompt at once,
 * not character by character.
 */
using System;
using UnityEngine;
[System.Serializable]
public class TypeResetInfo : MonoBehaviour
{
	/// <summary>
	/// Set in the Inspector: 1 picks the skill-point prompt, 2 the stat-point prompt, and any other
	/// value leaves the mesh text unchanged.
	/// </summary>
	public int id;
	private int textID = -1;
	private string text01EN = ("Really want to reset" + "\nthe skill points?");
	private string text01CH = ("确定要重置所" + "\n    有技能点数吗？");
	private string text02EN = ("Really want to reset" + "\nthe stats points?");
	private string text02CH = ("确定要重置所" + "\n    有属性点数吗？");
	private string text;
	private tk2dTextMesh textMesh;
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
	public void Awake()
	{
		if (ES2.Exists("Language")) 
			language = ES2.Load<int>("Language"); 
		else 
			language = 0;
		textMesh = (tk2dTextMesh) GetComponent(typeof(tk2dTextMesh));
		if (usePosEN || useScaleEN || usePosCH || useScaleCH) 
			thisTrans = (Transform) GetComponent(typeof(Transform));
	}
	public void Start()
	{
		if (language == 0)
		{
			textMesh.font = fontEN;
			if (usePosEN) 
				thisTrans.localPosition = posEN;
			if (useScaleEN) 
				thisTrans.localScale = scaleEN;
		}
		if (language == 1)
		{
			textMesh.font = fontCH;
			if (usePosCH) 
				thisTrans.localPosition = posCH;
			if (useScaleCH) 
				thisTrans.localScale = scaleCH;
		}
		textMesh.Commit();
		// Runs only once, after the font is set. Changing id later has no effect unless TypeText
		// is called again.
		TypeText();
	}
	public void Update()
	{
	}
	public void TypeText()
	{
		text = string.Empty;
		textID = id;
		if (language == 0)
		{
			if (textID == 1) 
				textMesh.text = text01EN;
			else if (textID == 2) 
				textMesh.text = text02EN;
		}
		if (language == 1)
		{
			if (textID == 1) 
				textMesh.text = text01CH;
			else if (textID == 2) 
				textMesh.text = text02CH;
		}
	}
}

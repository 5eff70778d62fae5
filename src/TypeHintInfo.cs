using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// Types the king's message under an unlock banner (LevelHintCtrl), one letter at a time like the
/// other Type*Info typers. Ids: 1 charge move, 2 whirl move, 3 smash move, 4 super move, 5 ice
/// ability, 6 electric ability, 7 new outfit.
/// </summary>
[System.Serializable]
public class TypeHintInfo : MonoBehaviour
{
	/// <summary>
	/// Seconds between characters, scaled as in TypePetsInfo.
	/// </summary>
	public float letterPause;
	private string word;
	public int textID = -1;
	private string text01EN = ("You have learned a new move" + "\nthat charges up your attack!");
	private string text02EN = ("You have learned a new move" + "\nthat whirls through enemies!");
	private string text03EN = ("You have learned a new move" + "\nthat smashes the ground!");
	private string text04EN = ("You have learned your" + "\nsuper move!");
	private string text05EN = ("You have found the power" + "\nof ice!");
	private string text06EN = ("You have found the power" + "\nof lightning!");
	private string text07EN = ("You have found a new outfit." + "\nTry it on in the map!");
	private string text01CH = "你学会了蓄力攻击的新招式！";
	private string text02CH = "你学会了旋风斩的新招式！";
	private string text03CH = "你学会了重击地面的新招式！";
	private string text04CH = "你学会了必杀技！";
	private string text05CH = "你获得了冰之力量！";
	private string text06CH = "你获得了雷之力量！";
	private string text07CH = ("你获得了新服装" + "\n到地图上换上试试吧！");
	private string text;
	private tk2dTextMesh textMesh;
	private int language;

	public virtual void Awake()
	{
		// 0 means English and 1 means Chinese; no saved choice means English.
		if (ES2.Exists("Language"))
			language = ES2.Load<int>("Language");
		else
			language = 0;
		textMesh = (tk2dTextMesh)GetComponent(typeof(tk2dTextMesh));
	}

	public virtual IEnumerator TypeText(int id)
	{
		text = string.Empty;
		textID = id;
		word = string.Empty;
		if (language == 0)
		{
			if (textID == 1) word = text01EN;
			else if (textID == 2) word = text02EN;
			else if (textID == 3) word = text03EN;
			else if (textID == 4) word = text04EN;
			else if (textID == 5) word = text05EN;
			else if (textID == 6) word = text06EN;
			else if (textID == 7) word = text07EN;
		}
		if (language == 1)
		{
			if (textID == 1) word = text01CH;
			else if (textID == 2) word = text02CH;
			else if (textID == 3) word = text03CH;
			else if (textID == 4) word = text04CH;
			else if (textID == 5) word = text05CH;
			else if (textID == 6) word = text06CH;
			else if (textID == 7) word = text07CH;
		}
		int i = 0;
		char[] chars = word.ToCharArray();
		int L = chars.Length;
		while (i < L)
		{
			text = text + chars[i];
			textMesh.text = text;
			textMesh.Commit();
			yield return new WaitForSeconds(letterPause * Time.timeScale);
			i++;
		}
	}
}

/*
 * Shows a short word as individually animated letters, using up to seven tk2d text meshes that
 * each have their own Transform slot and Animation component. A word coroutine such as Poetic or
 * Fancy stops the other word coroutines, hides every letter, cancels any running letter
 * coroutines, and places each used letter with a fixed position, z rotation and scale. It then
 * starts the letter coroutines Text1 to TextN one textSpeed apart, flashes the used letters in
 * flashColor, and sets them back to their base color. The private baseColor field is the shared
 * state: each letter coroutine reads it at the moment it starts, and TextColorToBase reads it
 * later.
 */
using System;
using System.Collections;

[Serializable]
public class HitsAppraiseText : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Seconds between the start of one letter coroutine and the next. The word coroutines also
	/// multiply it by the letter count to time the flash.
	/// </summary>
	public float textSpeed;
	/// <summary>
	/// First hold inside each letter coroutine, between the first and second "HitAppr" plays. Each
	/// word coroutine also uses it to time the flash, so it sets the overall length of a word.
	/// </summary>
	public float textDur1;
	/// <summary>
	/// Second hold inside each letter coroutine, between the second and third "HitAppr" plays.
	/// </summary>
	public float textDur2;
	/// <summary>
	/// Transforms that the word coroutines reposition, rotate and scale, one per letter slot. They
	/// are kept separately from the text meshes below, so they can be whatever parent or object the
	/// scene gives each letter.
	/// </summary>
	public UnityEngine.Transform text1Pos;
	public UnityEngine.Transform text2Pos;
	public UnityEngine.Transform text3Pos;
	public UnityEngine.Transform text4Pos;
	public UnityEngine.Transform text5Pos;
	public UnityEngine.Transform text6Pos;
	public UnityEngine.Transform text7Pos;
	/// <summary>
	/// Text meshes for the seven letter slots. Their text and color are written directly, and Awake
	/// reads the Animation component from each one's GameObject.
	/// </summary>
	public tk2dTextMesh text1;
	public tk2dTextMesh text2;
	public tk2dTextMesh text3;
	public tk2dTextMesh text4;
	public tk2dTextMesh text5;
	public tk2dTextMesh text6;
	public tk2dTextMesh text7;
	/// <summary>
	/// Palette for the words: each word coroutine copies one of these into baseColor. Fancy and
	/// TextColorToBase(8) use color01, color02, color03, color05, color07 and color06 per letter,
	/// in that order.
	/// </summary>
	public UnityEngine.Color color01;
	public UnityEngine.Color color02;
	public UnityEngine.Color color03;
	public UnityEngine.Color color04;
	public UnityEngine.Color color05;
	public UnityEngine.Color color06;
	public UnityEngine.Color color07;
	/// <summary>
	/// Color that TextColorToFlash gives the letters. The whole Color is assigned, so its alpha
	/// decides how visible the letters are during the flash.
	/// </summary>
	public UnityEngine.Color flashColor;
	/// <summary>
	/// Color given to a letter when its coroutine starts, and to all used letters by
	/// TextColorToBase(5 to 7). It is written by the word coroutines and read by TextN and
	/// TextColorToBase.
	/// </summary>
	private UnityEngine.Color baseColor;
	/// <summary>
	/// Animation components cached in Awake. The TextN coroutines play "HitAppr" on them, so they
	/// have to be set before any letter coroutine runs.
	/// </summary>
	private UnityEngine.Animation text1Anim;
	private UnityEngine.Animation text2Anim;
	private UnityEngine.Animation text3Anim;
	private UnityEngine.Animation text4Anim;
	private UnityEngine.Animation text5Anim;
	private UnityEngine.Animation text6Anim;
	private UnityEngine.Animation text7Anim;
	/// <summary>
	/// Transform of this object, cached in Awake.
	/// </summary>
	private UnityEngine.Transform thisTrans;

	/// <summary>
	/// Caches this object's Transform and the Animation component on each text mesh's GameObject.
	/// It uses GetComponent with a Type and then casts, so a GameObject with no Animation leaves
	/// that field null. All seven text fields must be assigned in the inspector, or the matching
	/// line throws.
	/// </summary>
	public virtual void Awake()
	{
		thisTrans = (UnityEngine.Transform)GetComponent(typeof(UnityEngine.Transform));
		text1Anim = (UnityEngine.Animation)text1.gameObject.GetComponent(typeof(UnityEngine.Animation));
		text2Anim = (UnityEngine.Animation)text2.gameObject.GetComponent(typeof(UnityEngine.Animation));
		text3Anim = (UnityEngine.Animation)text3.gameObject.GetComponent(typeof(UnityEngine.Animation));
		text4Anim = (UnityEngine.Animation)text4.gameObject.GetComponent(typeof(UnityEngine.Animation));
		text5Anim = (UnityEngine.Animation)text5.gameObject.GetComponent(typeof(UnityEngine.Animation));
		text6Anim = (UnityEngine.Animation)text6.gameObject.GetComponent(typeof(UnityEngine.Animation));
		text7Anim = (UnityEngine.Animation)text7.gameObject.GetComponent(typeof(UnityEngine.Animation));
	}

	// / ----------NON EVENT----------

	public virtual void Start()
	{

		// Hides all seven letters at startup by setting alpha to zero and keeping RGB. A Color is
		// a struct, so each one is copied, changed and written back. RestoreAlpha repeats this
		// same sequence.
		System.Int32 _loc1 = 0;
		UnityEngine.Color _loc2 = text1.color;
		// The int 0 converts implicitly to the float alpha channel, so this is alpha 0.0.
		_loc2.a = _loc1;
		text1.color = _loc2;
		System.Int32 _loc3 = 0;
		UnityEngine.Color _loc4 = text2.color;
		_loc4.a = _loc3;
		text2.color = _loc4;
		System.Int32 _loc5 = 0;
		UnityEngine.Color _loc6 = text3.color;
		_loc6.a = _loc5;
		text3.color = _loc6;
		System.Int32 _loc7 = 0;
		UnityEngine.Color _loc8 = text4.color;
		_loc8.a = _loc7;
		text4.color = _loc8;
		System.Int32 _loc9 = 0;
		UnityEngine.Color _loc10 = text5.color;
		_loc10.a = _loc9;
		text5.color = _loc10;
		System.Int32 _loc11 = 0;
		UnityEngine.Color _loc12 = text6.color;
		_loc12.a = _loc11;
		text6.color = _loc12;
		System.Int32 _loc13 = 0;
		UnityEngine.Color _loc14 = text7.color;
		_loc14.a = _loc13;
		text7.color = _loc14;
	}

	/// <summary>
	/// Empty per-frame hook: all timing in this component is done by coroutines.
	/// </summary>
	public virtual void Update()
	{
	}

	// / ----------GENERAL USE----------
	public virtual IEnumerator Text1()
	{
		// Animates one letter over textDur1 + textDur2 + 0.03 seconds. It plays "HitAppr" three
		// times, once at the start and once after each hold, then hides the letter. For example,
		// with textDur1 = 1 and textDur2 = 0.5, the plays happen at 0, 1 and 1.5 seconds, and
		// alpha drops to 0 at 1.53.
		text1Anim.Play("HitAppr");
		// A coroutine started with StartCoroutine runs up to its first yield right away, so this
		// line reads baseColor at the moment the word coroutine starts it. That is why Fancy can
		// change baseColor just before each StartCoroutine and give every letter its own color.
		text1.color = baseColor;
		yield return new UnityEngine.WaitForSeconds(textDur1);
		text1Anim.Play("HitAppr");
		yield return new UnityEngine.WaitForSeconds(textDur2);
		text1Anim.Play("HitAppr");
		// A brief pause after the third play and before the letter is hidden.
		yield return new UnityEngine.WaitForSeconds(0.03f);
		// Keeps the RGB the letter has at this point, including any flash or base color set
		// meanwhile, and sets only alpha to zero.
		System.Int32 _loc2 = 0;
		UnityEngine.Color _loc1 = text1.color;
		_loc1.a = _loc2;
		text1.color = _loc1;
	}

	/// <summary>
	/// Same timeline as Text1, applied to text2 and its Animation.
	/// </summary>
	public virtual IEnumerator Text2()
	{
		text2Anim.Play("HitAppr");
		text2.color = baseColor;
		yield return new UnityEngine.WaitForSeconds(textDur1);
		text2Anim.Play("HitAppr");
		yield return new UnityEngine.WaitForSeconds(textDur2);
		text2Anim.Play("HitAppr");
		yield return new UnityEngine.WaitForSeconds(0.03f);
		System.Int32 _loc2 = 0;
		UnityEngine.Color _loc1 = text2.color;
		_loc1.a = _loc2;
		text2.color = _loc1;
	}

	/// <summary>
	/// Same timeline as Text1, applied to text3.
	/// </summary>
	public virtual IEnumerator Text3()
	{
		text3Anim.Play("HitAppr");
		text3.color = baseColor;
		yield return new UnityEngine.WaitForSeconds(textDur1);
		text3Anim.Play("HitAppr");
		yield return new UnityEngine.WaitForSeconds(textDur2);
		text3Anim.Play("HitAppr");
		yield return new UnityEngine.WaitForSeconds(0.03f);
		System.Int32 _loc2 = 0;
		UnityEngine.Color _loc1 = text3.color;
		_loc1.a = _loc2;
		text3.color = _loc1;
	}

	/// <summary>
	/// Same timeline as Text1, applied to text4.
	/// </summary>
	public virtual IEnumerator Text4()
	{
		text4Anim.Play("HitAppr");
		text4.color = baseColor;
		yield return new UnityEngine.WaitForSeconds(textDur1);
		text4Anim.Play("HitAppr");
		yield return new UnityEngine.WaitForSeconds(textDur2);
		text4Anim.Play("HitAppr");
		yield return new UnityEngine.WaitForSeconds(0.03f);
		System.Int32 _loc2 = 0;
		UnityEngine.Color _loc1 = text4.color;
		_loc1.a = _loc2;
		text4.color = _loc1;
	}

	/// <summary>
	/// Same timeline as Text1, applied to text5. This is the last letter of the five-letter words
	/// Sweet and Swell.
	/// </summary>
	public virtual IEnumerator Text5()
	{
		text5Anim.Play("HitAppr");
		text5.color = baseColor;
		yield return new UnityEngine.WaitForSeconds(textDur1);
		text5Anim.Play("HitAppr");
		yield return new UnityEngine.WaitForSeconds(textDur2);
		text5Anim.Play("HitAppr");
		yield return new UnityEngine.WaitForSeconds(0.03f);
		System.Int32 _loc2 = 0;
		UnityEngine.Color _loc1 = text5.color;
		_loc1.a = _loc2;
		text5.color = _loc1;
	}

	/// <summary>
	/// Same timeline as Text1, applied to text6. This is the last letter of Poetic.
	/// </summary>
	public virtual IEnumerator Text6()
	{
		text6Anim.Play("HitAppr");
		text6.color = baseColor;
		yield return new UnityEngine.WaitForSeconds(textDur1);
		text6Anim.Play("HitAppr");
		yield return new UnityEngine.WaitForSeconds(textDur2);
		text6Anim.Play("HitAppr");
		yield return new UnityEngine.WaitForSeconds(0.03f);
		System.Int32 _loc2 = 0;
		UnityEngine.Color _loc1 = text6.color;
		_loc1.a = _loc2;
		text6.color = _loc1;
	}

	/// <summary>
	/// Same timeline as Text1, applied to text7. It is started only by the seven-letter words.
	/// </summary>
	public virtual IEnumerator Text7()
	{
		text7Anim.Play("HitAppr");
		text7.color = baseColor;
		yield return new UnityEngine.WaitForSeconds(textDur1);
		text7Anim.Play("HitAppr");
		yield return new UnityEngine.WaitForSeconds(textDur2);
		text7Anim.Play("HitAppr");
		yield return new UnityEngine.WaitForSeconds(0.03f);
		System.Int32 _loc2 = 0;
		UnityEngine.Color _loc1 = text7.color;
		_loc1.a = _loc2;
		text7.color = _loc1;
	}

	/// <summary>
	/// Sets alpha to zero on all seven letters and keeps their RGB. The word coroutines call it
	/// before laying out a new word, so slots the new word does not use stay invisible. For
	/// example, after Lovable (7 letters) this hides text6 and text7 before Sweet (5 letters) runs.
	/// </summary>
	public virtual void RestoreAlpha()
	{
		System.Int32 _loc1 = 0;
		UnityEngine.Color _loc2 = text1.color;
		_loc2.a = _loc1;
		text1.color = _loc2;
		System.Int32 _loc3 = 0;
		UnityEngine.Color _loc4 = text2.color;
		_loc4.a = _loc3;
		text2.color = _loc4;
		System.Int32 _loc5 = 0;
		UnityEngine.Color _loc6 = text3.color;
		_loc6.a = _loc5;
		text3.color = _loc6;
		System.Int32 _loc7 = 0;
		UnityEngine.Color _loc8 = text4.color;
		_loc8.a = _loc7;
		text4.color = _loc8;
		System.Int32 _loc9 = 0;
		UnityEngine.Color _loc10 = text5.color;
		_loc10.a = _loc9;
		text5.color = _loc10;
		System.Int32 _loc11 = 0;
		UnityEngine.Color _loc12 = text6.color;
		_loc12.a = _loc11;
		text6.color = _loc12;
		System.Int32 _loc13 = 0;
		UnityEngine.Color _loc14 = text7.color;
		_loc14.a = _loc13;
		text7.color = _loc14;
	}

	/// <summary>
	/// Stops the letter coroutines by name. Unity's StopCoroutine(string) only stops coroutines
	/// that were started with the string overload, which is how every word coroutine here starts
	/// Text1 to Text7. Without this call, a letter from the previous word could hide or recolor a
	/// letter of the new word partway through.
	/// </summary>
	public virtual void StopCoroutineText()
	{
		StopCoroutine("Text1");
		StopCoroutine("Text2");
		StopCoroutine("Text3");
		StopCoroutine("Text4");
		StopCoroutine("Text5");
		StopCoroutine("Text6");
		StopCoroutine("Text7");
	}

	/// <summary>
	/// Sets the first index letters to flashColor. The only accepted counts are 5, 6 and 7,
	/// matching the word lengths; any other value changes nothing. For example, index 6 recolors
	/// text1 to text6 and leaves text7 as it is.
	/// </summary>
	public virtual void TextColorToFlash(System.Int32 index)
	{
		if (index == 5)
		{
			text1.color = flashColor;
			text2.color = flashColor;
			text3.color = flashColor;
			text4.color = flashColor;
			text5.color = flashColor;
		}

		// Word length six, as used by Poetic.
		if (index == 6)
		{
			text1.color = flashColor;
			text2.color = flashColor;
			text3.color = flashColor;
			text4.color = flashColor;
			text5.color = flashColor;
			text6.color = flashColor;
		}

		// Word length seven, as used by Lovable, Naughty, Stylish and Fancy.
		if (index == 7)
		{
			text1.color = flashColor;
			text2.color = flashColor;
			text3.color = flashColor;
			text4.color = flashColor;
			text5.color = flashColor;
			text6.color = flashColor;
			text7.color = flashColor;
		}
	}

	/// <summary>
	/// Undoes the flash. For 5, 6 or 7 it gives the first index letters the current baseColor. For
	/// 8 it gives each of the seven letters its own fixed palette color. Any other value changes
	/// nothing.
	/// </summary>
	public virtual void TextColorToBase(System.Int32 index)
	{
		if (index == 5)
		{
			text1.color = baseColor;
			text2.color = baseColor;
			text3.color = baseColor;
			text4.color = baseColor;
			text5.color = baseColor;
		}

		if (index == 6)
		{
			text1.color = baseColor;
			text2.color = baseColor;
			text3.color = baseColor;
			text4.color = baseColor;
			text5.color = baseColor;
			text6.color = baseColor;
		}

		if (index == 7)
		{
			text1.color = baseColor;
			text2.color = baseColor;
			text3.color = baseColor;
			text4.color = baseColor;
			text5.color = baseColor;
			text6.color = baseColor;
			text7.color = baseColor;
		}

		// Per-letter colors in the same order Fancy uses when it starts each letter. By the time
		// Fancy ends, baseColor holds color06, so index 7 would paint every letter color06. Index
		// 8 brings back the different color for each letter.
		if (index == 8)
		{
			text1.color = color01;
			text2.color = color02;
			text3.color = color03;
			text4.color = color05;
			text5.color = color07;
			text6.color = color06;
			text7.color = color06;
		}
	}

	// / ----------POETIC----------
	public virtual IEnumerator Poetic()
	{
		// Shows the six-letter word across text1 to text6. It first stops the other five word
		// coroutines, but not itself. Those name-based stops only take effect if the word
		// coroutines were started by name.
		StopCoroutine("Lovable");
		StopCoroutine("Sweet");
		StopCoroutine("Naughty");
		StopCoroutine("Swell");
		StopCoroutine("Stylish");
		StopCoroutine("Fancy");
		// Sets the base color before StartCoroutine("Text1"), because each letter coroutine reads
		// baseColor as soon as it starts.
		baseColor = color02;
		// Hides every slot, including text7, which this six-letter word neither positions nor
		// starts.
		RestoreAlpha();
		// Cancels letter coroutines left over from an earlier word, so none of them hides or
		// recolors a letter of this word later on.
		StopCoroutineText();
		// Fixed layout for letter 1. The positions, angles and scales for each word are set here
		// as literals rather than in the inspector.
		text1Pos.localPosition = new UnityEngine.Vector3(-0.476f, 0.209f, 0);
		// Sets only the z Euler angle of the world rotation, keeping its x and y. Because a
		// Quaternion is a struct, it is read, changed and written back. The code writes rotation,
		// not localRotation, so the angle is in world space whatever the parent is rotated by.
		float _loc3 = 24.92f;
		UnityEngine.Quaternion _loc1 = text1Pos.rotation;
		UnityEngine.Vector3 _loc2 = _loc1.eulerAngles;
		_loc2.z = _loc3;
		_loc1.eulerAngles = _loc2;
		text1Pos.rotation = _loc1;
		// The first letter is scaled about 1.26 times larger than the others (0.4013498 against
		// 0.3176126).
		text1Pos.localScale = new UnityEngine.Vector3(0.4013498f, 0.4013498f, 0.4013498f);
		text2Pos.localPosition = new UnityEngine.Vector3(-0.364f, 0.228f, 0);
		float _loc6 = 7.638f;
		UnityEngine.Quaternion _loc4 = text2Pos.rotation;
		UnityEngine.Vector3 _loc5 = _loc4.eulerAngles;
		_loc5.z = _loc6;
		_loc4.eulerAngles = _loc5;
		text2Pos.rotation = _loc4;
		text2Pos.localScale = new UnityEngine.Vector3(0.3176126f, 0.3176126f, 0.3176126f);
		text3Pos.localPosition = new UnityEngine.Vector3(-0.234f, 0.265f, 0);
		float _loc9 = 6.92f;
		UnityEngine.Quaternion _loc7 = text3Pos.rotation;
		UnityEngine.Vector3 _loc8 = _loc7.eulerAngles;
		_loc8.z = _loc9;
		_loc7.eulerAngles = _loc8;
		text3Pos.rotation = _loc7;
		text3Pos.localScale = new UnityEngine.Vector3(0.3176126f, 0.3176126f, 0.3176126f);
		text4Pos.localPosition = new UnityEngine.Vector3(-0.11f, 0.278f, 0);
		float _loc12 = -5.18f;
		UnityEngine.Quaternion _loc10 = text4Pos.rotation;
		UnityEngine.Vector3 _loc11 = _loc10.eulerAngles;
		_loc11.z = _loc12;
		_loc10.eulerAngles = _loc11;
		text4Pos.rotation = _loc10;
		text4Pos.localScale = new UnityEngine.Vector3(0.3176126f, 0.3176126f, 0.3176126f);
		text5Pos.localPosition = new UnityEngine.Vector3(-0.021f, 0.266f, 0);
		float _loc15 = -13.256f;
		UnityEngine.Quaternion _loc13 = text5Pos.rotation;
		UnityEngine.Vector3 _loc14 = _loc13.eulerAngles;
		_loc14.z = _loc15;
		_loc13.eulerAngles = _loc14;
		text5Pos.rotation = _loc13;
		text5Pos.localScale = new UnityEngine.Vector3(0.3176126f, 0.3176126f, 0.3176126f);
		text6Pos.localPosition = new UnityEngine.Vector3(0.093f, 0.242f, 0);
		float _loc18 = -20.196f;
		UnityEngine.Quaternion _loc16 = text6Pos.rotation;
		UnityEngine.Vector3 _loc17 = _loc16.eulerAngles;
		_loc17.z = _loc18;
		_loc16.eulerAngles = _loc17;
		text6Pos.rotation = _loc16;
		text6Pos.localScale = new UnityEngine.Vector3(0.3176126f, 0.3176126f, 0.3176126f);
		// One character per mesh. The word appears letter by letter because each slot is animated
		// on its own.
		text1.text = "P";
		text2.text = "O";
		text3.text = "E";
		text4.text = "T";
		text5.text = "I";
		text6.text = "C";
		// Starts letter coroutines by name, one textSpeed apart. Because they are started by name,
		// StopCoroutineText can stop them.
		StartCoroutine("Text1");
		yield return new UnityEngine.WaitForSeconds(textSpeed);
		StartCoroutine("Text2");
		yield return new UnityEngine.WaitForSeconds(textSpeed);
		StartCoroutine("Text3");
		yield return new UnityEngine.WaitForSeconds(textSpeed);
		StartCoroutine("Text4");
		yield return new UnityEngine.WaitForSeconds(textSpeed);
		StartCoroutine("Text5");
		yield return new UnityEngine.WaitForSeconds(textSpeed);
		StartCoroutine("Text6");
		// Times the flash relative to the start of letter 1. Letter 6 starts at 5·textSpeed, and
		// this wait is textDur1 − 6·textSpeed, so the flash falls at textDur1 − textSpeed. For
		// example, with textSpeed 0.05 and textDur1 1.0, the letters start at 0 to 0.25 s and the
		// flash comes at 0.95 s. If textDur1 is not greater than 6·textSpeed, the wait is not
		// positive and the flash comes right after letter 6 starts.
		yield return new UnityEngine.WaitForSeconds(textDur1 - textSpeed * 6);
		TextColorToFlash(6);
		// The flash lasts six textSpeed steps plus 0.04 s. With textSpeed 0.05, that is 0.34 s, so
		// the letters go back to base at 1.29 s in the example above.
		yield return new UnityEngine.WaitForSeconds(textSpeed * 6 + 0.04f);
		// Gives text1 to text6 the current baseColor, here color02, with that color's own alpha.
		TextColorToBase(6);
	}

	// / ----------LOVABLE----------
	public virtual IEnumerator Lovable()
	{
		// Seven-letter word using every slot. It follows the same sequence as Poetic: it stops the
		// other words, sets baseColor, hides and cancels, lays out the letters, staggers the
		// letters, then flashes and goes back to base.
		StopCoroutine("Poetic");
		StopCoroutine("Sweet");
		StopCoroutine("Naughty");
		StopCoroutine("Swell");
		StopCoroutine("Stylish");
		StopCoroutine("Fancy");
		// The base color for this word.
		baseColor = color06;
		RestoreAlpha();
		StopCoroutineText();
		text1Pos.localPosition = new UnityEngine.Vector3(-0.574f, 0.226f, 0);
		float _loc3 = 18.42f;
		UnityEngine.Quaternion _loc1 = text1Pos.rotation;
		UnityEngine.Vector3 _loc2 = _loc1.eulerAngles;
		_loc2.z = _loc3;
		_loc1.eulerAngles = _loc2;
		text1Pos.rotation = _loc1;
		text1Pos.localScale = new UnityEngine.Vector3(0.4013498f, 0.4013498f, 0.4013498f);
		text2Pos.localPosition = new UnityEngine.Vector3(-0.434f, 0.259f, 0);
		float _loc6 = 4.248f;
		UnityEngine.Quaternion _loc4 = text2Pos.rotation;
		UnityEngine.Vector3 _loc5 = _loc4.eulerAngles;
		_loc5.z = _loc6;
		_loc4.eulerAngles = _loc5;
		text2Pos.rotation = _loc4;
		text2Pos.localScale = new UnityEngine.Vector3(0.3176126f, 0.3176126f, 0.3176126f);
		text3Pos.localPosition = new UnityEngine.Vector3(-0.307f, 0.295f, 0);
		float _loc9 = 3.51f;
		UnityEngine.Quaternion _loc7 = text3Pos.rotation;
		UnityEngine.Vector3 _loc8 = _loc7.eulerAngles;
		_loc8.z = _loc9;
		_loc7.eulerAngles = _loc8;
		text3Pos.rotation = _loc7;
		text3Pos.localScale = new UnityEngine.Vector3(0.3176126f, 0.3176126f, 0.3176126f);
		text4Pos.localPosition = new UnityEngine.Vector3(-0.179f, 0.293f, 0);
		float _loc12 = -5.87f;
		UnityEngine.Quaternion _loc10 = text4Pos.rotation;
		UnityEngine.Vector3 _loc11 = _loc10.eulerAngles;
		_loc11.z = _loc12;
		_loc10.eulerAngles = _loc11;
		text4Pos.rotation = _loc10;
		text4Pos.localScale = new UnityEngine.Vector3(0.3176126f, 0.3176126f, 0.3176126f);
		text5Pos.localPosition = new UnityEngine.Vector3(-0.049f, 0.276f, 0);
		float _loc15 = -17.04f;
		UnityEngine.Quaternion _loc13 = text5Pos.rotation;
		UnityEngine.Vector3 _loc14 = _loc13.eulerAngles;
		_loc14.z = _loc15;
		_loc13.eulerAngles = _loc14;
		text5Pos.rotation = _loc13;
		text5Pos.localScale = new UnityEngine.Vector3(0.3176126f, 0.3176126f, 0.3176126f);
		text6Pos.localPosition = new UnityEngine.Vector3(0.084f, 0.255f, 0);
		float _loc18 = -26.49f;
		UnityEngine.Quaternion _loc16 = text6Pos.rotation;
		UnityEngine.Vector3 _loc17 = _loc16.eulerAngles;
		_loc17.z = _loc18;
		_loc16.eulerAngles = _loc17;
		text6Pos.rotation = _loc16;
		text6Pos.localScale = new UnityEngine.Vector3(0.3176126f, 0.3176126f, 0.3176126f);
		// Letter 7 is placed here because Lovable uses all seven slots.
		text7Pos.localPosition = new UnityEngine.Vector3(0.193f, 0.204f, 0);
		float _loc21 = -31.89f;
		UnityEngine.Quaternion _loc19 = text7Pos.rotation;
		UnityEngine.Vector3 _loc20 = _loc19.eulerAngles;
		_loc20.z = _loc21;
		_loc19.eulerAngles = _loc20;
		text7Pos.rotation = _loc19;
		text7Pos.localScale = new UnityEngine.Vector3(0.3176126f, 0.3176126f, 0.3176126f);
		text1.text = "L";
		text2.text = "O";
		text3.text = "V";
		text4.text = "A";
		text5.text = "B";
		text6.text = "L";
		text7.text = "E";
		StartCoroutine("Text1");
		yield return new UnityEngine.WaitForSeconds(textSpeed);
		StartCoroutine("Text2");
		yield return new UnityEngine.WaitForSeconds(textSpeed);
		StartCoroutine("Text3");
		yield return new UnityEngine.WaitForSeconds(textSpeed);
		StartCoroutine("Text4");
		yield return new UnityEngine.WaitForSeconds(textSpeed);
		StartCoroutine("Text5");
		yield return new UnityEngine.WaitForSeconds(textSpeed);
		StartCoroutine("Text6");
		yield return new UnityEngine.WaitForSeconds(textSpeed);
		StartCoroutine("Text7");
		// With seven letters, letter 7 starts at 6·textSpeed. This wait brings the flash to
		// textDur1 − textSpeed, the same moment as in the six-letter case, so every word flashes
		// at the same time after it starts.
		yield return new UnityEngine.WaitForSeconds(textDur1 - textSpeed * 7);
		TextColorToFlash(7);
		// The flash lasts 7·textSpeed + 0.04 s. It is longer for longer words.
		yield return new UnityEngine.WaitForSeconds(textSpeed * 7 + 0.04f);
		TextColorToBase(7);
	}

	// / ----------SWEET----------
	public virtual IEnumerator Sweet()
	{
		// Five-letter word using text1 to text5. text6 and text7 are neither moved nor given text.
		// They stay invisible only because RestoreAlpha zeroed them and TextColorToFlash(5) does
		// not reach them.
		StopCoroutine("Poetic");
		StopCoroutine("Lovable");
		StopCoroutine("Naughty");
		StopCoroutine("Swell");
		StopCoroutine("Stylish");
		StopCoroutine("Fancy");
		// The base color for this word.
		baseColor = color01;
		RestoreAlpha();
		StopCoroutineText();
		text1Pos.localPosition = new UnityEngine.Vector3(-0.475f, 0.232f, 0);
		float _loc3 = 21.53f;
		UnityEngine.Quaternion _loc1 = text1Pos.rotation;
		UnityEngine.Vector3 _loc2 = _loc1.eulerAngles;
		_loc2.z = _loc3;
		_loc1.eulerAngles = _loc2;
		text1Pos.rotation = _loc1;
		text1Pos.localScale = new UnityEngine.Vector3(0.4013498f, 0.4013498f, 0.4013498f);
		text2Pos.localPosition = new UnityEngine.Vector3(-0.327f, 0.255f, 0);
		float _loc6 = 5.4f;
		UnityEngine.Quaternion _loc4 = text2Pos.rotation;
		UnityEngine.Vector3 _loc5 = _loc4.eulerAngles;
		_loc5.z = _loc6;
		_loc4.eulerAngles = _loc5;
		text2Pos.rotation = _loc4;
		text2Pos.localScale = new UnityEngine.Vector3(0.3176126f, 0.3176126f, 0.3176126f);
		text3Pos.localPosition = new UnityEngine.Vector3(-0.196f, 0.269f, 0);
		float _loc9 = 0.14f;
		UnityEngine.Quaternion _loc7 = text3Pos.rotation;
		UnityEngine.Vector3 _loc8 = _loc7.eulerAngles;
		_loc8.z = _loc9;
		_loc7.eulerAngles = _loc8;
		text3Pos.rotation = _loc7;
		text3Pos.localScale = new UnityEngine.Vector3(0.3176126f, 0.3176126f, 0.3176126f);
		text4Pos.localPosition = new UnityEngine.Vector3(-0.066f, 0.264f, 0);
		float _loc12 = -11.96f;
		UnityEngine.Quaternion _loc10 = text4Pos.rotation;
		UnityEngine.Vector3 _loc11 = _loc10.eulerAngles;
		_loc11.z = _loc12;
		_loc10.eulerAngles = _loc11;
		text4Pos.rotation = _loc10;
		text4Pos.localScale = new UnityEngine.Vector3(0.3176126f, 0.3176126f, 0.3176126f);
		text5Pos.localPosition = new UnityEngine.Vector3(0.047f, 0.237f, 0);
		float _loc15 = -23.49f;
		UnityEngine.Quaternion _loc13 = text5Pos.rotation;
		UnityEngine.Vector3 _loc14 = _loc13.eulerAngles;
		_loc14.z = _loc15;
		_loc13.eulerAngles = _loc14;
		text5Pos.rotation = _loc13;
		text5Pos.localScale = new UnityEngine.Vector3(0.3176126f, 0.3176126f, 0.3176126f);
		text1.text = "S";
		text2.text = "W";
		text3.text = "E";
		text4.text = "E";
		text5.text = "T";
		StartCoroutine("Text1");
		yield return new UnityEngine.WaitForSeconds(textSpeed);
		StartCoroutine("Text2");
		yield return new UnityEngine.WaitForSeconds(textSpeed);
		StartCoroutine("Text3");
		yield return new UnityEngine.WaitForSeconds(textSpeed);
		StartCoroutine("Text4");
		yield return new UnityEngine.WaitForSeconds(textSpeed);
		StartCoroutine("Text5");
		// Five letters, so subtracting 5·textSpeed brings the flash to textDur1 − textSpeed after
		// letter 1 starts.
		yield return new UnityEngine.WaitForSeconds(textDur1 - textSpeed * 5);
		TextColorToFlash(5);
		yield return new UnityEngine.WaitForSeconds(textSpeed * 5 + 0.04f);
		// Only text1 to text5 go back to base, which keeps text6 and text7 hidden.
		TextColorToBase(5);
	}

	// / ----------NAUGHTY----------
	public virtual IEnumerator Naughty()
	{
		// Seven-letter word following the same sequence as Lovable. The position of letter 1 is
		// the same as in Lovable, but its angle differs.
		StopCoroutine("Poetic");
		StopCoroutine("Lovable");
		StopCoroutine("Sweet");
		StopCoroutine("Swell");
		StopCoroutine("Stylish");
		StopCoroutine("Fancy");
		// The base color for this word.
		baseColor = color05;
		RestoreAlpha();
		StopCoroutineText();
		text1Pos.localPosition = new UnityEngine.Vector3(-0.574f, 0.226f, 0);
		float _loc3 = 15.03f;
		UnityEngine.Quaternion _loc1 = text1Pos.rotation;
		UnityEngine.Vector3 _loc2 = _loc1.eulerAngles;
		_loc2.z = _loc3;
		_loc1.eulerAngles = _loc2;
		text1Pos.rotation = _loc1;
		text1Pos.localScale = new UnityEngine.Vector3(0.4013498f, 0.4013498f, 0.4013498f);
		text2Pos.localPosition = new UnityEngine.Vector3(-0.428f, 0.26f, 0);
		float _loc6 = 0.858f;
		UnityEngine.Quaternion _loc4 = text2Pos.rotation;
		UnityEngine.Vector3 _loc5 = _loc4.eulerAngles;
		_loc5.z = _loc6;
		_loc4.eulerAngles = _loc5;
		text2Pos.rotation = _loc4;
		text2Pos.localScale = new UnityEngine.Vector3(0.3176126f, 0.3176126f, 0.3176126f);
		text3Pos.localPosition = new UnityEngine.Vector3(-0.31f, 0.29f, 0);
		float _loc9 = 0.12f;
		UnityEngine.Quaternion _loc7 = text3Pos.rotation;
		UnityEngine.Vector3 _loc8 = _loc7.eulerAngles;
		_loc8.z = _loc9;
		_loc7.eulerAngles = _loc8;
		text3Pos.rotation = _loc7;
		text3Pos.localScale = new UnityEngine.Vector3(0.3176126f, 0.3176126f, 0.3176126f);
		text4Pos.localPosition = new UnityEngine.Vector3(-0.168f, 0.293f, 0);
		float _loc12 = -9.26f;
		UnityEngine.Quaternion _loc10 = text4Pos.rotation;
		UnityEngine.Vector3 _loc11 = _loc10.eulerAngles;
		_loc11.z = _loc12;
		_loc10.eulerAngles = _loc11;
		text4Pos.rotation = _loc10;
		text4Pos.localScale = new UnityEngine.Vector3(0.3176126f, 0.3176126f, 0.3176126f);
		text5Pos.localPosition = new UnityEngine.Vector3(-0.035f, 0.273f, 0);
		float _loc15 = -14.97f;
		UnityEngine.Quaternion _loc13 = text5Pos.rotation;
		UnityEngine.Vector3 _loc14 = _loc13.eulerAngles;
		_loc14.z = _loc15;
		_loc13.eulerAngles = _loc14;
		text5Pos.rotation = _loc13;
		text5Pos.localScale = new UnityEngine.Vector3(0.3176126f, 0.3176126f, 0.3176126f);
		text6Pos.localPosition = new UnityEngine.Vector3(0.072f, 0.25f, 0);
		// An int angle that converts implicitly to float for the z component, so letter 6 is set
		// to −21 degrees.
		System.Int32 _loc18 = -21;
		UnityEngine.Quaternion _loc16 = text6Pos.rotation;
		UnityEngine.Vector3 _loc17 = _loc16.eulerAngles;
		_loc17.z = _loc18;
		_loc16.eulerAngles = _loc17;
		text6Pos.rotation = _loc16;
		text6Pos.localScale = new UnityEngine.Vector3(0.3176126f, 0.3176126f, 0.3176126f);
		text7Pos.localPosition = new UnityEngine.Vector3(0.163f, 0.215f, 0);
		float _loc21 = -35.28f;
		UnityEngine.Quaternion _loc19 = text7Pos.rotation;
		UnityEngine.Vector3 _loc20 = _loc19.eulerAngles;
		_loc20.z = _loc21;
		_loc19.eulerAngles = _loc20;
		text7Pos.rotation = _loc19;
		text7Pos.localScale = new UnityEngine.Vector3(0.3176126f, 0.3176126f, 0.3176126f);
		text1.text = "N";
		text2.text = "A";
		text3.text = "U";
		text4.text = "G";
		text5.text = "H";
		text6.text = "T";
		text7.text = "Y";
		StartCoroutine("Text1");
		yield return new UnityEngine.WaitForSeconds(textSpeed);
		StartCoroutine("Text2");
		yield return new UnityEngine.WaitForSeconds(textSpeed);
		StartCoroutine("Text3");
		yield return new UnityEngine.WaitForSeconds(textSpeed);
		StartCoroutine("Text4");
		yield return new UnityEngine.WaitForSeconds(textSpeed);
		StartCoroutine("Text5");
		yield return new UnityEngine.WaitForSeconds(textSpeed);
		StartCoroutine("Text6");
		yield return new UnityEngine.WaitForSeconds(textSpeed);
		StartCoroutine("Text7");
		yield return new UnityEngine.WaitForSeconds(textDur1 - textSpeed * 7);
		TextColorToFlash(7);
		yield return new UnityEngine.WaitForSeconds(textSpeed * 7 + 0.04f);
		TextColorToBase(7);
	}

	// / ----------SWELL----------
	public virtual IEnumerator Swell()
	{
		// Five-letter word. Its layout for letters 1 to 4 is the same as Sweet's. Only letter 5's
		// position and angle differ.
		StopCoroutine("Poetic");
		StopCoroutine("Lovable");
		StopCoroutine("Sweet");
		StopCoroutine("Naughty");
		StopCoroutine("Stylish");
		StopCoroutine("Fancy");
		// The base color for this word. Fancy also starts from this color.
		baseColor = color07;
		RestoreAlpha();
		StopCoroutineText();
		text1Pos.localPosition = new UnityEngine.Vector3(-0.475f, 0.232f, 0);
		float _loc3 = 21.53f;
		UnityEngine.Quaternion _loc1 = text1Pos.rotation;
		UnityEngine.Vector3 _loc2 = _loc1.eulerAngles;
		_loc2.z = _loc3;
		_loc1.eulerAngles = _loc2;
		text1Pos.rotation = _loc1;
		text1Pos.localScale = new UnityEngine.Vector3(0.4013498f, 0.4013498f, 0.4013498f);
		text2Pos.localPosition = new UnityEngine.Vector3(-0.327f, 0.255f, 0);
		float _loc6 = 5.4f;
		UnityEngine.Quaternion _loc4 = text2Pos.rotation;
		UnityEngine.Vector3 _loc5 = _loc4.eulerAngles;
		_loc5.z = _loc6;
		_loc4.eulerAngles = _loc5;
		text2Pos.rotation = _loc4;
		text2Pos.localScale = new UnityEngine.Vector3(0.3176126f, 0.3176126f, 0.3176126f);
		text3Pos.localPosition = new UnityEngine.Vector3(-0.196f, 0.269f, 0);
		float _loc9 = 0.14f;
		UnityEngine.Quaternion _loc7 = text3Pos.rotation;
		UnityEngine.Vector3 _loc8 = _loc7.eulerAngles;
		_loc8.z = _loc9;
		_loc7.eulerAngles = _loc8;
		text3Pos.rotation = _loc7;
		text3Pos.localScale = new UnityEngine.Vector3(0.3176126f, 0.3176126f, 0.3176126f);
		text4Pos.localPosition = new UnityEngine.Vector3(-0.066f, 0.264f, 0);
		float _loc12 = -11.96f;
		UnityEngine.Quaternion _loc10 = text4Pos.rotation;
		UnityEngine.Vector3 _loc11 = _loc10.eulerAngles;
		_loc11.z = _loc12;
		_loc10.eulerAngles = _loc11;
		text4Pos.rotation = _loc10;
		text4Pos.localScale = new UnityEngine.Vector3(0.3176126f, 0.3176126f, 0.3176126f);
		text5Pos.localPosition = new UnityEngine.Vector3(0.055f, 0.234f, 0);
		float _loc15 = -26.88f;
		UnityEngine.Quaternion _loc13 = text5Pos.rotation;
		UnityEngine.Vector3 _loc14 = _loc13.eulerAngles;
		_loc14.z = _loc15;
		_loc13.eulerAngles = _loc14;
		text5Pos.rotation = _loc13;
		text5Pos.localScale = new UnityEngine.Vector3(0.3176126f, 0.3176126f, 0.3176126f);
		text1.text = "S";
		text2.text = "W";
		text3.text = "E";
		text4.text = "L";
		text5.text = "L";
		StartCoroutine("Text1");
		yield return new UnityEngine.WaitForSeconds(textSpeed);
		StartCoroutine("Text2");
		yield return new UnityEngine.WaitForSeconds(textSpeed);
		StartCoroutine("Text3");
		yield return new UnityEngine.WaitForSeconds(textSpeed);
		StartCoroutine("Text4");
		yield return new UnityEngine.WaitForSeconds(textSpeed);
		StartCoroutine("Text5");
		// Five-letter timing, the same as Sweet.
		yield return new UnityEngine.WaitForSeconds(textDur1 - textSpeed * 5);
		TextColorToFlash(5);
		yield return new UnityEngine.WaitForSeconds(textSpeed * 5 + 0.04f);
		TextColorToBase(5);
	}

	// / ----------STYLISH----------
	public virtual IEnumerator Stylish()
	{
		// Seven-letter word following the same sequence as Lovable, with its own layout.
		StopCoroutine("Poetic");
		StopCoroutine("Lovable");
		StopCoroutine("Sweet");
		StopCoroutine("Naughty");
		StopCoroutine("Swell");
		StopCoroutine("Fancy");
		// The base color for this word.
		baseColor = color03;
		RestoreAlpha();
		StopCoroutineText();
		text1Pos.localPosition = new UnityEngine.Vector3(-0.574f, 0.226f, 0);
		float _loc3 = 15.03f;
		UnityEngine.Quaternion _loc1 = text1Pos.rotation;
		UnityEngine.Vector3 _loc2 = _loc1.eulerAngles;
		_loc2.z = _loc3;
		_loc1.eulerAngles = _loc2;
		text1Pos.rotation = _loc1;
		text1Pos.localScale = new UnityEngine.Vector3(0.4013498f, 0.4013498f, 0.4013498f);
		text2Pos.localPosition = new UnityEngine.Vector3(-0.439f, 0.258f, 0);
		float _loc6 = 12.93f;
		UnityEngine.Quaternion _loc4 = text2Pos.rotation;
		UnityEngine.Vector3 _loc5 = _loc4.eulerAngles;
		_loc5.z = _loc6;
		_loc4.eulerAngles = _loc5;
		text2Pos.rotation = _loc4;
		text2Pos.localScale = new UnityEngine.Vector3(0.3176126f, 0.3176126f, 0.3176126f);
		text3Pos.localPosition = new UnityEngine.Vector3(-0.328f, 0.287f, 0);
		float _loc9 = 2.38f;
		UnityEngine.Quaternion _loc7 = text3Pos.rotation;
		UnityEngine.Vector3 _loc8 = _loc7.eulerAngles;
		_loc8.z = _loc9;
		_loc7.eulerAngles = _loc8;
		text3Pos.rotation = _loc7;
		text3Pos.localScale = new UnityEngine.Vector3(0.3176126f, 0.3176126f, 0.3176126f);
		text4Pos.localPosition = new UnityEngine.Vector3(-0.211f, 0.288f, 0);
		float _loc12 = -4.5f;
		UnityEngine.Quaternion _loc10 = text4Pos.rotation;
		UnityEngine.Vector3 _loc11 = _loc10.eulerAngles;
		_loc11.z = _loc12;
		_loc10.eulerAngles = _loc11;
		text4Pos.rotation = _loc10;
		text4Pos.localScale = new UnityEngine.Vector3(0.3176126f, 0.3176126f, 0.3176126f);
		text5Pos.localPosition = new UnityEngine.Vector3(-0.11f, 0.276f, 0);
		float _loc15 = -14.67f;
		UnityEngine.Quaternion _loc13 = text5Pos.rotation;
		UnityEngine.Vector3 _loc14 = _loc13.eulerAngles;
		_loc14.z = _loc15;
		_loc13.eulerAngles = _loc14;
		text5Pos.rotation = _loc13;
		text5Pos.localScale = new UnityEngine.Vector3(0.3176126f, 0.3176126f, 0.3176126f);
		text6Pos.localPosition = new UnityEngine.Vector3(-0.002f, 0.255f, 0);
		float _loc18 = -29.88f;
		UnityEngine.Quaternion _loc16 = text6Pos.rotation;
		UnityEngine.Vector3 _loc17 = _loc16.eulerAngles;
		_loc17.z = _loc18;
		_loc16.eulerAngles = _loc17;
		text6Pos.rotation = _loc16;
		text6Pos.localScale = new UnityEngine.Vector3(0.3176126f, 0.3176126f, 0.3176126f);
		text7Pos.localPosition = new UnityEngine.Vector3(0.117f, 0.207f, 0);
		float _loc21 = -29.7f;
		UnityEngine.Quaternion _loc19 = text7Pos.rotation;
		UnityEngine.Vector3 _loc20 = _loc19.eulerAngles;
		_loc20.z = _loc21;
		_loc19.eulerAngles = _loc20;
		text7Pos.rotation = _loc19;
		text7Pos.localScale = new UnityEngine.Vector3(0.3176126f, 0.3176126f, 0.3176126f);
		text1.text = "S";
		text2.text = "T";
		text3.text = "Y";
		text4.text = "L";
		text5.text = "I";
		text6.text = "S";
		text7.text = "H";
		StartCoroutine("Text1");
		yield return new UnityEngine.WaitForSeconds(textSpeed);
		StartCoroutine("Text2");
		yield return new UnityEngine.WaitForSeconds(textSpeed);
		StartCoroutine("Text3");
		yield return new UnityEngine.WaitForSeconds(textSpeed);
		StartCoroutine("Text4");
		yield return new UnityEngine.WaitForSeconds(textSpeed);
		StartCoroutine("Text5");
		yield return new UnityEngine.WaitForSeconds(textSpeed);
		StartCoroutine("Text6");
		yield return new UnityEngine.WaitForSeconds(textSpeed);
		StartCoroutine("Text7");
		// Seven-letter timing, the same as Lovable.
		yield return new UnityEngine.WaitForSeconds(textDur1 - textSpeed * 7);
		TextColorToFlash(7);
		yield return new UnityEngine.WaitForSeconds(textSpeed * 7 + 0.04f);
		TextColorToBase(7);
	}

	// / ----------FANCY----------
	public virtual IEnumerator Fancy()
	{
		// Seven-letter word where each letter gets its own color. It also uses slightly larger
		// scales than the other words.
		StopCoroutine("Poetic");
		StopCoroutine("Lovable");
		StopCoroutine("Sweet");
		StopCoroutine("Naughty");
		StopCoroutine("Swell");
		StopCoroutine("Stylish");
		// Set here, but overwritten before any letter starts. Only the per-letter assignments
		// below reach the letters.
		baseColor = color07;
		RestoreAlpha();
		StopCoroutineText();
		text1Pos.localPosition = new UnityEngine.Vector3(-0.574f, 0.226f, 0);
		float _loc3 = 11.64f;
		UnityEngine.Quaternion _loc1 = text1Pos.rotation;
		UnityEngine.Vector3 _loc2 = _loc1.eulerAngles;
		_loc2.z = _loc3;
		_loc1.eulerAngles = _loc2;
		text1Pos.rotation = _loc1;
		// The first letter is again about 1.26 times the size of the rest (0.4093768 against
		// 0.3239648), but both sizes are a little larger than in the other words.
		text1Pos.localScale = new UnityEngine.Vector3(0.4093768f, 0.4093768f, 0.4093768f);
		text2Pos.localPosition = new UnityEngine.Vector3(-0.447f, 0.257f, 0);
		float _loc6 = 6.75f;
		UnityEngine.Quaternion _loc4 = text2Pos.rotation;
		UnityEngine.Vector3 _loc5 = _loc4.eulerAngles;
		_loc5.z = _loc6;
		_loc4.eulerAngles = _loc5;
		text2Pos.rotation = _loc4;
		text2Pos.localScale = new UnityEngine.Vector3(0.3239648f, 0.3239648f, 0.3239648f);
		text3Pos.localPosition = new UnityEngine.Vector3(-0.313f, 0.281f, 0);
		float _loc9 = 5.43f;
		UnityEngine.Quaternion _loc7 = text3Pos.rotation;
		UnityEngine.Vector3 _loc8 = _loc7.eulerAngles;
		_loc8.z = _loc9;
		_loc7.eulerAngles = _loc8;
		text3Pos.rotation = _loc7;
		text3Pos.localScale = new UnityEngine.Vector3(0.3239648f, 0.3239648f, 0.3239648f);
		text4Pos.localPosition = new UnityEngine.Vector3(-0.173f, 0.283f, 0);
		float _loc12 = -8.24f;
		UnityEngine.Quaternion _loc10 = text4Pos.rotation;
		UnityEngine.Vector3 _loc11 = _loc10.eulerAngles;
		_loc11.z = _loc12;
		_loc10.eulerAngles = _loc11;
		text4Pos.rotation = _loc10;
		text4Pos.localScale = new UnityEngine.Vector3(0.3239648f, 0.3239648f, 0.3239648f);
		text5Pos.localPosition = new UnityEngine.Vector3(-0.047f, 0.265f, 0);
		float _loc15 = -17.6f;
		UnityEngine.Quaternion _loc13 = text5Pos.rotation;
		UnityEngine.Vector3 _loc14 = _loc13.eulerAngles;
		_loc14.z = _loc15;
		_loc13.eulerAngles = _loc14;
		text5Pos.rotation = _loc13;
		text5Pos.localScale = new UnityEngine.Vector3(0.3239648f, 0.3239648f, 0.3239648f);
		text6Pos.localPosition = new UnityEngine.Vector3(0.055f, 0.237f, 0);
		float _loc18 = -27.78f;
		UnityEngine.Quaternion _loc16 = text6Pos.rotation;
		UnityEngine.Vector3 _loc17 = _loc16.eulerAngles;
		_loc17.z = _loc18;
		_loc16.eulerAngles = _loc17;
		text6Pos.rotation = _loc16;
		text6Pos.localScale = new UnityEngine.Vector3(0.3239648f, 0.3239648f, 0.3239648f);
		text7Pos.localPosition = new UnityEngine.Vector3(0.129f, 0.198f, 0);
		float _loc21 = -38.29f;
		UnityEngine.Quaternion _loc19 = text7Pos.rotation;
		UnityEngine.Vector3 _loc20 = _loc19.eulerAngles;
		_loc20.z = _loc21;
		_loc19.eulerAngles = _loc20;
		text7Pos.rotation = _loc19;
		text7Pos.localScale = new UnityEngine.Vector3(0.3239648f, 0.3239648f, 0.3239648f);
		text1.text = "F";
		text2.text = "A";
		text3.text = "N";
		text4.text = "C";
		text5.text = "Y";
		text6.text = "!";
		text7.text = "!";
		// Each letter reads baseColor synchronously inside StartCoroutine, so changing baseColor
		// just before each start gives letter k its own color. The order color01, 02, 03, 05, 07,
		// 06, 06 matches TextColorToBase(8).
		baseColor = color01;
		StartCoroutine("Text1");
		yield return new UnityEngine.WaitForSeconds(textSpeed);
		baseColor = color02;
		StartCoroutine("Text2");
		yield return new UnityEngine.WaitForSeconds(textSpeed);
		baseColor = color03;
		StartCoroutine("Text3");
		yield return new UnityEngine.WaitForSeconds(textSpeed);
		baseColor = color05;
		StartCoroutine("Text4");
		yield return new UnityEngine.WaitForSeconds(textSpeed);
		baseColor = color07;
		StartCoroutine("Text5");
		yield return new UnityEngine.WaitForSeconds(textSpeed);
		baseColor = color06;
		StartCoroutine("Text6");
		yield return new UnityEngine.WaitForSeconds(textSpeed);
		// Letters 6 and 7 share color06, and baseColor is left holding color06 when this part
		// ends.
		baseColor = color06;
		StartCoroutine("Text7");
		yield return new UnityEngine.WaitForSeconds(textDur1 - textSpeed * 7);
		// All seven letters flash together, as in the other seven-letter words.
		TextColorToFlash(7);
		yield return new UnityEngine.WaitForSeconds(textSpeed * 7 + 0.04f);
		// Uses index 8 instead of 7 to bring back the per-letter palette. Index 7 would give every
		// letter the final baseColor, color06.
		TextColorToBase(8);
	}
}

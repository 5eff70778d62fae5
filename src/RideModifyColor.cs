/*
 * Holds one colour and writes it into all of this object's materials every frame. CoolFlash tweens
 * that colour from coolColor back to initialColor over 0.2 s.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class RideModifyColor : MonoBehaviour
{
	
	public Color initialColor;
	public Color coolColor;
	public iTween.EaseType flashEasetype;
	private Renderer render;
	private Color changeColor;
	public virtual void Awake ()
	{
		render = (Renderer)gameObject.GetComponent (typeof(Renderer));
	}
	
	public virtual void Start ()
	{
		changeColor = initialColor;

	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
	}
	/// <summary>
	/// This writes every frame, so any other script that sets _Color on these materials is
	/// overwritten in LateUpdate.
	/// </summary>
	public virtual void LateUpdate()
	{
		var materials = render.materials;
		for (var i=0; i<materials.Length; i++) 
		{
			var mat = materials[i];
			mat.SetColor ("_Color", changeColor);
		}
	}
	//處理 先設為coolColor 再漸回原始色
	public virtual void CoolFlash ()
	{
			// Stopping the running tweens first keeps two flashes from pushing conflicting
			// colours.
			iTween.Stop (gameObject);
			
			Hashtable args = new Hashtable ();
			args.Add ("from", coolColor);
			args.Add ("to", initialColor);
			args.Add ("time", 0.2f);
			// iTween calls UpdateChangeColor with each tweened colour, and LateUpdate then applies
			// that colour.
			args.Add ("onupdate", "UpdateChangeColor");
			args.Add ("easetype", flashEasetype);
			iTween.ValueTo (gameObject, args);
		
	}
	
	public virtual void UpdateChangeColor (Color newColor)
	{
		changeColor = newColor;
	}
}

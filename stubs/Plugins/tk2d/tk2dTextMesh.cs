// Stands in for 2D Toolkit's tk2dTextMesh: plain state (text, colour, font, scale, anchor); nothing is drawn.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public tk2dFontData font;
	public Vector3 scale = Vector3.one;
	public int maxChars = 16;
	public TextAnchor anchor = TextAnchor.LowerLeft;
	public float LineSpacing;

	// Builds the mesh from the fields set; nothing to build here.
	public void Commit()
	{
	}
}

// Stands in for 2D Toolkit's tk2dUIProgressBar: a value from 0 to 1; nothing is drawn.
using UnityEngine;

public class tk2dUIProgressBar : MonoBehaviour
{
	private float value;

	public float Value
	{
		get { return value; }
		set { this.value = Mathf.Clamp01(value); }
	}
}

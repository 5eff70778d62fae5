using UnityEngine;

/// <summary>
/// The game's own small helpers on Unity values: a copy with one component replaced.
/// </summary>
public static class UnityExtensions
{

	public static Vector3 WithX(this Vector3 v, float x)
	{
		return new Vector3(x, v.y, v.z);
	}

	public static Color WithA(this Color c, float a)
	{
		return new Color(c.r, c.g, c.b, a);
	}

}

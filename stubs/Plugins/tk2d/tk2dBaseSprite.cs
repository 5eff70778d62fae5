// Stands in for 2D Toolkit's sprites (tk2dBaseSprite, tk2dSprite, tk2dSlicedSprite, tk2dClippedSprite):
// plain state, nothing is drawn. Sprite ids come from names, one id a name, the same each time.
using System.Collections.Generic;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	private static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	public int spriteId;

	public int GetSpriteIdByName(string name)
	{
		int id;
		if (!ids.TryGetValue(name, out id))
		{
			id = ids.Count + 1;
			ids[name] = id;
		}
		return id;
	}

	public void SetSprite(tk2dSpriteCollectionData newCollection, string spriteName)
	{
		spriteId = GetSpriteIdByName(spriteName);
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
	public Vector2 dimensions = new Vector2(50f, 50f);
}

public class tk2dClippedSprite : tk2dBaseSprite
{
}

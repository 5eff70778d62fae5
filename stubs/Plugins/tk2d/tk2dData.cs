// Stands in for 2D Toolkit's data components: tk2dFontData (a font) and tk2dSpriteCollectionData
// (a sprite collection); they carry no data here.
using UnityEngine;

public class tk2dFontData : MonoBehaviour
{
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
}

// Stands in for Audio Toolkit's ObjectPoolController: Preload readies pooled copies of a prefab ahead of
// use; nothing needs readying here, since the sounds make their objects as they play.
using UnityEngine;

public static class ObjectPoolController
{
	public static void Preload(GameObject prefab)
	{
	}
}

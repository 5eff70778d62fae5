using System;
using UnityEngine;

/// <summary>
/// The textures of a cut enemy: the flows put the face and body textures a cutscene needs into
/// these slots (Stage01Flow.ChangeCutEnemyTex01/02, Stage02Flow). Faces use slots 0 to 4, the
/// body slot 0.
/// </summary>
[Serializable]
public class EnemyTexCtrl : MonoBehaviour
{
	public Texture2D[] faceTex = new Texture2D[5];
	public Texture2D[] bodyTex = new Texture2D[1];
}

using System;
using UnityEngine;

/// <summary>
/// The thunder flash of the ghost house's third room (Stage31Flow.BG03 turns its object on and
/// hands it the two window flash sprites of the room).
/// </summary>
[Serializable]
public class ThunderScreenFlash : MonoBehaviour
{
	public tk2dSprite wSprite01;
	public tk2dSprite wSprite02;
}

using System;
using UnityEngine;

/// <summary>
/// The camera's shake rig. The player and its friends keep a field of this type; no member of it
/// is used.
/// </summary>
[Serializable]
public class CameraShake : MonoBehaviour
{
}

using System;
using UnityEngine;

/// <summary>
/// The scrolling stage of the swim and pig levels, found by tag "MoveStage"; things that must
/// scroll with it are parented to it. No member of it is used.
/// </summary>
[Serializable]
public class MoveStage : MonoBehaviour
{
}

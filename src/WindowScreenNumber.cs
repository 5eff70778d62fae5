using UnityEngine;

/// <summary>
/// The size of the game window in pixels, read by MapLogic.Awake to tell 16/9 screens from wider
/// 19.5/9 ones (width over height of 1.9 or more).
/// </summary>
[System.Serializable]
public class WindowScreenNumber : MonoBehaviour
{
	public static float screenWidth = Screen.width;
	public static float screenHeight = Screen.height;
}

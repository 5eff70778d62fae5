using UnityEngine;

/// <summary>
/// The stage's item bar (tag "ItemPanel"): how many of each item the player carries. The shop
/// panel reads the counts against the carry limits; swimMode is set by the swimming stages.
/// </summary>
[System.Serializable]
public class ItemPanel : MonoBehaviour
{
	public bool swimMode;
	public int healthPotionNum;
	public int magicPotionNum;
	public int speedPotionNum;
	public int bombNum;
	public int phoenixFeatherNum;
}

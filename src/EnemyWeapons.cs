/*
 * Reskins a pooled enemy's weapon by swapping textures on the SmoothMoves bone animation of its
 * "EnemyAnim" child. Awake caches that animation and the scene's GameLogic. OnSpawned picks a
 * random weapon number from GameLogic.enemyWeapons and passes it to ChangeWeapons. ChangeWeapons
 * retextures the Weapon bone, has ChangeHandguard retexture the Handguard and Handle bones, then
 * shows or hides the Handguard bone. Every method works through the animation cached in Awake, so
 * Awake must run first.
 */
using System;
using UnityEngine;
using PathologicalGames;
using SmoothMoves;

[System.Serializable]
public class EnemyWeapons : MonoBehaviour
{
	/// <summary>
	/// Every texture swap, restore and hide in this class goes through this BoneAnimation.
	/// </summary>
	private BoneAnimation thisAnimation ;
	private GameObject characterObj ;
	/// <summary>
	/// Read only for its enemyWeapons array of allowed weapon numbers.
	/// </summary>
	private GameLogic gl ;
	/// <summary>
	/// Weapon number last picked by OnSpawned; a direct call to ChangeWeapons does not update it.
	/// </summary>
	[HideInInspector]
	public int weaponsIndex ;
	/// <summary>
	/// Weapon numbers whose Handguard bone is hidden. These are exactly the numbers for which
	/// ChangeHandguard swaps only the Handle texture, so for them the Handguard, whose texture is
	/// not swapped, is not drawn.
	/// </summary>
	private int[] HandguardIndex = new int[]{ 3, 4, 5, 7, 9, 11, 12, 13, 14, 15, 21, 23, 24, 25, 27, 32, 33, 35, 36, 39, 44};


	/// <summary>
	/// If no object has the GameLogic tag, or there is no child named EnemyAnim, the chained calls
	/// throw NullReferenceException here.
	/// </summary>
	public virtual void Awake (){
		gl = (GameLogic) GameObject.FindWithTag ("GameLogic").GetComponent (typeof(GameLogic));
		characterObj = this.transform.Find ("EnemyAnim").gameObject;
		thisAnimation = (BoneAnimation)characterObj.GetComponent (typeof(BoneAnimation));
		
	}
	public virtual void Update (){}
	
	/// <summary>
	/// Number 1 restores the Weapon bone's texture. Any other number swaps the "Weapons1" texture
	/// in the "Weapons" atlas for "Weapons" plus the number, so 12 gives "Weapons12".
	/// ChangeHandguard runs before the visibility loop. The loop returns on its first match, so the
	/// Handguard is shown only when the number is absent from HandguardIndex.
	/// </summary>
	public virtual void ChangeWeapons ( int index  ){
		
		if (index == 1){
			thisAnimation.RestoreBoneTexture ("Weapon");
		}
		
		if (index != 1){
			thisAnimation.SwapBoneTexture ("Weapon", "Weapons", "Weapons1", "Weapons", "Weapons" + index);
		}
		ChangeHandguard (index);
		// Linear search of the 21 entries. For example, 7 matches at position 3 and hides the
		// Handguard, while 8 finds no match and falls through to show it.
		for (int i = 0; i < HandguardIndex.Length; i++) 
		{
			if (HandguardIndex[i] == index){
				
				thisAnimation.HideBone ("Handguard", true );
				
				return;
			}
		}
		// Reached for every number not in HandguardIndex, including 1 and values such as 0 or 46.
		// Showing the bone here undoes a hide left by an earlier weapon on a reused enemy.
		thisAnimation.HideBone ("Handguard", false );
	}
	
	/// <summary>
	/// Runs when the enemy is taken from a PoolManager pool, so a reused enemy gets a fresh random
	/// weapon each time.
	/// </summary>
	public virtual void OnSpawned (){
		// The int overload of Random.Range excludes its upper bound, giving a position from 0 to
		// Length-1. If enemyWeapons is empty this returns 0, and the lookup on the next line
		// throws.
		int ranWeaponstype = UnityEngine.Random.Range(0, gl.enemyWeapons.Length);
		int weapontype =  gl.enemyWeapons [ranWeaponstype];
		ChangeWeapons(weapontype );
		weaponsIndex = weapontype;
	}
	
	/// <summary>
	/// Every swap replaces a "Weapons1_" texture in the "Weapons" atlas, and number 1 restores both
	/// bones. Numbers listed in HandguardIndex swap only the Handle, so 3 gives "Weapons3_handle".
	/// The other numbers from 2 to 45 swap both, so 2 gives "Weapons2_handguard" and
	/// "Weapons2_handle". Numbers outside 1 to 45 match no branch and leave both bones as they
	/// were.
	/// </summary>
	public virtual void ChangeHandguard ( int index  ){
		if (index == 1){
			thisAnimation.RestoreBoneTexture ("Handguard");
			thisAnimation.RestoreBoneTexture ("Handle");
		}
		else if (index == 2){
			thisAnimation.SwapBoneTexture ("Handguard", "Weapons", "Weapons1_handguard", "Weapons", "Weapons2_handguard");
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons2_handle");
			
		}
		else if (index == 3){
			// 3 is in HandguardIndex, so ChangeWeapons hides the Handguard, whose texture is left
			// unchanged here.
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons3_handle");
		}
		else if (index == 4){
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons4_handle");
		}
		else if (index == 5){
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons5_handle");
		}
		else if (index == 6){
			thisAnimation.SwapBoneTexture ("Handguard", "Weapons", "Weapons1_handguard", "Weapons", "Weapons6_handguard");
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons6_handle");
			
		}
		else if (index == 7){
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons7_handle");
		}
		else if (index == 8){
			thisAnimation.SwapBoneTexture ("Handguard", "Weapons", "Weapons1_handguard", "Weapons", "Weapons8_handguard");
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons8_handle");
			
		}
		else if (index == 9){
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons9_handle");
		}
		else if (index == 10){
			thisAnimation.SwapBoneTexture ("Handguard", "Weapons", "Weapons1_handguard", "Weapons", "Weapons10_handguard");
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons10_handle");
			
		}
		else if (index == 11){
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons11_handle");
		}
		else if (index == 12){
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons12_handle");
		}
		else if (index == 13){
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons13_handle");
		}
		else if (index == 14){
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons14_handle");
		}
		else if (index == 15){
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons15_handle");
		}
		else if (index == 16){
			thisAnimation.SwapBoneTexture ("Handguard", "Weapons", "Weapons1_handguard", "Weapons", "Weapons16_handguard");
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons16_handle");
			
		}
		else if (index == 17){
			thisAnimation.SwapBoneTexture ("Handguard", "Weapons", "Weapons1_handguard", "Weapons", "Weapons17_handguard");
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons17_handle");
			
		}
		else if (index == 18){
			thisAnimation.SwapBoneTexture ("Handguard", "Weapons", "Weapons1_handguard", "Weapons", "Weapons18_handguard");
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons18_handle");
			
		}
		else if (index == 19){
			thisAnimation.SwapBoneTexture ("Handguard", "Weapons", "Weapons1_handguard", "Weapons", "Weapons19_handguard");
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons19_handle");
			
		}
		else if (index == 20){
			thisAnimation.SwapBoneTexture ("Handguard", "Weapons", "Weapons1_handguard", "Weapons", "Weapons20_handguard");
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons20_handle");
			
		}
		else if (index == 21){
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons21_handle");
		}
		else if (index == 22){
			thisAnimation.SwapBoneTexture ("Handguard", "Weapons", "Weapons1_handguard", "Weapons", "Weapons22_handguard");
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons22_handle");
			
		}
		else if (index == 23){
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons23_handle");
		}
		else if (index == 24){
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons24_handle");
		}
		else if (index == 25){
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons25_handle");
		}
		else if (index == 26){
			thisAnimation.SwapBoneTexture ("Handguard", "Weapons", "Weapons1_handguard", "Weapons", "Weapons26_handguard");
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons26_handle");
			
		}
		else if (index == 27){
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons27_handle");
		}
		else if (index == 28){
			thisAnimation.SwapBoneTexture ("Handguard", "Weapons", "Weapons1_handguard", "Weapons", "Weapons28_handguard");
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons28_handle");
			
		}
		else if (index == 29){
			thisAnimation.SwapBoneTexture ("Handguard", "Weapons", "Weapons1_handguard", "Weapons", "Weapons29_handguard");
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons29_handle");
			
		}
		else if (index == 30){
			thisAnimation.SwapBoneTexture ("Handguard", "Weapons", "Weapons1_handguard", "Weapons", "Weapons30_handguard");
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons30_handle");
			
		}
		else if (index == 31){
			thisAnimation.SwapBoneTexture ("Handguard", "Weapons", "Weapons1_handguard", "Weapons", "Weapons31_handguard");
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons31_handle");
			
		}
		else if (index == 32){
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons32_handle");
		}
		else if (index == 33){
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons33_handle");
		}
		else if (index == 34){
			thisAnimation.SwapBoneTexture ("Handguard", "Weapons", "Weapons1_handguard", "Weapons", "Weapons34_handguard");
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons34_handle");
			
		}
		else if (index == 35){
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons35_handle");
		}
		else if (index == 36){
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons36_handle");
		}
		else if (index == 37){
			thisAnimation.SwapBoneTexture ("Handguard", "Weapons", "Weapons1_handguard", "Weapons", "Weapons37_handguard");
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons37_handle");
			
		}
		else if (index == 38){
			thisAnimation.SwapBoneTexture ("Handguard", "Weapons", "Weapons1_handguard", "Weapons", "Weapons38_handguard");
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons38_handle");
			
		}
		else if (index == 39){
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons39_handle");
		}
		else if (index == 40){
			thisAnimation.SwapBoneTexture ("Handguard", "Weapons", "Weapons1_handguard", "Weapons", "Weapons40_handguard");
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons40_handle");
			
		}
		else if (index == 41){
			thisAnimation.SwapBoneTexture ("Handguard", "Weapons", "Weapons1_handguard", "Weapons", "Weapons41_handguard");
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons41_handle");
			
		}
		else if (index == 42){
			thisAnimation.SwapBoneTexture ("Handguard", "Weapons", "Weapons1_handguard", "Weapons", "Weapons42_handguard");
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons42_handle");
			
		}
		else if (index == 43){
			thisAnimation.SwapBoneTexture ("Handguard", "Weapons", "Weapons1_handguard", "Weapons", "Weapons43_handguard");
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons43_handle");
			
		}
		else if (index == 44){
			// 44 is the highest handle-only number and the last entry in HandguardIndex.
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons44_handle");
		}
		else if (index == 45){
			// 45 is not in HandguardIndex, so both textures change and the Handguard stays
			// visible.
			thisAnimation.SwapBoneTexture ("Handguard", "Weapons", "Weapons1_handguard", "Weapons", "Weapons45_handguard");
			thisAnimation.SwapBoneTexture ("Handle", "Weapons", "Weapons1_handle", "Weapons", "Weapons45_handle");
			
		}
	}
}

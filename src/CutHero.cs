/*
 * Controls a cutscene character built on a SmoothMoves BoneAnimation. It switches which set of
 * weapon bones is hidden and plays jump clips. Awake caches the transform and animation, and Start
 * looks up the pooled shadow prefab and hides the hand-held weapon bones. Once SpawnShadow has
 * run, Update keeps that shadow under the character at a fixed height, scaled by how high the
 * character is.
 */
using System;
using Boo.Lang;
using UnityEngine;
using SmoothMoves;
using PathologicalGames;

[Serializable]
public class CutHero : MonoBehaviour
{
	private Transform thisTrans;
	private BoneAnimation thisAnim;
	private Transform shadowPrefab;
	private Transform shadowInstance;
	public virtual void Awake() {
		thisTrans = (Transform)GetComponent(typeof(Transform));
		thisAnim = (BoneAnimation)GetComponentInChildren(typeof(BoneAnimation));
	}
	public virtual void Start() {
		// The prefab is only assigned here, so SpawnShadow must not run before Start.
		shadowPrefab = PoolManager.Pools["GamePool"].prefabs["Shadow"];
		WeaponBack();
	}
	public virtual void Update() {
		if(shadowInstance != null)
		{
			Vector3 v = shadowInstance.position;
			v.x = thisTrans.position.x - 0.004f;
			shadowInstance.position = v;
			Vector3 v2 = shadowInstance.position;
			v2.z = thisTrans.position.z + 0.008f;
			shadowInstance.position = v2;
			Vector3 v3 = shadowInstance.position;
			// The shadow follows the character's x and z with the same small offset SpawnShadow
			// uses, but stays at a fixed y.
			v3.y = 0.1981766f;
			shadowInstance.position = v3;
			Vector3 v4 = shadowInstance.localScale;
			// Scale x and scale y shrink as the character rises. At y 0.4981766 the scale is 0.6,
			// at y 0.1981766 it is 1.0, and at y 0.7981766 it is 0.2.
			v4.x = 0.6f + (0.4981766f - thisTrans.position.y) / 0.3f * 0.4f;
			shadowInstance.localScale = v4;
			Vector3 v5 = shadowInstance.localScale;
			v5.y = 0.6f + (0.4981766f - thisTrans.position.y) / 0.3f * 0.4f;
			shadowInstance.localScale = v5;
		}
	}
	public virtual void WeaponBack() {
		// WeaponBack and WeaponHand set the same six bones to opposite hidden states, so only one
		// weapon set shows.
		thisAnim.HideBone("Weapon", true);
		thisAnim.HideBone("Handguard", true);
		thisAnim.HideBone("Handle", true);
		thisAnim.HideBone("Weapon_b", false);
		thisAnim.HideBone("Handguard_b", false);
		thisAnim.HideBone("Handle_b", false);
	}
	public virtual void WeaponHand() {
		thisAnim.HideBone("Weapon", false);
		thisAnim.HideBone("Handguard", false);
		thisAnim.HideBone("Handle", false);
		thisAnim.HideBone("Weapon_b", true);
		thisAnim.HideBone("Handguard_b", true);
		thisAnim.HideBone("Handle_b", true);
	}
	public virtual void PlayJump() {
		thisAnim.Play("Jump");
	}
	public virtual void PlayJumpBuffer() {
		thisAnim.Play("JumpBuffer");
	}
	public virtual void SpawnShadow() {
		shadowInstance = PoolManager.Pools["GamePool"].Spawn(shadowPrefab, thisTrans.position + new Vector3(-0.004f, 0, 0.008f), Quaternion.Euler(90, 0, 0));
	}
}

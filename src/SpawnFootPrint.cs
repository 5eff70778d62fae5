/*
 * While the player is grounded and its Run animation is playing, Update drops a snow footprint
 * from GamePool at the player's position every 0.2 seconds. Each footprint lies flat and is
 * mirrored to match the way the animation faces. Start caches the player controller, its
 * BoneAnimation and the prefab, and Update relies on all three.
 */
using System;
using UnityEngine;
using PathologicalGames;
using SmoothMoves;
//脚印贴花
[Serializable]
public class SpawnFootPrint : MonoBehaviour
{
	private PlayerCtrl_Touch playerCtrl;

	private BoneAnimation thisAnim;

	private Transform footPrintPrefab;

	private Transform footPrintInstance;

	private float time;

	private float timeInterval = 0.2f;

	private Transform thisTrans;

	public virtual void Start()
	{
		this.playerCtrl = (this.GetComponent (typeof(PlayerCtrl_Touch)) as PlayerCtrl_Touch);
		this.thisTrans = (this.GetComponent (typeof(Transform)) as Transform);
		this.thisAnim = ((this.playerCtrl.thisAnimTrans.gameObject.GetComponent (typeof(BoneAnimation)) as BoneAnimation));
		this.footPrintPrefab = PoolManager.Pools ["GamePool"].prefabs ["FootPrintSnow"];
	}

	public virtual void Update()
	{
		if (this.playerCtrl.isGround && this.thisAnim.IsPlaying ("Run")) {
			this.time += Time.deltaTime;
			if (this.time >= this.timeInterval) {
				this.footPrintInstance = PoolManager.Pools ["GamePool"].Spawn (this.footPrintPrefab, 
					this.thisTrans.position + new Vector3 (0f, 0f, 0f), 
					Quaternion.Euler (90f, 0f, 0f));
				// A non-positive x scale on the animation gives the footprint a positive x scale,
				// and otherwise a negative one, so prints flip with facing.
				if (this.playerCtrl.thisAnimTrans.localScale.x <= 0f) {
					this.footPrintInstance.localScale = new Vector3 (4.967466f, 
						this.footPrintInstance.localScale.y, this.footPrintInstance.localScale.z);
				} else {
					this.footPrintInstance.localScale = new Vector3 (-4.967466f, 
						this.footPrintInstance.localScale.y, this.footPrintInstance.localScale.z);
				}
				// Reset to 0 rather than reduced by the interval. With deltaTime 0.03, time
				// reaches 0.21 on the seventh frame, and the extra 0.01 is dropped. time is not
				// cleared when running stops.
				this.time = 0f;
			}	
		}
	}
}

/*
 * Drives a pooled level-up ray that stretches along x, then shrinks back and despawns, while
 * drifting up along its local up axis at 0.5 units per second.
 */
using System;
using UnityEngine;
using PathologicalGames;

[Serializable]
public class LevelUpRay : MonoBehaviour
{
	
		private Transform thisTrans;
		private tk2dSprite thisSprite;
		
		public float startAlpha;
		public float alphaSpeed;
		public float scaleSpeed;
		private bool canDec=true;
		private bool dec;
	
		public virtual void  Awake (){
		
				thisTrans = (Transform) GetComponent(typeof(Transform));
				thisSprite = (tk2dSprite) GetComponent(typeof(tk2dSprite));
		}
		
		// Use this for initialization
		public virtual void  Start (){
	
		}
		
		// Update is called once per frame
		public virtual void  Update (){
		
			// canDec makes the switch to shrinking happen once per spawn; OnDespawned resets both
			// flags for reuse.
			if(canDec)
			{
				if(thisTrans.localScale.x >= 0.2414257f)
				{
					dec = true;
					canDec = false;
				}
			}
			
			if(!dec)
			{
			Vector3 scale = thisTrans.localScale;
			// x grows at 1 unit per second, so from 0 it reaches 0.2414257 in about 0.24 seconds
			// and takes as long to shrink, about half a second in all.
			scale.x = scale.x + Time.deltaTime*1;
			thisTrans.localScale = scale;
			}
			
			
			if(dec)
			{
			Vector3 scale = thisTrans.localScale;
			scale.x = scale.x - Time.deltaTime*1;
			thisTrans.localScale = scale;
			}
			
			// Despawn is checked only while shrinking, because the ray starts at x 0 and would
			// otherwise leave on its first frame.
			if(dec)
			if(thisTrans.localScale.x <= 0)
			{
			PoolManager.Pools["PublicPool"].Despawn(thisTrans);
			}
							
			thisTrans.Translate(Vector3.up * Time.deltaTime * 0.5f, Space.Self);
			
		}
		
		public virtual void  OnSpawned (){
			Color spriteColor = thisSprite.color;
			spriteColor.a = startAlpha;
			thisSprite.color = spriteColor;
			Vector3 scale = thisTrans.localScale;
			// Only x is reset; y and z keep the prefab's scale.
			scale.x = 0;
			thisTrans.localScale = scale;
		}
		
	public	virtual void  OnDespawned (){
	
			dec = false;
			canDec = true;
		}
		public virtual void  SetAlpha ( float alpha  ){
		
			Color spriteColor = thisSprite.color;
			spriteColor.a = alpha;
			thisSprite.color = spriteColor;
		}
	}

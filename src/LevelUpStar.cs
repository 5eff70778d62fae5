/*
 * Animates a pooled level-up star that grows evenly in x and y to 0.06, then shrinks back to zero
 * and returns itself to PublicPool; it does not move.
 */
using System;
using UnityEngine;
using PathologicalGames;

[Serializable]
public class LevelUpStar : MonoBehaviour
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
		
			if(canDec)
			{
				// The peak is judged on x alone; since x and y start at 0 and change at the same
				// rate, they stay equal.
				if(thisTrans.localScale.x >= 0.06f)
				{
					dec = true;
					canDec = false;
				}
			}
			
			if(!dec)
			{
			Vector3 scale = thisTrans.localScale;
			// At 0.3 per second the star takes about 0.2 seconds to reach 0.06 and as long again
			// to shrink.
			scale.x = scale.x + Time.deltaTime*0.3f;
			thisTrans.localScale = scale;
			scale = thisTrans.localScale;
			scale.y = scale.y + Time.deltaTime*0.3f;
			thisTrans.localScale = scale;
			}
			
			
			if(dec)
			{
			Vector3 scale = thisTrans.localScale;
			scale.x = scale.x - Time.deltaTime*0.3f;
			thisTrans.localScale = scale;
			scale = thisTrans.localScale;
			scale.y = scale.y - Time.deltaTime*0.3f;
			thisTrans.localScale = scale;
			}
			
			// Checked only while shrinking, because the spawn scale of 0 would otherwise despawn
			// the star at once.
			if(dec)
			if(thisTrans.localScale.x <= 0)
			{
			PoolManager.Pools["PublicPool"].Despawn(thisTrans);
			}
		}
		
		
		public virtual void  OnSpawned (){
			Color spriteColor = thisSprite.color;
			spriteColor.a = startAlpha;
			thisSprite.color = spriteColor;
			Vector3 scale = thisTrans.localScale;
			scale.x = 0;
			thisTrans.localScale = scale;
			scale = thisTrans.localScale;
			scale.y = 0;
			thisTrans.localScale = scale;
		}
		
	public	virtual void  OnDespawned (){
	
			// Resets the phase flags so the next spawn grows first again.
			dec = false;
			canDec = true;
		}
	}

/*
 * Fades, grows and raises a pooled level-up particle sprite each frame, and despawns it to
 * PublicPool once alpha hits zero. Each spawn picks one of two sprites and restores the start
 * alpha and size.
 */
using System;
using UnityEngine;
using PathologicalGames;

[Serializable]
public class LevelUpPar : MonoBehaviour
{
	
		private Transform thisTrans;
		private tk2dSprite thisSprite;
		
		public float startAlpha;
		public float alphaSpeed;
		public float moveSpeed;
		public Vector3 startSize;
		public float scaleSpeed;
	
		public virtual void  Awake (){
		
				thisTrans = (Transform) GetComponent(typeof(Transform));
				thisSprite = (tk2dSprite) GetComponent(typeof(tk2dSprite));
		}
		
		// Use this for initialization
		public virtual void  Start (){
	
		}
		
		// Update is called once per frame
		public virtual void  Update (){
		
			Color spriteColor = thisSprite.color;
			// Alpha falls at alphaSpeed per second; for example, startAlpha 0.8 with alphaSpeed
			// 1.6 gives a life of about 0.5 seconds.
			spriteColor.a = spriteColor.a - Time.deltaTime*alphaSpeed;
			thisSprite.color = spriteColor;
			
			// The despawn call does not return, so growth and movement still apply on this last
			// frame.
			if(thisSprite.color.a <= 0)
			PoolManager.Pools["PublicPool"].Despawn(thisTrans);
			
			Vector3 scale = thisTrans.localScale;
			// x and y both grow by scaleSpeed per second; z is left unchanged.
			scale.x = scale.x + Time.deltaTime*scaleSpeed;
			thisTrans.localScale = scale;
			scale = thisTrans.localScale;
			scale.y = scale.y + Time.deltaTime*scaleSpeed;
			thisTrans.localScale = scale;
							
			thisTrans.Translate(Vector3.up * Time.deltaTime * moveSpeed, Space.Self);
			
		}
		
		public virtual void  OnSpawned (){
			
				// The upper bound is excluded, so anRan is 0 or 1 and the two sprites are equally
				// likely.
				int anRan = UnityEngine.Random.Range(0,2);
				if(anRan==0)
				thisSprite.spriteId = thisSprite.GetSpriteIdByName("LevelUpPar01");
				
				else
				thisSprite.spriteId = thisSprite.GetSpriteIdByName("LevelUpPar02");
				
				Color spriteColor = thisSprite.color;
				spriteColor.a = startAlpha;
				thisSprite.color = spriteColor;
				thisTrans.localScale = startSize;
		}
		
		public virtual void  SetAlpha ( float alpha  ){
		
			Color spriteColor = thisSprite.color;
			spriteColor.a = alpha;
			thisSprite.color = spriteColor;
		}
	}

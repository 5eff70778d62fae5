/*
 * Fades, grows and raises a pooled level-up sprite each frame, and returns it to PublicPool once
 * its alpha reaches zero. OnSpawned resets the sprite, alpha and scale so that a reused instance
 * starts fresh.
 */
using System;
using UnityEngine;
using PathologicalGames;

[Serializable]
public class LevelUpEffort : MonoBehaviour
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
			// Alpha drops by alphaSpeed per second, so with startAlpha 1 and alphaSpeed 2 the
			// sprite fades out in about half a second.
			spriteColor.a = spriteColor.a - Time.deltaTime*alphaSpeed;
			thisSprite.color = spriteColor;
			
			// Despawning does not leave Update, so the scale and move steps below still run on
			// that frame.
			if(thisSprite.color.a <= 0)
			PoolManager.Pools["PublicPool"].Despawn(thisTrans);
			
			Vector3 scale = thisTrans.localScale;
			scale.x = scale.x + Time.deltaTime*scaleSpeed;
			thisTrans.localScale = scale;
			scale = thisTrans.localScale;
			scale.y = scale.y + Time.deltaTime*scaleSpeed;
			thisTrans.localScale = scale;
							
			thisTrans.Translate(Vector3.up * Time.deltaTime * moveSpeed, Space.Self);
			
		}
		
		public virtual void  OnSpawned (){
			
				// Range(0,2) gives 0 or 1, choosing either sprite with equal odds.
				int anRan = UnityEngine.Random.Range(0,2);
				if(anRan==0)
				thisSprite.spriteId = thisSprite.GetSpriteIdByName("LevelUpEffort01");
				
				else
				thisSprite.spriteId = thisSprite.GetSpriteIdByName("LevelUpEffort02");
				
				Color spriteColor = thisSprite.color;
				spriteColor.a = startAlpha;
				thisSprite.color = spriteColor;
				// Pooled objects keep the last frame's scale, so size must be restored here along
				// with alpha.
				thisTrans.localScale = startSize;
		}
		
		public virtual void  SetAlpha ( float alpha  ){
		
			Color spriteColor = thisSprite.color;
			spriteColor.a = alpha;
			thisSprite.color = spriteColor;
		}
	}

/*
 * Drifts a pooled smoke sprite along movement, scaled by speed, each second, and gives it a random
 * one of ten sprite frames on every spawn.
 */
using UnityEngine;

[System.Serializable]
public class Smoke : MonoBehaviour {
	Transform thisTrans;
	tk2dSprite thisSprite;
	public Vector3 movement;
	public float speed;
	
	void Awake () {
		thisTrans = (GetComponent(typeof(Transform))) as Transform;
		thisSprite = (GetComponent(typeof(tk2dSprite))) as tk2dSprite;
	}
	
	void Start () {
		
	}
	
	void Update () {
		thisTrans.Translate(movement * Time.deltaTime * speed);
	}
	
	//將粒子的材質傳進來
	public void OnSpawned () {
		// The int Range excludes 11, so values run 1 to 10; 7 becomes "Smoke07", while 10 needs
		// its own name without the zero.
		int smokeImg = Random.Range(1, 11);
		if(smokeImg < 10){
			thisSprite.spriteId = thisSprite.GetSpriteIdByName("Smoke0" + smokeImg);
		}
		else if(smokeImg == 10){
			thisSprite.spriteId = thisSprite.GetSpriteIdByName("Smoke10");
		}
	}
	
	public void Main () {
	}
}

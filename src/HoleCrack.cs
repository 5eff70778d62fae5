/*
 * A pooled crack that stays opaque for five seconds after it spawns, then fades its material's
 * tint alpha to zero over about a second and despawns itself. OnDespawned restores full alpha so
 * the next spawn starts opaque.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class HoleCrack : MonoBehaviour {
	
	private Transform thisTrans;
	
	private float alpha = 1;
	private bool fade;
	
	private Renderer render;
	private Color color;
	
	public virtual void Awake (){
		thisTrans = (Transform)GetComponent(typeof(Transform));
		render = (Renderer)GetComponent(typeof(Renderer));
		
	}

	public virtual void Start (){		
	}

	public virtual void Update (){
		if (fade == true){
			alpha -= Time.deltaTime;
			color = new Color(1, 1, 1, alpha);
			render.material.SetColor("_Tint", color);
		}
		// Alpha only falls while fading; resetting it to 1 on despawn stops this from firing
		// again.
		if (alpha <=0){
			PathologicalGames.PoolManager.Pools["GamePool"].Despawn(thisTrans);
		}
	}
	
	public virtual IEnumerator OnSpawned (){
		yield return new WaitForSeconds(5);
		fade = true;
	}
	
	public virtual void OnDespawned (){
			fade = false;
			alpha = 1;
	}
}

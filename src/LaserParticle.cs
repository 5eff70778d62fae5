/*
 * Fades a pooled particle in from transparent: each spawn sets the alpha of its material to 0 and
 * plays the "Particle" bone animation. Every late update then raises that alpha until it reaches
 * 1.
 */
using UnityEngine;

[System.Serializable]
public class LaserParticle : MonoBehaviour {
	
	
	private SmoothMoves.BoneAnimation thisAnim;
	private SkinnedMeshRenderer render;
	private Material mat;
	
	private bool fade = true;
	// Use this for initialization
	public virtual void Awake () {
		
		thisAnim =GetComponentInChildren(typeof(SmoothMoves.BoneAnimation)) as SmoothMoves.BoneAnimation;
		render=GetComponentInChildren(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
		mat=render.material;
	}
	
	public virtual void Start () {
	
	
	}
	
	// Update is called once per frame
	public virtual void LateUpdate () {
		if(fade){
			if(mat.color.a<1){
				// Alpha rises by 0.3 per second, so going from 0 to opaque takes about 3.3
				// seconds.
				float newColor = mat.color.a + Time.deltaTime*0.3f;
		        Color temp = mat.color;
		        temp.a = newColor;
		        mat.color = temp;
			}
		}
	}
	
	public virtual void OnSpawned () {
	    float newColor=0;
        Color temp = mat.color;
        temp.a = newColor;
        mat.color = temp;
		fade=true;
		
		thisAnim.Play("Particle");
		
	}
	
	public virtual void Main () {
	
	}
}

/*
 * Drives a pooled distortion effect whose shader strength starts at plus or minus 10 on each axis
 * and eases back to zero. OnSpawned picks a random rotation and signs, restarts the "DistRange"
 * animation and raises one direction flag per axis. Update moves each strength toward zero at
 * strengtSpeed per second, and LateUpdate writes both values to the material.
 */
using UnityEngine;
using PathologicalGames;

public class DistortionEfx : MonoBehaviour {

	public float strengtSpeed;
	
	private Transform thisTrans;
	private Animation thisAnim;
	private Renderer render;

	private float strengtX;
	private float strengtY;
	
	private bool x01;
	private bool x02;
	private bool y01;
	private bool y02;

	public void Awake (){
		thisTrans = (Transform)this.GetComponent(typeof(Transform));
		thisAnim = (Animation)this.GetComponent(typeof(Animation));
		render = (Renderer)this.GetComponent(typeof(Renderer));
	}
	
	// Use this for initialization
	public void Start (){
		thisAnim["DistRange"].speed = 1.5f;
	}
	
	// Update is called once per frame
	public void Update (){
		// Each flag stops its axis at zero and clears itself. With strengtSpeed 20, a strength of
		// 10 reaches zero in half a second.
		if(x01){
			strengtX -= Time.deltaTime * strengtSpeed;
			if(strengtX > 0){
			}
			else{
				strengtX = 0;
				x01 = false;
			}
		}
		
		if(y01){
			strengtY -= Time.deltaTime * strengtSpeed;
			if(strengtY > 0){
			}
			else{
				strengtY = 0;
				y01 = false;
			}
		}
		
		if(x02){
			strengtX += Time.deltaTime * strengtSpeed;
			if(strengtX < 0){
			}
			else{
				strengtX = 0;
				x02 = false;
			}
		}
		
		if(y02){
			strengtY += Time.deltaTime * strengtSpeed;
			if(strengtY < 0){
			}
			else{
				strengtY = 0;
				y02 = false;
			}
		}
	}
	
	public void LateUpdate (){
		// Reading material gives this renderer its own material instance, so the strengths do not
		// carry over to other effects that share the asset.
		render.material.SetFloat("_StrengthX",strengtX);
		render.material.SetFloat("_StrengthY",strengtY);
	}
	
	public void OnSpawned (){
		thisTrans.rotation = Quaternion.Euler(0,0,Random.Range(0,360));
		
		x01 = false;
		y01 = false;
		x02 = false;
		y02 = false;
		// Integer ranges give 0 or 1, an even chance of each sign on each axis.
		var x = Random.Range(0,2);
		var y = Random.Range(0,2);
		
		if(x == 0){
			strengtX = 10;
		}
		
		if(y == 0){
			strengtY = 10;
		}
		
		if(x == 1){
			strengtX = -10;
		}
		
		if(y == 1){
			strengtY = -10;
		}
		
		thisAnim.Stop("DistRange");
		thisAnim.Play("DistRange");
		
		if(strengtX > 0){
			x01 = true;
		}
		if(strengtX < 0){
			x02 = true;
		}
		if(strengtY > 0){
			y01 = true;
		}
		if(strengtY < 0){
			y02 = true;
		}
		
	}
}

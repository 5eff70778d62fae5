/*
 * Hurts the player in small random amounts while a count stays above zero, then fades out its
 * smoke. Every atkInterval seconds it gathers the colliders in a sphere of radius range on the
 * mask layers and sends each one ProcessHpP with 1 or 2. SubNum lowers the count, and once it
 * reaches zero attacking stops for good.
 */
using UnityEngine;
[System.Serializable]
public class MushroomGroup : MonoBehaviour {
	
	public SkinnedMeshRenderer smokeRender;
	public SmoothMoves.BoneAnimation smokeAnim;
	public int num = 0;
	public float atkInterval = 0;
	public float range = 0;
	public LayerMask mask = -1;
	
	private Transform thisTrans;	
	private Transform playerTrans;	
	
	private Collider[] hits;
	private Collider hit;
	
	private bool atkMode = true;
	private float atkTime = 0;
	private Color changeColor=new Color(0.5f,0.5f,0.5f,1);
	// Use this for initialization
	public virtual void Start () {
		thisTrans = GetComponent(typeof(Transform)) as Transform;
		playerTrans=GameObject.FindWithTag("Player").GetComponent(typeof(Transform)) as Transform;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if(num<=0){
			atkMode=false;
			if(smokeRender.enabled){
				smokeAnim.Stop("Smoke");
				
				// Alpha starts at 1 and drops by 1 per second, so the smoke fades over about a
				// second; disabling the renderer then ends this branch.
				if(changeColor.a>0)
				changeColor.a-=Time.deltaTime;
				
				smokeRender.material.SetColor("_TintColor",changeColor);
				
				if(changeColor.a<=0)
				smokeRender.enabled=false;
			}
		}
		
		if(atkMode){
			
			atkTime+=Time.deltaTime;
			if(atkTime >= atkInterval){
				atkTime=0;
				hits = Physics.OverlapSphere(thisTrans.position, range, mask.value);
				for(int j = 0;j < hits.Length;j++){
					
					hit = hits[j];
					// This test compares the player's position with this object's, not each hit's:
					// it must be within 0.22 on x and 0.12 on z.
					if( Mathf.Abs(thisTrans.position.x-playerTrans.position.x) < 0.22f)
					if(Mathf.Abs(thisTrans.position.z-playerTrans.position.z) < 0.12f){
					// Random.value below 0.5 sends 1, otherwise 2, so each amount has about even
					// odds.
					var randomFloat=Random.value;
					if(randomFloat<0.5f)
					hit.GetComponent<Collider>().SendMessage("ProcessHpP",1,SendMessageOptions.DontRequireReceiver);
					else
					hit.GetComponent<Collider>().SendMessage("ProcessHpP",2,SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		}
	}
	
	public virtual void SubNum () {
		num-=1;
	}
	
	public virtual void Main () {
	
	}
}

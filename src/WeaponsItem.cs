/*
 * Runs a dropped weapon item from the moment it spawns until it despawns. OnSpawned fetches
 * references, counts the drop, spawns a shadow and slides the item sideways while it bounces. Only
 * after the bounce does it move the sprite to layer 16, which Update requires before offering
 * pickup. While the player stands idle near the item, Update takes the shared checkWeapon flag on
 * PlayerWeapons and shows the pick panel, and moving away releases it. After about 90 seconds the
 * item blinks, then despawns itself and its shadow.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class WeaponsItem : MonoBehaviour {
	public float shadowMinX = 0;
	public float shadowMaxX = 0;
	public float shadowMinY = 0;
	public float shadowMaxY = 0;
	public float shadowPosZ = 0;
	
	private PickWeaponsPanel panel;
	public Renderer itemRender;
	private Animation itemAnim;
	private Transform itemAnimTrans;

	private GameObject playerObj;
	private PlayerCtrl_Touch playerCtrl;
	private Transform playerTrans;

	private Transform thisTrans;
	private tk2dSprite thisSprite;
	
	private bool playerCheck = false;
	private PlayerWeapons playerWeapons;

	private Transform shadowPrefab;
	private Transform shadowInstance;

	private GameLogic gl;

	private Boundary boundary;

	public float groundHeight = 0;
	public float shadowRot = 0;

	private bool move = false;
	private int moveX = 1;

    /// <summary>
    /// Weapon number set by SetWeaponsIndex; it picks the sprite and is passed to PlayerWeapons
    /// when this item takes the flag.
    /// </summary>
    private int weaponsIndex;

	public virtual void Awake () {
		thisTrans=gameObject.GetComponent(typeof(Transform)) as Transform;
		boundary=gameObject.GetComponent(typeof(Boundary)) as Boundary;
		panel = GameObject.FindWithTag("PickWeaponsPanel").GetComponent(typeof(PickWeaponsPanel)) as PickWeaponsPanel;
		itemAnim = itemRender.gameObject.GetComponent(typeof(Animation)) as Animation;
		itemAnimTrans = itemAnim.gameObject.GetComponent(typeof(Transform)) as Transform;
		thisSprite = itemAnim.gameObject.GetComponent(typeof(tk2dSprite)) as tk2dSprite;
		gl = GameObject.FindWithTag("GameLogic").GetComponent("GameLogic")as GameLogic;
		
		// Overrides any Inspector value; each frame Update pins the item and its shadow to this
		// height.
		groundHeight = 0.1981766f;
	}   
	
	// Use this for initialization
	public virtual void Start () {
		playerObj = GameObject.FindWithTag("Player");
		playerWeapons=playerObj.GetComponent("PlayerWeapons") as PlayerWeapons;
		playerTrans=playerObj.GetComponent(typeof(Transform)) as Transform;
		playerCtrl=playerObj.GetComponent(typeof(PlayerCtrl_Touch)) as PlayerCtrl_Touch;	
	}
	
	
	// Update is called once per frame
	public virtual void Update () {
		//move
		if(move)
		thisTrans.Translate(new Vector3(moveX,0,0)*0.3f*Time.deltaTime);
		
		Vector3 pos=thisTrans.position;
		pos.y=groundHeight;
		thisTrans.position=pos;
		
		if(shadowInstance!=null){
			Vector3 shadowPos=shadowInstance.position;
			shadowPos.x=thisTrans.position.x;
			shadowPos.z=thisTrans.position.z;
			shadowPos.y=groundHeight;
			shadowInstance.position=shadowPos;
			
			Vector3 shadowScale=shadowInstance.localScale;
			// Because y was pinned to groundHeight just above, the ratio is about 0.3/0.3 = 1, so
			// the scale comes out near shadowMaxX and shadowMaxY.
			shadowScale.x=shadowMinX+(groundHeight+0.3f-thisTrans.position.y)/(groundHeight+0.3f-groundHeight)*(shadowMaxX-shadowMinX);
			shadowScale.y=shadowMinY+(groundHeight+0.3f-thisTrans.position.y)/(groundHeight+0.3f-groundHeight)*(shadowMaxY-shadowMinY);
			shadowInstance.localScale=shadowScale;
			
			// Eases the shadow toward lying flat with shadowRot about z, closing part of the gap
			// each frame.
			shadowInstance.rotation=Quaternion.Slerp(shadowInstance.rotation,Quaternion.Euler(90,0,shadowRot),Time.deltaTime*10);

		}		
		
		// pick up
		if(Vector3.Distance (thisTrans.position, playerTrans.position)<0.07f
		&&playerCtrl.isIdle
		&&itemAnim.gameObject.layer == 16){
			// Pickup needs the player within 0.07 units and idle, and the sprite on layer 16,
			// which OnSpawned sets only after the bounce.
			if(!playerCheck){
				playerCheck = true;
			}
			
			if(playerCheck){
				// checkWeapon works as a single claim: only an item that finds it false stores its
				// index and transform and opens the panel with its attributes.
				if(!playerWeapons.checkWeapon){
                    playerWeapons.checkWeapon=true;
                    playerWeapons.SetWeaponsIndex(weaponsIndex);
                    playerWeapons.SetWeaponsItemInstance(thisTrans);
					panel.RenderOn();
					panel.NotShop();
					panel.SetAttr(weaponsIndex);
				}
			}
		}
		
		//hide MenuWeapons
		if(Vector3.Distance (thisTrans.position, playerTrans.position)>=0.07f
		||!playerCtrl.isIdle){

			// The test above is the exact opposite of the pickup test, and playerCheck limits this
			// block to items that passed pickup. It clears checkWeapon whenever the flag is set,
			// whichever item set it.
			if(itemAnim.gameObject.layer == 16&&playerCheck){

					if(playerWeapons.checkWeapon){
                        playerWeapons.SetWeaponsIndex(0);
                        playerWeapons.checkWeapon=false;
                    }
				panel.RenderOff();
				playerCheck=false;
			}

		}
		
	}
	
	public virtual void SetWeaponsIndex(int index){
       weaponsIndex = index;
       // The sprite is looked up by name, so index 3 shows the sprite named Weapons3.
       thisSprite.spriteId=thisSprite.GetSpriteIdByName("Weapons"+index);
	}
	
	public virtual IEnumerator OnSpawned () {
		// Missing references are fetched here as well, so each one is filled whether or not Awake
		// or Start did it first.
		if(panel==null)
		panel = GameObject.FindWithTag("PickWeaponsPanel").GetComponent(typeof(PickWeaponsPanel)) as PickWeaponsPanel;
		if(playerObj==null)
		playerObj = GameObject.FindWithTag("Player");
		if(playerTrans==null&&playerObj!=null)
		playerTrans=playerObj.GetComponent(typeof(Transform)) as Transform;
		if(playerTrans==null&&playerObj==null)
		playerTrans=GameObject.FindWithTag("Player").GetComponent(typeof(Transform)) as Transform;
		if(playerWeapons==null&&playerObj!=null)
		playerWeapons=playerObj.GetComponent("PlayerWeapons") as PlayerWeapons;
	if(playerWeapons==null&&playerObj==null)
		playerWeapons=GameObject.FindWithTag("Player").GetComponent("PlayerWeapons") as PlayerWeapons;
		if(gl==null)
		gl=GameObject.FindWithTag("GameLogic").GetComponent("GameLogic") as GameLogic;
		
	if(shadowPrefab==null)	
		shadowPrefab=PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Shadow"];
		gl.dropWeaponsNum++;
		// The shadow starts shadowPosZ away on z, lying flat; Update then keeps it under the item.
		shadowInstance=PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(shadowPrefab,new Vector3(thisTrans.position.x,thisTrans.position.y,thisTrans.position.z+shadowPosZ),Quaternion.Euler(90,0,0));
		// With ints Random.Range leaves out the max, so this gives 1 or 2 and each direction has
		// even odds.
		int randomNum=Random.Range(1,3);
		if(randomNum==1)
		moveX=1;
		else
		moveX=-1;
		itemRender.enabled=true;
		itemAnim.Play("WeaponsBounce");
		// Layer 14 keeps the pickup test in Update from matching while the item bounces;
		// boundary.cutThru stays false until the item lands.
		itemAnim.gameObject.layer=14;
		boundary.cutThru=false;
		move = true;
		// At 0.3 units per second the slide covers about 0.144 units in these 0.48 seconds.
		yield return new WaitForSeconds(0.48f);
		move = false;
		yield return new WaitForSeconds(0.2f);
		itemAnim.gameObject.layer=16;
		boundary.cutThru=true;
		// The item lies on the ground for 90 seconds, about 90.68 seconds after spawn in all,
		// before blinking starts.
		yield return new WaitForSeconds(90);
		StartCoroutine(Twink());

	}
	
	public virtual void OnDespawned () {
		
	}
	
	public virtual void OnDestroy () {
		panel=null;
		playerObj=null;
		playerTrans=null;
		playerWeapons=null;
		playerCtrl=null;
		shadowPrefab=null;
		shadowInstance=null;
		gl=null;
	}
	
	public virtual void DeSpawn(){
	
		// The panel is hidden only when the index the player holds matches this item's, so a panel
		// showing another index stays up.
		if(playerCheck){
	
			if(playerWeapons.checkWeapon){
				if(playerWeapons.weaponsIndex==weaponsIndex)
				panel.RenderOff();
			}
		}
		
		// Releases the claim the same way leaving the item does, before the objects go back to
		// their pools.
		if(playerCheck){
			playerCheck=false;
		if(playerWeapons.checkWeapon){
                        playerWeapons.SetWeaponsIndex(0);
                        playerWeapons.checkWeapon=false;
                    }
		}
		
		// The shadow returns to PublicPool and the item to PrePool.
		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(shadowInstance);
		PathologicalGames.PoolManager.Pools["PrePool"].Despawn(thisTrans);
	}
	
	/// <summary>
	/// Releases this item's claim on checkWeapon like DeSpawn does, but leaves the panel and both
	/// objects as they are.
	/// </summary>
	public virtual void RecoverCheckWeapon(){
		if(playerCheck){
			playerCheck=false;
			if(playerWeapons.checkWeapon){   
             playerWeapons.SetWeaponsIndex(0);
             playerWeapons.checkWeapon=false;
            }
		}
	}
	
	public virtual IEnumerator Twink () {
		
		// Thirty toggles 0.05 seconds apart blink the item for 1.5 seconds, ending visible, before
		// it despawns.
		itemRender.enabled=false;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled=true;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled=false;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled=true;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled=false;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled=true;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled=false;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled=true;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled=false;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled=true;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled=false;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled=true;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled=false;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled=true;
		yield return new WaitForSeconds(0.05f);	
		itemRender.enabled=false;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled=true;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled=false;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled=true;
		yield return new WaitForSeconds(0.05f);	
		itemRender.enabled=false;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled=true;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled=false;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled=true;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled=false;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled=true;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled=false;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled=true;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled=false;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled=true;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled=false;
		yield return new WaitForSeconds(0.05f);
		itemRender.enabled=true;
		yield return new WaitForSeconds(0.05f);
		DeSpawn();
		
	}
	
	public virtual void Main () {
	
	}
}

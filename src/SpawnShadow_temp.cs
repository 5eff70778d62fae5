/*
 * Keeps a pooled Shadow sprite under this character and, on request, a second, larger one for the
 * stone barrier. Awake checks whether this object carries PlayerCtrl_Touch and picks the HeroAnim
 * or HeroPigAnim child from that. Update snaps the shadow under the character and shrinks it as
 * the character rises. Despawning clears each reference, so Update stops touching that instance.
 */
using UnityEngine;
using PathologicalGames;

[System.Serializable]
public class SpawnShadow_temp : MonoBehaviour {
	Transform shadowPrefab, shadowInstance, barrierShadowInstance, thisTrans;
	
	//讀取玩家控制腳本
	PlayerCtrl_Touch playerCtrl;
	
	public Transform thisAnimTrans;
	
	//讀取場景管理腳本
	GameLogic gl;
	public void OnDestroy ()
	{
		shadowPrefab = null;
		shadowInstance = null;
		thisTrans = null;
		playerCtrl = null;
		thisAnimTrans = null;
		gl = null;
	}
	
	void Awake(){
		
		//讀取GameLogic腳本
		thisTrans = GetComponent(typeof(Transform)) as Transform;
		// This lookup only searches this same object; a null result selects the non-player
		// branches here and in Update.
		playerCtrl = GetComponent("PlayerCtrl_Touch") as PlayerCtrl_Touch;
		gl = GameObject.FindWithTag("GameLogic").GetComponent("GameLogic") as GameLogic;
		//如果找到玩家
		if(playerCtrl != null){
			//find的方法取得下一層transform，HeroAnim導入動畫
			thisAnimTrans = ((transform.Find("HeroAnim") as Transform).GetComponent(typeof(Transform))) as Transform;			
		}
		else{
			//find的方法取得下一層transform，HeroPigAnim導入動畫
			thisAnimTrans = ((transform.Find("HeroPigAnim") as Transform).GetComponent(typeof(Transform))) as Transform;			
		}
	}
	
	/// <summary>
	/// The shadow is spawned here only when GameLogic's spawnShadow is on; otherwise it stays null
	/// until SpawnShadow runs, and Update skips it.
	/// </summary>
	void Start () {
		//刷出Shadow實體
		shadowPrefab = PoolManager.Pools["PublicPool"].prefabs["Shadow"];
		//如果 功能開啟刷出陰影的話 則刷出Shadow的實體
		if(gl.spawnShadow)
			shadowInstance = PoolManager.Pools["PublicPool"].Spawn(shadowPrefab,thisTrans.position + new Vector3(-0.004F, 0, 0.008F), Quaternion.Euler(90, 0, 0));
	}
	
	void Update () {
		//陰影實體更新
		if(shadowInstance != null){
			//如果讀取到玩家
			if(playerCtrl != null){
				// The shadow stays on the ground at groundHeight, offset -0.004 in x and +0.008 in
				// z, matching the spawn offset.
				Vector3 pos55141 = shadowInstance.position;			
				pos55141.x = thisTrans.position.x - 0.004F;
				shadowInstance.position = pos55141;
				Vector3 pos55142 = shadowInstance.position;			
				pos55142.z = thisTrans.position.z + 0.008F;
				shadowInstance.position = pos55142;
				Vector3 pos55143 = shadowInstance.position;			
				pos55143.y = playerCtrl.groundHeight;
				shadowInstance.position = pos55143;
				
				Vector3 scale55591 = shadowInstance.localScale;
				// The denominator is always 0.3, so the scale runs from 1.0 with the character at
				// groundHeight to 0.6 at 0.3 above it, e.g. 0.8 at 0.15 above; higher still goes
				// below 0.6.
				scale55591.x = 0.6F + ((playerCtrl.groundHeight + 0.3F) - thisTrans.position.y) / ((playerCtrl.groundHeight + 0.3F) - playerCtrl.groundHeight) * 0.4F;
				shadowInstance.localScale = scale55591;
				Vector3 scale55592 = shadowInstance.localScale;
				scale55592.y = 0.6F + ((playerCtrl.groundHeight + 0.3F) - thisTrans.position.y) / ((playerCtrl.groundHeight + 0.3F) - playerCtrl.groundHeight) * 0.4F;
				shadowInstance.localScale = scale55592;
				
				// The z rotation eases toward the player's shadowRot at a rate of 10 * deltaTime
				// instead of snapping.
				Vector3 temp561 = new Vector3(90.0F, 0.0F, playerCtrl.shadowRot);
				shadowInstance.rotation = Quaternion.Slerp(shadowInstance.rotation, Quaternion.Euler(temp561), Time.deltaTime * 10);
			}
			else{
				// Without a player the ground is fixed at 0.2 and the x offset is +0.003, so the
				// first frame shifts a shadow that Start spawned.
				Vector3 pos55144 = shadowInstance.position;			
				pos55144.x = thisTrans.position.x + 0.003F;
				shadowInstance.position = pos55144;
				Vector3 pos55145 = shadowInstance.position;			
				pos55145.z = thisTrans.position.z + 0.008F;
				shadowInstance.position = pos55145;
				Vector3 pos55146 = shadowInstance.position;			
				pos55146.y = 0.2F;
				shadowInstance.position = pos55146;
				
				Vector3 scale55593 = shadowInstance.localScale;
				// At height 0.2 the scale is 1.0 and at 0.5 it is 0.6; this branch never changes
				// rotation.
				scale55593.x = 0.6F + ((0.5F - thisTrans.position.y) / 0.3F) * 0.4F;
				shadowInstance.localScale = scale55593;
				Vector3 scale55594 = shadowInstance.localScale;
				scale55594.y = 0.6F + ((0.5F - thisTrans.position.y) / 0.3F) * 0.4F;
				shadowInstance.localScale = scale55594;
			}
		}
		
		//石頭障礙Shadow實體更新
		if(barrierShadowInstance != null)
			barrierShadowInstance.position = new Vector3(thisTrans.position.x, 0.1797919F, thisTrans.position.z + 0.0338F);
	}
	
	public void SpawnShadow () {
		//刷出Shadow實體
		shadowInstance = PoolManager.Pools["PublicPool"].Spawn(shadowPrefab,thisTrans.position + new Vector3(-0.004F, 0, 0.008F), Quaternion.Euler(90, 0, 0));
	}
	
	/// <summary>
	/// The reference is cleared after despawn, so Update stops moving the pooled instance until a new
	/// spawn replaces it.
	/// </summary>
	public void DespawnShadow () {
		if(shadowInstance != null){
			PoolManager.Pools["PublicPool"].Despawn(shadowInstance);
			shadowInstance = null;
		}
	}
	
	/// <summary>
	/// Hiding only disables the renderer, so the instance stays spawned and Update keeps moving it
	/// until ShowShadow turns it back on.
	/// </summary>
	public void HideShadow () {
		if(shadowInstance != null){
			Renderer thisRender245262 = (shadowInstance.gameObject.GetComponent(typeof(Renderer))) as Renderer;
			thisRender245262.enabled = false;
		}
	}
	
	public void ShowShadow () {
		if(shadowInstance != null){
			Renderer thisRender245263 = (shadowInstance.gameObject.GetComponent(typeof(Renderer))) as Renderer;
			thisRender245263.enabled = true;
		}
	}
	
	//石頭障礙專用
	public void SpawnBarrierShadow () {
		barrierShadowInstance = PoolManager.Pools["PublicPool"].Spawn(shadowPrefab, new Vector3(thisTrans.position.x , 0.1797919F, thisTrans.position.z + 0.0338F), Quaternion.Euler(90, 0, 0));
		// The barrier shadow is scaled to 1.26 once here; Update only moves it, at a fixed height
		// 0.0338 ahead in z, and never rescales it.
		barrierShadowInstance.localScale = new Vector3(1.26F, 1.26F, 1.26F);
	}
	
	public void DespawnBarrierShadow () {
		if(barrierShadowInstance != null){
			PoolManager.Pools["PublicPool"].Despawn(barrierShadowInstance);
			barrierShadowInstance = null;
		}
	}
	
	public void Main () {
	}
}

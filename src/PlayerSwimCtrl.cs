/*
 * Drives a swimming player character in Unity. Input never moves the body directly:
 * ProcessMovement moves a separate "MoveTarget" transform, and the body's x and z ease toward it
 * every LateUpdate, so other methods reposition the player by moving that target. Update runs the
 * bubble timer, the held-fire shot timer and the slow-motion switch. It also sets move speed and
 * tilt for the movement step that follows in LateUpdate. Damage, pickups and money go through
 * HpLogic, pooled effect prefabs and ES2 save keys. Awake must run before Start, because Start
 * reads hL and slowMotionObj, which Awake fills.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerSwimCtrl : MonoBehaviour {
	
	/// <summary>
	/// Copy of hL.hp, refreshed in Start and after each hit in ProcessHurt; Eat and HealthPotion
	/// change hL.hp without updating this copy.
	/// </summary>
	public int hp;
	/// <summary>
	/// While true, LateUpdate skips ProcessMovement entirely; set by IsCut and cleared by NotCut.
	/// </summary>
	public bool cut = false;
	/// <summary>
	/// Multiplier used by ChangeMoveSpeed, e.g. 2 gives moveSpeed 0.5 * 2 = 1 for single-axis
	/// input.
	/// </summary>
	public float cutSpeed = 1f;
	/// <summary>
	/// Kept in step with Boundary.cutThru by CutThruTrue and CutThruFalse.
	/// </summary>
	public bool cutThru = false;
	
	public GameObject cameraObj;
	
    
    public Transform bar01;
    
    
    /// <summary>
    /// Awake overwrites this with a fixed constant, so an inspector value does not survive.
    /// </summary>
    public float groundHeight;
	
	private MoveStage moveStage;
	private bool impact = false;
	private GameLogic gl;
	private CameraCtrl cameraCtrl;
	public HpLogic hL;
	private ExpLogic eL;
	
	/// <summary>
	/// Loaded from the "AtkPoint" save key in Awake, 0 when no save exists.
	/// </summary>
	private int power;
	public int exp;
	public int limitLevel;
	
	/// <summary>
	/// Recomputed every frame by ChangeMoveSpeed, so any inspector value is replaced on the first
	/// Update.
	/// </summary>
	public float moveSpeed = 0f;
    private float jumpSpeed = 0f;
    private float gravity = 0f;
    public float atkRange = 0f;
    /// <summary>
    /// A LayerMask built from -1 has every bit set, so it includes all layers.
    /// </summary>
    public LayerMask hitMask = -1;
    public LayerMask throwMask = -1;
	
	public GameObject characterObj;
	
	public MovePad movePad;
	
	private float atkCurTime;
	private bool hurtLimit = false;
	
	public bool holdButton;
	public float holdTime;
	public bool cutRun;
	public bool doorMove;
	
	//fall
	private float fallSpeedx , fallSpeedz , fallX;
	/// <summary>
	/// When fall is true, LateUpdate skips ProcessMovement.
	/// </summary>
	public bool fallAlive , fall , fallDead;
	private bool fallAnim , jumped , jumpAir , fallCounting;
	private int fallCount;
	
	
	private Transform thisTransform;
	/// <summary>
	/// Input moves this transform; the player body only follows it through the lerp at the end of
	/// ProcessMovement.
	/// </summary>
	public Transform moveTargetTrans;
	
	private SmoothMoves.BoneAnimation thisAnimation;
	/// <summary>
	/// The sign of this transform's localScale.x is the facing: ScaleR makes it positive, ScaleL
	/// negative, and most effect and hurt methods branch on it.
	/// </summary>
	public Transform thisAnimTrans;
	
	//movement
	private Vector3 movement , movementGravity , keyMovement;
	
	/// <summary>
	/// While false and impact is false, ProcessMovement runs its second input block, which
	/// recomputes movement even during combos.
	/// </summary>
	public bool isGround;
    public float verticalSpeed;
    private bool jump = false;
    private bool floating = false;
    public bool jumping;
    private bool didJump;
	
	//atk
	private string comboTest;
	public bool autoCombo;
	private bool isCombo01 , isCombo02 , isCombo03 , isCombo04 , isHurt , isMagic;
	
	/// <summary>
	/// Index 2 and 3 are used by CutAtk01, and 12 and 13 are the two directional hurt clips chosen
	/// in ApplyDamageR and ApplyDamageL.
	/// </summary>
	private string[] anim = new string[] { "Idle" , "Run" , "Combo01r" , "Combo01" , "Combo02r" , "Combo02" , "Combo03r" , "Combo03" , "combo04r" , "combo04" ,
	"combo05r" , "combo05" , "Hurt01" , "Hurt02" , "Fall01" , "Fall02" , "FallDown" , "FallDownDead" , "hurtR"};
	/// <summary>
	/// Entries 0 to 3 are coroutine names stopped on damage; entry 16 is the "PublicPool" pool name
	/// passed to Spawn and Despawn.
	/// </summary>
	private string[] func = new string[] { "Combo01" , "Combo02" , "Combo03" , "Combo04" , "Floating" , "ProcessHp" , "StageAtk" ,
	"ProcessHpAir" , "ProcessHpFall" , "HpFlash" , "Attack01" , "Attack02" , "Throw" , "HurtLimit" , "ApplyDamageFall" , "ApplyDamageFallDead" , "PublicPool"};
    /// <summary>
    /// Input axis names: index 0 is horizontal, index 1 vertical.
    /// </summary>
    private string[] hv = new string[] { "Horizontal" , "Vertical" };
    
    
    private Vector3 atkMove;
    
    /// <summary>
    /// Update reacts to changes of this flag. canSlowIn and canSlowOut make the enter and exit side
    /// effects run once per change instead of every frame.
    /// </summary>
    private bool slowMotion;
    
    public GameObject audioObj;
    private AudioController publicAudio;
    
    public bool angry;
    public bool query;
    public bool sweat02;
    
    
    private GameObject slowMotionObj;
    private Animation slowAnim;
    /// <summary>
    /// Both start false. The first frame with slowMotion off only arms canSlowIn, and the exit
    /// branch is skipped because canSlowOut is still false.
    /// </summary>
    private bool canSlowIn;
    private bool canSlowOut;
    //--------     Weapon
    private int weaponState;
    /// <summary>
    /// Reset to 0 by PutWeapon and TakeWeapon.
    /// </summary>
    private float putTime;
    private bool putWeapon;
    public float putWeaponTime;
    
    
    
    //--------     Move
    
    private Vector3 padMove;
    /// <summary>
    /// Tilt in degrees about z (8, -8 or 0), chosen in ChangeMoveSpeed and blended in at the end of
    /// ProcessMovement.
    /// </summary>
    private float swimRot;
    
    
    
    
    //--------     Prefab
    
    
    private Transform jumpSmokePrefab;
    private Transform jumpSmokeInstance;
    
    public bool gun;
    
    
    private Transform damagePrefab;
	private Transform damageInstance;
    
    private Transform flashPrefab;
	private Transform flashInstance;
	
	private Transform flashPrefabNew;
	private Transform flashInstanceNew;
	
	
	
	private DarkBG darkBG;
	
	private Vector3 autoTargetPos;
	private bool autoMove;
	private Vector3 targetPos;
	private bool l_or_R;
	private Boundary boundary;
	
	
	//---------     Efx_ObjectPool
	private Transform angryPrefab;
	private Transform angryInstance;
	
	private Transform marvelPrefab;
	private Transform marvelInstance;
	
	private Transform queryPrefab;
	private Transform queryInstance;
	
	private Transform sweat02Prefab;
	private Transform sweat02Instance;
	
	
	private Transform bubblePrefab;
	private Transform bubbleInstance;
	/// <summary>
	/// Bubbles per burst. Breathe rerolls it to 6..14 before any burst starts, because the int
	/// overload of Random.Range excludes its upper bound.
	/// </summary>
	private int bubbleNum = 5;
	private int bubbleIndex;
	private float bubbleTime02;
	private float bubbleInterval02 = 0.06f;
	private float bubbleTime;
	private float bubbleInterval = 1f;
	
	/// <summary>
	/// True during a burst. Update then calls SpawnBubble instead of Breathe, so the breathing
	/// timer is paused until the burst ends.
	/// </summary>
	private bool bubbleTriger;
	
	//---------     Shoot
	public bool holdShootButton;
	/// <summary>
	/// Seconds between shots while holdShootButton stays true.
	/// </summary>
	public float shootTimeInterval;
	
	/// <summary>
	/// Starts near a typical interval so the first held frame can fire almost at once.
	/// </summary>
	private float shootTime = 0.19f;
	
	private Transform arrowPrefab;
	private Transform arrowInstance;
	
	//----------    Money
	
	private tk2dTextMesh moneyText;
	private Animation moneyTextAnim;
	private Transform moneyTextTrans;
	
	/// <summary>
	/// Capped at 999999 in Gain and written to the "Money" save key on every pickup and in
	/// OnDestroy.
	/// </summary>
	public int money;
	
	private Transform coinTextPrefab;
	private Transform coinTextInstance;
	
	private Transform foodTextPrefab;
	
	
	//-----------   Hp

	private Transform hurtScreenPrefab;
	private Transform hurtScreenInstance;
	
	/// <summary>
	/// Cleared for 0.3 s by ProcessPos; ProcessHp ignores hits while it is false.
	/// </summary>
	private bool canHurt = true;
	private bool canPos = true;

	/// <summary>
	/// Caches scene objects and own components and loads saved values; it runs before any Start,
	/// which relies on these references.
	/// </summary>
	public void Awake () {

        // FindWithTag returns null when no object carries the tag, so a missing tag makes this
        // line throw.
        publicAudio = (AudioController)GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController));

        // Found here while still active, because FindWithTag does not return inactive objects and
        // Start deactivates this one.
        slowMotionObj = GameObject.FindWithTag("SlowMotionAnim");

        //---------Money
        if (ES2.Exists("AtkPoint")) power = ES2.Load<int>("AtkPoint"); else power = 0;
        // A missing key leaves money at 0.
        if (ES2.Exists("Money")) money = ES2.Load<int>("Money"); else money = 0;
        //---------
        gl = (GameLogic)GameObject.FindWithTag("GameLogic").GetComponent("GameLogic");

        groundHeight = 0.1981766f;

        hL = (HpLogic)GetComponent(typeof(HpLogic));
        eL = (ExpLogic)GetComponent(typeof(ExpLogic));

        // transform.Find returns null for a missing child, and reading gameObject from it then
        // throws.
        characterObj = transform.Find("HeroSwimAnim").gameObject;
        thisTransform = (Transform)gameObject.GetComponent(typeof(Transform));
        moveTargetTrans = (Transform)GameObject.Find("MoveTarget").GetComponent(typeof(Transform));
        
        boundary = (Boundary)gameObject.GetComponent(typeof(Boundary));

        thisAnimation = (SmoothMoves.BoneAnimation)characterObj.GetComponent(typeof(SmoothMoves.BoneAnimation));
        thisAnimTrans = (Transform)characterObj.GetComponent(typeof(Transform));

        ObjectPoolController.Preload(audioObj);

        GameObject moneyTextObj = GameObject.FindWithTag("MoneyText");
        moneyText = (tk2dTextMesh)moneyTextObj.GetComponent(typeof(tk2dTextMesh));
        moneyTextAnim = (Animation)moneyTextObj.GetComponent(typeof(Animation));
        moneyTextTrans = (Transform)moneyTextObj.GetComponent(typeof(Transform));

        // Six characters fit the 999999 cap used in Gain.
        moneyText.maxChars = 6;

	}
	
	/// <summary>
	/// Runs after every Awake, so tagged objects' components and pool contents are ready to be
	/// read.
	/// </summary>
	public void Start () {
		
		moveStage = (MoveStage)GameObject.FindWithTag("MoveStage").GetComponent(typeof(MoveStage));
		
		cameraObj = GameObject.FindWithTag("CameraRoot");
        cameraCtrl = (CameraCtrl)cameraObj.GetComponent(typeof(CameraCtrl));
		
		movePad = (MovePad)GameObject.FindWithTag("MovePad").GetComponent(typeof(MovePad));
		
		
		
		darkBG = (DarkBG)GameObject.FindWithTag("DarkBG").GetComponent(typeof(DarkBG));
		
		
		slowAnim = (Animation)slowMotionObj.GetComponent(typeof(Animation));
		// Hidden until slow motion starts.
		slowMotionObj.SetActiveRecursively(false);
		// The fast speed is for the Update slow-in; SlowMotionAnimCut sets it back to 1.
		slowAnim["start"].speed = 10f;
		
		
            damagePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["DamageText"];
            flashPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlash"];
            flashPrefabNew = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
            jumpSmokePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["JumpSmoke"];

            bubblePrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["Bubble"];
            arrowPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["SeaFloorArrow"];
            
            coinTextPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["CoinText"];
            foodTextPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["FoodText"];
            
            hurtScreenPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["HurtScreen"];

        // These two prefabs are loaded only when their flags are set before Start runs.
        if (angry) angryPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Angry"];
        if (sweat02) sweat02Prefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Sweat02"];
        queryPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Query"];
        marvelPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["Marvel"];
        
        
		hp = hL.hp;
		
	}
	
	/// <summary>
	/// Order matters: ChangeMoveSpeed sets moveSpeed and swimRot before LateUpdate's
	/// ProcessMovement uses them. swimRot comes from the movement computed in the previous
	/// LateUpdate.
	/// </summary>
	public void Update() {
		
		if (bubbleTriger) SpawnBubble();
		else Breathe();
		Shoot();
		
		//------------------slowMotion
		if(slowMotion) {
			canSlowOut = true;
            if(canSlowIn) {
                slowMotionObj.SetActiveRecursively(true);
                slowAnim.Play("start");
				// A time scale of 0.15 slows deltaTime and scaled WaitForSeconds too, so a 0.12 s
				// wait lasts about 0.8 s of real time.
				Time.timeScale = 0.15f;
				cameraCtrl.smooth = 200;
				canSlowIn = false;
			}
		}
		if(!slowMotion) {
			canSlowIn = true;
            if(canSlowOut) {
                slowAnim.Stop("start");
                slowMotionObj.SetActiveRecursively(false);
				Time.timeScale = 1f;
				cameraCtrl.smooth = 5;
				canSlowOut = false;
			}
		}
		
		ChangeMoveSpeed();
		ProcessAnimation();
		
	}
	
	public void LateUpdate() {
		
			// Runs after every Update, so movement uses this frame's speed and any position
			// changes made in Update.
			if(!fall && !cut)  ProcessMovement();

	}
	
	/// <summary>
	/// Clears the jump state set by Jump and stops the Jump clip.
	/// </summary>
	public void JumpBuffer () {
		
		//---------Move
		didJump = false;
		jumping = false;
		//---------Anim
        thisAnimation.Stop("Jump");
	}
	
	/// <summary>
	/// Plays the put-away clip and waits 0.25 s of scaled time before moving the weapon to the
	/// back. Then it sets weaponState 0, swaps the hand texture and resets putTime.
	/// </summary>
	public IEnumerator PutWeapon () {
		
		//-------------------Anim
		thisAnimation.Play("PutWeapon");
		yield return new WaitForSeconds(0.25f);
		WeaponBack();
		
		//-------------------Logic
		putWeaponTime = 1f;
		weaponState = 0;
		
		//--------Change Weapon Hand
		thisAnimation.SwapBoneTexture ("Hand_b", "Hero", "Elf_Hand_01", "Hero", "Elf_Hand_01_02");
		
		putTime = 0;
		
	}
	/// <summary>
	/// Mirror of PutWeapon: after 0.25 s the weapon shows in the hand, weaponState becomes 1, and
	/// putWeaponTime is set so high that no countdown can reach it.
	/// </summary>
	public IEnumerator TakeWeapon () {
		
		//-------------------Anim
		thisAnimation.Play("PutWeapon");
		yield return new WaitForSeconds(0.25f);
		WeaponHand();
		
		//-------------------Logic
		weaponState = 1;
		putWeaponTime = 1e+10f;
		
		putTime = 0;
		
	}
	
	public IEnumerator ShowWeapon () {
		
		yield return new WaitForSeconds(0.1f);
		WeaponHand();
		
	}
	
	/// <summary>
	/// Hides the three in-hand weapon bones and shows the three back bones; WeaponHand does the
	/// exact opposite.
	/// </summary>
	public void WeaponBack () {
		
		thisAnimation.HideBone("Weapon" , true);
		thisAnimation.HideBone("Handguard" , true);
		thisAnimation.HideBone("Handle" , true);
		
		thisAnimation.HideBone("Weapon_b" , false);
		thisAnimation.HideBone("Handguard_b" , false);
		thisAnimation.HideBone("Handle_b" , false);
		
	}
	
	public void WeaponHand () {
		
		thisAnimation.HideBone("Weapon" , false);
		thisAnimation.HideBone("Handguard" , false);
		thisAnimation.HideBone("Handle" , false);
		
		thisAnimation.HideBone("Weapon_b" , true);
		thisAnimation.HideBone("Handguard_b" , true);
		thisAnimation.HideBone("Handle_b" , true);
		
	}

	//--------------------Processing

	public void ProcessMovement() {
		
		// The first block is skipped during any combo, magic or the JumpBuffer01 clip. movement is
		// a field, so on the ground the previous frame's vector is translated again.
		if (!isCombo01 && !isCombo02 && !isCombo03 && !isCombo04 && !isMagic && !thisAnimation.IsPlaying("JumpBuffer01")) {
			
			padMove.x = movePad.padTouchPosition.x;
			
			if (movePad.padTouchPosition.x != 0 || movePad.padTouchPosition.y != 0) {
				
				// Both facing branches assign the same value, so z takes the pad's y whatever the
				// facing.
				if (thisAnimTrans.localScale.x > 0) padMove.z = movePad.padTouchPosition.y;
          		if (thisAnimTrans.localScale.x < 0) padMove.z = movePad.padTouchPosition.y;
				
			}
			else padMove.z = movePad.padTouchPosition.y;

			// Converts the pad vector from the player's local axes to world axes.
			movement = thisTransform.TransformDirection(padMove);

			// Keyboard axes add to the pad only while the pad reports canMove.
			if (movePad.canMove == true) {
				
				movement.x += Input.GetAxis(hv[0]);
				if (Input.GetAxis(hv[0]) > 0.5f || Input.GetAxis(hv[0]) < -0.5f) {
					
					if (thisAnimTrans.localScale.x > 0) movement.z += Input.GetAxis(hv[1]);
          			if (thisAnimTrans.localScale.x < 0) movement.z += Input.GetAxis(hv[1]);
          			
				}
          		else movement.z += Input.GetAxis(hv[1]);
			}
			
			//doorMove
			if (doorMove) movement.x += 1f;
			
			//AutoMoveTarget
			if (autoMove) {
				
				autoTargetPos.x = targetPos.x - thisTransform.position.x;
				autoTargetPos.z = targetPos.z - thisTransform.position.z;
				
				if(targetPos.x > thisTransform.position.x) ScaleR();
          		else ScaleL();
          		
				movement += autoTargetPos;
				
				if (Mathf.Abs(thisTransform.position.x - targetPos.x) < 0.01f) {
					if (Mathf.Abs(thisTransform.position.z - targetPos.z) < 0.01f) {
						autoMove = false;
						if (l_or_R) ScaleL();
						else ScaleR();
					}
				}
				
				
			}
			
			// Normalizing makes input strength irrelevant. Pad (1,0) plus keyboard (1,0) gives
			// (2,0), which becomes (1,0), and a slight 0.2 push also becomes length 1.
			movement.Normalize();
			
			movement.x *= moveSpeed;
			// Depth moves faster than sideways motion: with moveSpeed 0.5, x gets 0.5 units per
			// second and z gets 0.75.
			movement.z *= moveSpeed * 1.5f;

			movement *= Time.deltaTime;
			
		}
		
		// While airborne and not in impact, this block recomputes movement the same way and
		// replaces whatever the first block produced.
		if (!isGround && !impact) {
			
			padMove.x = movePad.padTouchPosition.x;
			
			if (movePad.padTouchPosition.x != 0 || movePad.padTouchPosition.y != 0) {
				
				if (thisAnimTrans.localScale.x > 0) padMove.z = movePad.padTouchPosition.y;
          		if (thisAnimTrans.localScale.x < 0) padMove.z = movePad.padTouchPosition.y;
				
			}
			else padMove.z = movePad.padTouchPosition.y;

			movement = thisTransform.TransformDirection(padMove);

			if (movePad.canMove == true) {

				movement.x += Input.GetAxis(hv[0]);
				if (Input.GetAxis(hv[0]) > 0.5f || Input.GetAxis(hv[0]) < -0.5f) {
					
					if (thisAnimTrans.localScale.x > 0) movement.z += Input.GetAxis(hv[1]);
          			if (thisAnimTrans.localScale.x < 0) movement.z += Input.GetAxis(hv[1]);

				}
				else movement.z += Input.GetAxis(hv[1]);
			}
			
			//doorMove
			if (doorMove) movement.x += 1f;
			
			//AutoMoveTarget
			if (autoMove) {
				
				autoTargetPos.x = targetPos.x - thisTransform.position.x;
				autoTargetPos.z = targetPos.z - thisTransform.position.z;
				
				if(targetPos.x > thisTransform.position.x) ScaleR();
          		else ScaleL();
          		
				movement += autoTargetPos;
				
				if (Mathf.Abs(thisTransform.position.x - targetPos.x) < 0.01f) {
					if (Mathf.Abs(thisTransform.position.z - targetPos.z) < 0.01f) {
						autoMove = false;
						if (l_or_R) ScaleL();
						else ScaleR();
					}
				}
				
				
			}
			
			movement.Normalize();
			
			movement.x *= moveSpeed;
			movement.z *= moveSpeed * 1.5f;
			
			movement *= Time.deltaTime;
			
		}
		
		
		
		// Translate moves the target in its own local space by default.
		moveTargetTrans.Translate(movement);
		Vector3 lerpPos = thisTransform.position;
		// A factor of deltaTime * 8 closes about 13% of the gap per frame at 60 fps. y is never
		// lerped, and the two axes are written one after the other.
		lerpPos.x = Mathf.Lerp(thisTransform.position.x , moveTargetTrans.position.x , Time.deltaTime * 8);
		thisTransform.position = lerpPos;
		lerpPos = thisTransform.position;
        lerpPos.z = Mathf.Lerp(thisTransform.position.z, moveTargetTrans.position.z, Time.deltaTime * 8);
        thisTransform.position = lerpPos;
        // Eases the sprite toward a fixed 35 degree x tilt plus the ±8 degree swimRot roll.
        thisAnimTrans.rotation = Quaternion.Slerp(thisAnimTrans.rotation, Quaternion.Euler(35, 0, swimRot), Time.deltaTime * 5);
		
	}

	/// <summary>
	/// Only starts from a grounded state with zero vertical speed, not hurt and not in impact. It
	/// spawns a smoke puff mirrored to the facing and despawned after 0.56 s.
	/// </summary>
	public void Jump () {
		
		if (isGround && verticalSpeed == 0 && !isHurt && !impact) {
			
			//--------Anim
         	thisAnimation.Play("Jump");
			
			//--------Prefab
			if (thisAnimTrans.localScale.x > 0){
				
				jumpSmokeInstance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(jumpSmokePrefab, thisTransform.position + new Vector3(0 , 0.084f , 0) , Quaternion.Euler(0, 0, 0));
				
				Vector3 smokeScale = jumpSmokeInstance.localScale;
				smokeScale.x = 1;
				jumpSmokeInstance.localScale = smokeScale;
				PathologicalGames.PoolManager.Pools[func[16]].Despawn (jumpSmokeInstance, 0.56f);
				
			}
			else {
				
				jumpSmokeInstance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(jumpSmokePrefab, thisTransform.position + new Vector3(0 , 0.084f , 0) , Quaternion.Euler(0, 0, 0));
				
				Vector3 smokeScale = jumpSmokeInstance.localScale;
				smokeScale.x = -1;
				jumpSmokeInstance.localScale = smokeScale;
				PathologicalGames.PoolManager.Pools[func[16]].Despawn (jumpSmokeInstance, 0.56f);
				
			}
			
			//---------Move
			isGround = false;
			jump = true;
			didJump = true;

			jumpSpeed = CalculateJumpVerticalSpeed (0.125f);
		}
	}
	
	/// <summary>
	/// Takeoff speed for a height h under gravity g is sqrt(2gh); for h 0.125 and g 8 that is
	/// sqrt(2) ≈ 1.41.
	/// </summary>
	public float CalculateJumpVerticalSpeed (float targetJumpHeight) {
		
		return Mathf.Sqrt(2 * targetJumpHeight * gravity);
		
	}
	/// <summary>
	/// Once gun is set, ProcessAnimation keeps choosing Swim over SwimDefault.
	/// </summary>
	public void GetGun () {
		
		gun = true;
		
		thisAnimation.Stop("SwimDefault");
		thisAnimation.Play("Swim");
		thisAnimation.Play("GetGun");
	}
	
	/// <summary>
	/// Called every frame, but skipped while isHurt so the Hurt and Dead clips are not overridden.
	/// </summary>
	public void ProcessAnimation () {
		
		if (!isHurt) {
			
			if (!gun)thisAnimation.Play("SwimDefault");
			else thisAnimation.Play("Swim");
			
		}
		
	}
	
	/// <summary>
	/// Doubling fps from 40 to 80 plays SwimDefault twice as fast; SwimAnimSpeedRecover restores
	/// 40.
	/// </summary>
	public void SwimAnimSpeedUp () {
		
		thisAnimation["SwimDefault"].fps = 80;
		
	}
	public void SwimAnimSpeedRecover () {
		
		thisAnimation["SwimDefault"].fps = 40;
		
	}
	
	/// <summary>
	/// Only keyboard axes count here. Both axes above 0.001 give 0.48 * cutSpeed instead of 0.5 *
	/// cutSpeed, and the pad alone always yields the 0.5 rate.
	/// </summary>
	public void ChangeMoveSpeed () {
		
		if (Mathf.Abs(Input.GetAxis(hv[0])) > 0.001f && Mathf.Abs(Input.GetAxis(hv[1])) > 0.001f) {
			moveSpeed = 0.48f * cutSpeed;
		}
		else moveSpeed = 0.5f * cutSpeed;
		
		if (movement.z > 0) swimRot = 8;
		else if (movement.z < 0) swimRot = -8;
		else swimRot = 0;
	}
	
	//-------------damage processing
	
	public void ApplyDamageR (float damage) {
		
		// Shows the damage number, drops auto combo and stops the combo coroutines by name, which
		// only stops those started with a string name. It then plays Hurt01 when facing right or
		// Hurt02 when facing left; ApplyDamageL swaps the two.
		DamageText(damage);
		
		autoCombo = false;
        
        StopCoroutine(func[0]);
        StopCoroutine(func[1]);
        StopCoroutine(func[2]);
        StopCoroutine(func[3]);
        
        thisAnimation.Stop(anim[12]);
        thisAnimation.Stop(anim[13]);
        if (thisAnimTrans.localScale.x > 0) thisAnimation.Play(anim[12]);
        if (thisAnimTrans.localScale.x < 0) thisAnimation.Play(anim[13]);
		
	}
	
	public void ApplyDamageL (float damage) {
		
		DamageText(damage);
		
		autoCombo = false;
        
        StopCoroutine(func[0]);
        StopCoroutine(func[1]);
        StopCoroutine(func[2]);
        StopCoroutine(func[3]);
        
        thisAnimation.Stop(anim[12]);
        thisAnimation.Stop(anim[13]);
        if (thisAnimTrans.localScale.x > 0) thisAnimation.Play(anim[13]);
        if (thisAnimTrans.localScale.x < 0) thisAnimation.Play(anim[12]);
		
	}
	
	/// <summary>
	/// Spawns the number 0.22 above the player, turned with the sprite, plus two flashes. A value
	/// of 12.5 prints "12.5". The text despawns after 0.7 s and the flashes after 0.4166667 s and
	/// 0.16 s.
	/// </summary>
	public void DamageText (float damage) {
		
		//------------ObjectPool
        damageInstance = PathologicalGames.PoolManager.Pools[func[16]].Spawn (damagePrefab, thisTransform.position + thisAnimTrans.rotation * new Vector3(0 , 0.22f , -0.01f) , thisAnimTrans.rotation);
        
        tk2dTextMesh damageInstanceText = (tk2dTextMesh)damageInstance.gameObject.GetComponent (typeof (tk2dTextMesh));
        damageInstanceText.text = damage.ToString();
        damageInstanceText.Commit();
        
        PathologicalGames.PoolManager.Pools[func[16]].Despawn (damageInstance, 0.7f);
        
        flashInstance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(flashPrefab, thisTransform.position + new Vector3(0 , 0.1f , 0) , Quaternion.Euler(0, 0, 0));
        PathologicalGames.PoolManager.Pools[func[16]].Despawn (flashInstance, 0.4166667f);
        
        flashInstanceNew = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, thisTransform.position + new Vector3(0 , 0.08f , 0) , Quaternion.Euler(0, 0, 0));
        PathologicalGames.PoolManager.Pools["PublicPool"].Despawn (flashInstanceNew, 0.16f);
        
        
	}
	
	public void Position (Vector3 p) {
		
		thisTransform.position = p;
		
	}
	
	/// <summary>
	/// Only the sign of x changes: positive means facing right, and the magnitude matches ScaleL.
	/// </summary>
	public void ScaleR () {
		
		Vector3 animScale = thisAnimTrans.localScale;
		animScale.x = 0.000897f;
		thisAnimTrans.localScale = animScale;
		
	}
	
	public void ScaleL () {
		
		Vector3 animScale = thisAnimTrans.localScale;
		animScale.x = -0.000897f;
		thisAnimTrans.localScale = animScale;
		
	}
	
	public void Run () {
		cutRun = true;
	}
	public void DontRun () {
		cutRun = false;
	}
	
	/// <summary>
	/// Forces +1 on x in ProcessMovement and faces right until DoorMoveStop.
	/// </summary>
	public void DoorMove () {
		doorMove = true;
		ScaleR();
	}
	
	public void DoorMoveStop () {
		doorMove = false;
	}
	
	public void CutThruTrue () {
		cutThru = true;
		boundary.cutThru = true;
	}
	public void CutThruFalse () {
		cutThru = false;
		boundary.cutThru = false;
	}
	
	/// <summary>
	/// Starts the auto-move loop in ProcessMovement; AutoMoveTargetDir sets which way the player
	/// faces when it ends.
	/// </summary>
	public void AutoMoveTarget (Vector3 pos) {
		autoMove = true;
		targetPos = pos;
	}
	public void AutoMoveTargetDir (bool b) {
		l_or_R = b;
	}
	
	/// <summary>
	/// Waits for the wind-up clip's length in scaled time, then plays the swing clip and its sound.
	/// </summary>
	public IEnumerator CutAtk01 () {
		
		thisAnimation.Play(anim[2]);
        
        yield return new WaitForSeconds(thisAnimation["Combo01r"].length);
        		
        thisAnimation.Play(anim[3]);
        AudioController.Play("Swish");
		
	}

    /// <summary>
    /// Spawns the emote as a child of the player with its x offset and x scale mirrored to the
    /// facing, and despawns it after 1 s. A scale x of exactly 0 spawns nothing.
    /// </summary>
    public void Angry () {
        
        if (thisAnimTrans.localScale.x > 0) {
            angryInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(angryPrefab, thisTransform.position + new Vector3(-0.02f, 0.15f, 0.07f), Quaternion.identity, thisTransform);
			
			Vector3 efxScale = angryInstance.localScale;
			efxScale.x = 1;
			angryInstance.localScale = efxScale;
            PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(angryInstance, 1f);
        }
        else if (thisAnimTrans.localScale.x < 0) {
            angryInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(angryPrefab, thisTransform.position + new Vector3(0.02f, 0.15f, 0.07f), Quaternion.identity, thisTransform);
			
			Vector3 efxScale = angryInstance.localScale;
			efxScale.x = -1;
			angryInstance.localScale = efxScale;
            PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(angryInstance, 1f);
        }
    }
    public void Marvel () {

        if (thisAnimTrans.localScale.x > 0) {
            marvelInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(marvelPrefab, thisTransform.position + new Vector3(0.085f, 0.15f, 0.07f), Quaternion.identity, thisTransform);
            
			Vector3 efxScale = marvelInstance.localScale;
			efxScale.x = 1;
			marvelInstance.localScale = efxScale;
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(marvelInstance, 1f);
        }
        else if (thisAnimTrans.localScale.x < 0) {
            marvelInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(marvelPrefab, thisTransform.position + new Vector3(-0.085f, 0.15f, 0.07f), Quaternion.identity, thisTransform);
			
			Vector3 efxScale = marvelInstance.localScale;
			efxScale.x = -1;
			marvelInstance.localScale = efxScale;
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(marvelInstance, 1f);
        }
        
    }
    /// <summary>
    /// Same as Marvel but without flipping the effect's scale.
    /// </summary>
    public void Query () {

        if (thisAnimTrans.localScale.x > 0) {
            queryInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(queryPrefab, thisTransform.position + new Vector3(0.085f, 0.15f, 0.07f), Quaternion.identity, thisTransform);
            PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(queryInstance, 1f);
        }
        else if (thisAnimTrans.localScale.x < 0) {
            queryInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(queryPrefab, thisTransform.position + new Vector3(-0.085f, 0.15f, 0.07f), Quaternion.identity, thisTransform);
            PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(queryInstance, 1f);
        }
        
    }
    	/// <summary>
    	/// Like Angry but with a smaller offset and a 1.3 s lifetime.
    	/// </summary>
    	public void Sweat02 () {
		
		if (thisAnimTrans.localScale.x > 0) {
			sweat02Instance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(sweat02Prefab, thisTransform.position + new Vector3(-0.03f , 0.11f , 0.07f), Quaternion.identity, thisTransform);
			
			Vector3 efxScale = sweat02Instance.localScale;
			efxScale.x = 1;
			sweat02Instance.localScale = efxScale;
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(sweat02Instance, 1.3f);
		}
		else if (thisAnimTrans.localScale.x < 0) {
			sweat02Instance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(sweat02Prefab, thisTransform.position + new Vector3(0.03f , 0.11f , 0.07f), Quaternion.identity, thisTransform);
			
			Vector3 efxScale = sweat02Instance.localScale;
			efxScale.x = -1;
			sweat02Instance.localScale = efxScale;
			PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(sweat02Instance, 1.3f);
		}
		
	}
    
	/// <summary>
	/// Setting impact blocks Jump and the airborne movement block. The flash is parented to the
	/// player so it follows the body.
	/// </summary>
	public void Impact () {
		
		impact = true;
		verticalSpeed = -1f;
		
		flashInstance = PathologicalGames.PoolManager.Pools[func[16]].Spawn(flashPrefab, thisTransform.position + new Vector3(0 , 0.1f , 0) , Quaternion.Euler(0, 0, 0) , thisTransform);
        PathologicalGames.PoolManager.Pools[func[16]].Despawn (flashInstance, 0.4166667f);
        
        thisAnimation.Play("Impact");
		
	}
	
	public void IsCut () {
		
		cut = true;
		
	}
	
	/// <summary>
	/// Snaps the target to the body first, so the body does not lerp toward a stale target once
	/// movement resumes.
	/// </summary>
	public void NotCut () {
		
		moveTargetTrans.position = thisTransform.position;
		cut = false;
		
	}
	
	/// <summary>
	/// Every 0.06 s spawns one bubble until bubbleIndex reaches bubbleNum, then ends the burst on
	/// the next tick. With 8 bubbles, eight ticks spawn and the ninth ends it. bubbleTime02 is not
	/// reset at the end, so the next burst's first bubble spawns at once.
	/// </summary>
	public void SpawnBubble () {
		
		bubbleTime02 += Time.deltaTime;
    	if (bubbleTime02 >= 0.06f) {
    		
    		if (bubbleIndex >= bubbleNum) {
    			bubbleTriger = false;
    			bubbleIndex = 0;
    		}
    		
    		else {
    			
    			bubbleInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn (bubblePrefab , thisTransform.position + new Vector3(0.05f , 0.2f , -0.1f) , Quaternion.Euler(35f , 0 , 0));
	    		bubbleTime02 = 0;
	    		bubbleIndex ++;
	    		bubbleInterval02 = Random.Range(0.05f , 0.1f);
	    		
    		}
    		
    	}
		
	}
	/// <summary>
	/// When the timer reaches bubbleInterval, it picks a burst size and hands control to
	/// SpawnBubble through bubbleTriger.
	/// </summary>
	public void Breathe () {
		
	    bubbleTime += Time.deltaTime;
	    if (bubbleTime >= bubbleInterval) {
    		
    		bubbleNum = Random.Range (6 , 15);
    		bubbleTriger = true;
    		bubbleTime = 0;
    		bubbleInterval = Random.Range (1 , 2);
    	}
		
	}
	
	
	//-----------------Shoot
	
	public void Shoot () {
		
		// While the button is held, a shot fires each time shootTime reaches the interval. On
		// release shootTime is parked 0.05 s below the interval, so the next press fires after
		// 0.05 s.
		if (holdShootButton) {
			shootTime += Time.deltaTime;
			if (shootTime >= shootTimeInterval) {
				// String-based Stop then Start restarts PlayShoot, so a new shot cuts off the
				// previous one's arrow-hide wait.
				StopCoroutine("PlayShoot");
				StartCoroutine("PlayShoot");
				shootTime = 0;
			}
		}
		else shootTime = shootTimeInterval - 0.05f;
		
	}
	
	/// <summary>
	/// Restarts the clip and sound and spawns an arrow at a fixed right-side offset that does not
	/// mirror with facing. The Arrow bone is hidden for 0.1 s.
	/// </summary>
	public IEnumerator PlayShoot () {
		
		thisAnimation.Stop("Shoot");
		thisAnimation.Play("Shoot");
		AudioController.Play("Shot");
		
		arrowInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn (arrowPrefab, thisTransform.position + new Vector3(0.09f , 0.092f , 0) , Quaternion.Euler(35f , 0 , 0));
		
		thisAnimation.HideBone("Arrow" , true);
		yield return new WaitForSeconds(0.1f);
		thisAnimation.HideBone("Arrow" , false);
		
	}
	
	//--------------Money

	public void Gain (int coinNum) {
		
		// Ignored while hurt. SendMessage with default options reports an error if nothing handles
		// EatFlash.
		if(!isHurt){
			AudioController.Play("Gold");
			gameObject.SendMessage("EatFlash");
			coinTextInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn (coinTextPrefab , thisTransform.position + thisAnimTrans.rotation * new Vector3(0 , 0.22f , -0.01f) , Quaternion.Euler(0 , 0 , 0));
       		
       		tk2dTextMesh coinTextInstanceText = (tk2dTextMesh)coinTextInstance.gameObject.GetComponent (typeof (tk2dTextMesh));
       		coinTextInstanceText.text = coinNum.ToString();
       		coinTextInstanceText.Commit();
       		
       		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn (coinTextInstance, 0.7f);
       		
       		// The bounce plays only below the cap, checked before adding.
       		if (money < 999999) {
	       		moneyTextAnim.Stop("MoneyTextBounce");
       			moneyTextAnim.Play("MoneyTextBounce");
       		}
			money += coinNum;
       		
       		// Clamps overflow: 999990 + 20 gives 1000010, stored as 999999.
       		if (money >= 999999) money = 999999;
       		moneyText.text = money.ToString();
       		
       		MoneyTextPos();
			
			//------------Save
			ES2.Save<int> (money , "Money");
			
		}
		
	}
	
	public void Eat (int foodNum) {
		
		
		// Ignored while hurt. Adds to hL.hp and saves it; func[16] names the same pool the text
		// came from.
		if(!isHurt){
			
			AudioController.Play("Gold");
			gameObject.SendMessage("HealthFlash");
			
			Transform eatTextInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn (foodTextPrefab , thisTransform.position + thisAnimTrans.rotation * new Vector3(0 , 0.22f , -0.01f) , thisAnimTrans.rotation);
       		
       		tk2dTextMesh eatTextInstanceText = (tk2dTextMesh)eatTextInstance.gameObject.GetComponent (typeof (tk2dTextMesh));
       		eatTextInstanceText.text = foodNum.ToString();
       		eatTextInstanceText.Commit();
			
			hL.hp += foodNum;
			hL.SaveHp();
			
			PathologicalGames.PoolManager.Pools[func[16]].Despawn (eatTextInstance, 0.7f);
			
			
		}
		
		
	}
	
	/// <summary>
	/// Unlike Eat, works even while hurt, and restarts the potion effect coroutine on HpLogic by
	/// name.
	/// </summary>
	public void HealthPotion (int foodNum) {
		
		AudioController.Play("Gold");
		gameObject.SendMessage("HealthPotionFlash");
		
		Transform eatTextInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn (foodTextPrefab , thisTransform.position + thisAnimTrans.rotation * new Vector3(0 , 0.22f , -0.01f) , thisAnimTrans.rotation);
   		
   		tk2dTextMesh eatTextInstanceText = (tk2dTextMesh)eatTextInstance.gameObject.GetComponent (typeof (tk2dTextMesh));
   		eatTextInstanceText.text = foodNum.ToString();
   		eatTextInstanceText.Commit();
   		
   		hL.StopCoroutine("SpawnHealthPotionEfx");
		hL.StartCoroutine("SpawnHealthPotionEfx");
		
		hL.hp += foodNum;
		hL.SaveHp();
		
		PathologicalGames.PoolManager.Pools[func[16]].Despawn (eatTextInstance, 0.7f);
		
	}
	
	/// <summary>
	/// Shifts the counter's x by digit count, e.g. 450 gives 2.148898. Values of 10000 and above
	/// keep the previous position.
	/// </summary>
	public void MoneyTextPos () {
			
			Vector3 textPos = moneyTextTrans.localPosition;
			if (money < 10) textPos.x = 1.975674f;
       		else if (money > 9 && money < 100) textPos.x = 2.055904f;
       		else if (money > 99 && money < 1000) textPos.x = 2.148898f;
       		else if (money > 999 && money < 10000) textPos.x = 2.263901f;
       		moneyTextTrans.localPosition = textPos;
			
	}

	//-------HP
	
	public void ProcessHp (int damage) {
		
		// canHurt gates every hit; ProcessHp does not clear it itself, so only ProcessPos opens
		// the 0.3 s window.
		if (canHurt) {
            gameObject.SendMessage("CoolFlash", SendMessageOptions.DontRequireReceiver);
            StartCoroutine(ProcessHurt(damage));
		}
		
	}
	
	/// <summary>
	/// Shakes the camera, shows the number, subtracts from HpLogic and re-syncs hp. It then
	/// branches on the remaining health.
	/// </summary>
	public IEnumerator ProcessHurt(int damage) {
		
		Shake();
		
		DamageText (damage);
		hL.hp -= damage;
		hL.ProgressHp02 ();
		hp = hL.hp;
		
		// The hurt overlay spawns at a fixed world position, not relative to the player.
		hurtScreenInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(hurtScreenPrefab, new Vector3(-0.0008997321f, 2.865494f, 0.1492181f), Quaternion.Euler(0, 0, 0));
		PathologicalGames.PoolManager.Pools[func[16]].Despawn(hurtScreenInstance, 0.2f);
		
			AudioController.Play("Stab");
		// While alive, isHurt is true for 0.3 s. This blocks Jump, Gain, Eat and ProcessAnimation.
		if (hL.hp > 0) {
			thisAnimation.Stop("Hurt");
			thisAnimation.Play("Hurt");
			isHurt = true;
			yield return new WaitForSeconds(0.3f);
			isHurt = false;
		}
		else {
			
			// On death the player moves to layer 14, loses control and firing, and plays slow
			// motion and Dead. After 1.5 s of scaled time the level restarts, and isHurt stays
			// true until then.
			gameObject.layer = 14;
			
			gl.SendMessage("CtrlFalse" , SendMessageOptions.DontRequireReceiver);
			holdShootButton = false;
			StartCoroutine(SlowMotionDead());
			gl.SendMessage("BgLoopStop" , SendMessageOptions.DontRequireReceiver);
			thisAnimation.Stop("Hurt");
			thisAnimation.Play("Dead");
			isHurt = true;
			
			yield return new WaitForSeconds(1.5f);
			gl.SendMessage("RestartLevel" , SendMessageOptions.DontRequireReceiver);
			
		}
		
	}
	
	/// <summary>
	/// Knocks the target 0.12 away from pos on each axis where they differ. With player x 1.0 and
	/// pos.x 1.2, the target's x drops by 0.12. Then canHurt is off for 0.3 s.
	/// </summary>
	public IEnumerator ProcessPos (Vector3 pos) {
		
		if (canHurt) {
			
			if (thisTransform.position.x < pos.x) {
				
				float changeValue = moveTargetTrans.position.x - 0.12f;
				Vector3 packSetValue = moveTargetTrans.position;
				packSetValue.x = changeValue;
				moveTargetTrans.position = packSetValue;
				
			}
			if (thisTransform.position.x > pos.x) {
				
				float changeValue = moveTargetTrans.position.x + 0.12f;
				Vector3 packSetValue = moveTargetTrans.position;
				packSetValue.x = changeValue;
				moveTargetTrans.position = packSetValue;
				
			}
			if (thisTransform.position.z < pos.z) {
				
				float changeValue = moveTargetTrans.position.z - 0.12f;
				Vector3 packSetValue = moveTargetTrans.position;
				packSetValue.z = changeValue;
				moveTargetTrans.position = packSetValue;
				
			}
			if (thisTransform.position.z > pos.z) {
				
				float changeValue = moveTargetTrans.position.z + 0.12f;
				Vector3 packSetValue = moveTargetTrans.position;
				packSetValue.z = changeValue;
				moveTargetTrans.position = packSetValue;
				
			}
			
			canHurt = false;
			yield return new WaitForSeconds(0.3f);
			canHurt = true;
			
		}
	}
	
	/// <summary>
	/// Random.value lies in [0,1]; values strictly between 0 and 0.5 pick Shake02, anything else
	/// Shake02_2.
	/// </summary>
	public void Shake () {
		
		float value = Random.value;
		if (value > 0 && value < 0.5f) cameraCtrl.Shake02();
		else cameraCtrl.Shake02_2();
		
	}
	
	
	/// <summary>
	/// Darkens, then after 0.05 s switches slowMotion on. Update then applies time scale 0.15, so
	/// the next 0.14 s of waits last about 0.93 s of real time before the effect is reversed.
	/// </summary>
	public IEnumerator SlowMotionDead () {
		
		AudioController.Play("SlowIn");
		
		darkBG.changeSpeed = 7;
		darkBG.FadeIn();
		
		yield return new WaitForSeconds(0.05f);
		
		slowMotion = true;
		
		cameraCtrl.CameraIn();
		
		yield return new WaitForSeconds(0.12f);
		
		yield return new WaitForSeconds(0.02f);
		
		slowMotion = false;
		
		darkBG.Recover();
		darkBG.changeSpeed = 4;
		
		StartCoroutine(cameraCtrl.CameraOut());
		
		
	}
	
	/// <summary>
	/// Starts the same slow motion but never ends it; SlowMotionCutStop must be called to restore
	/// time scale, background and camera.
	/// </summary>
	public IEnumerator SlowMotionCut () {
		
		AudioController.Play("SlowIn");
		
		darkBG.changeSpeed = 7;
		darkBG.FadeIn();
		
		yield return new WaitForSeconds(0.05f);
		slowMotion = true;
		cameraCtrl.CameraIn();
	}
	public void SlowMotionCutStop () {
		
		slowMotion = false;
		
		darkBG.Recover();
		darkBG.changeSpeed = 4;
		
		StartCoroutine(cameraCtrl.CameraOut());
		
	}
	
	/// <summary>
	/// Plays the slow-motion overlay at normal speed and enlarged; SlowMotionAnimCutStop freezes it
	/// by setting speed 0 without hiding it.
	/// </summary>
	public void SlowMotionAnimCut () {
		
		slowAnim["start"].speed = 1;
		slowMotionObj.SetActiveRecursively(true);
		slowAnim.Play("start");
		slowMotionObj.GetComponent<Transform>().localScale = new Vector3 (2.85f, 2.85f, 2.85f);
		
	}
	public void SlowMotionAnimCutStop () {
		
		slowAnim["start"].speed = 0;
		
	}
	
	/// <summary>
	/// Moves only the target. The body eases there over the next LateUpdates, while Position moves
	/// only the body, which then drifts back toward the target.
	/// </summary>
	public void ChangePos (Vector3 newPos) {
		
		moveTargetTrans.localPosition = newPos;
		
	}
	
	/// <summary>
	/// Final save so money survives even if no pickup saved it last.
	/// </summary>
	public void OnDestroy () {
		
		ES2.Save<int> (money , "Money");
		
	}
	
}

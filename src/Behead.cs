/*
 * Drives a severed head after it spawns. The head is thrown up with a random sideways drift, spins
 * while in the air, and bounces 3 or 4 times with falling speeds. It then snaps to a resting
 * angle, blinks, and is despawned, leaving smoke and a coin. OnSpawned starts ApplyDamageFallDead,
 * which picks the bounce count, the first speed and the direction; Update then applies gravity
 * and, while fallDead is set, starts FallDead every frame as a one-step mover. Landings pass
 * between them through flags: FallDead marks a pending bounce, and the next Update decrements
 * fallCount and picks the next speed.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Behead : MonoBehaviour
{
    /// <summary>
    /// When true, FallDead replays the particle system from parObj on each step of the fall.
    /// </summary>
    public bool usePar;
    public GameObject parObj;
    public float jumpSpeed;

    public Transform  headTrans ;
    public tk2dSprite headSprite ;
    private GameLogic gameLogic;

    private Transform coinPrefab;
    private Transform coinInstance;

    private Transform deadSmokePrefab;
    private Transform deadSmokeInstance;

    private Transform targetTrans;
    private Transform thisTrans;

    private GameObject playerObj;

    /// <summary>
    /// Only magnitudes; ApplyDamageFallDead picks the sign of the sideways drift into fallX.
    /// </summary>
    private float fallSpeedx;
    private float fallSpeedz;
    /// <summary>
    /// Signed sideways speed; its sign also sets the spin direction in FallDead and the resting
    /// angle in Rot.
    /// </summary>
    public float fallX;
    public float gravity;

    private bool isGround;

    /// <summary>
    /// Overwritten in Awake, so a value set in the inspector has no effect.
    /// </summary>
    public float groundHeight;
    /// <summary>
    /// While true, Update starts FallDead each frame; FallDead clears it on the final landing.
    /// </summary>
    public bool fallDead;
    /// <summary>
    /// Set on any airborne frame of the fall and used up on the next landing to count one bounce.
    /// </summary>
    private bool jumped;
    /// <summary>
    /// Bounces left, set to 3 or 4 per throw and decremented by Update on each landing.
    /// </summary>
    public int fallCount;
    /// <summary>
    /// jump launches only from the ground, while jumpAir launches wherever the head is; both load
    /// verticalSpeed from jumpSpeed.
    /// </summary>
    private bool jump;
    private bool jumpAir;
    /// <summary>
    /// Set by FallDead on a landing with bounces left, so the next Update decrements fallCount
    /// once.
    /// </summary>
    private bool fallCounting;

    public float verticalSpeed;
    
    private Renderer headRender;

     private Vector3 movement;


     private Transform shadowPrefab;
    private Transform shadowInstance;
    
     private ParticleSystem par; 

    // Use this for initialization
    public virtual void Awake ()
	{
        // Throws if no object carries the GameLogic tag.
        gameLogic = (GameLogic)GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic));
        par = (ParticleSystem)parObj.GetComponent(typeof(ParticleSystem)); 



        thisTrans = (Transform)GetComponent(typeof(Transform));

        
        // The player lookup waits 0.2 s, so targetTrans stays null until then.
        StartCoroutine ("Yield");


        headRender = (Renderer)headTrans.gameObject.GetComponent(typeof(Renderer));
        headSprite  = (tk2dSprite)headTrans.gameObject.GetComponent(typeof(tk2dSprite));

        groundHeight = 0.1981766f;
    }
	
    // Use this for initialization
    public virtual void Start ()
	{
		coinPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["ItemCoin"];
        deadSmokePrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["DeadSmoke"];

	}
	
    // Update is called once per frame
    public virtual void Update ()
	{
		// Any y at or below groundHeight is pinned to it, so isGround stays true until a launch
		// lifts the head.
		if(thisTrans.position.y <=groundHeight)
		{
			isGround =true;
			verticalSpeed = 0 ;
            thisTrans. position = new Vector3 (thisTrans.position.x , groundHeight , thisTrans.position.z);
		}

        if (thisTrans.position.y >groundHeight)
        {
            isGround = false;
        }

        if (fallDead == true && isGround == false)
        {
            jumped = true;
        }


        if (isGround ==true)
		{
			verticalSpeed =0 ;

            // Runs on the frame after FallDead saw the landing. Example: fallCount 3 becomes 2,
            // and SecondJumpSpeed picks 1.1 to 1.2.
            if (jumped == true && fallCounting == true)
            {
                fallCount--;
                jumped = false;
                SecondJumpSpeed ();
                fallCounting = false;
            }

            // The launch comes after the zeroing above and before gravity, so the first upward
            // speed is jumpSpeed minus gravity times deltaTime.
            if (jump == true)
			{
				verticalSpeed = jumpSpeed;
                jump = false;
			}
        }

        // Unlike jump, this launches even in mid-air; it is used for the first throw.
        if (jumpAir == true)
        {
            verticalSpeed = jumpSpeed;
            jumpAir = false;
        }

		verticalSpeed -= gravity*Time.deltaTime;

		// Each FallDead started here runs up to its first yield inside this call, so in most
		// frames it acts as one movement step and ends at once.
		if(fallDead == true)
			StartCoroutine (FallDead ());

    
	}	
	
	public virtual IEnumerator ApplyDamageFallDead ()
	{
		fallCount =0;
		
		fallDead = true;
		
		fallSpeedx = Random.Range(0.06f,0.1f);
		fallSpeedz = Random.Range(-0.01f,0.01f);

        // Integer Random.Range excludes the top, so rndNumber is 0, 1 or 2: fallCount is 4 with
        // one chance in three, otherwise 3.
        int rndNumber = Random.Range(0,3);


        if(isGround ==true)
        {
            if (rndNumber == 0)
                fallCount =4;
            if (rndNumber == 1)
                fallCount =3;
            if (rndNumber == 2)
                fallCount = 3;

        }

        if (isGround ==false)
        {
            if (rndNumber == 0)
                fallCount =4;
            if (rndNumber == 1)
                fallCount =3;
            if (rndNumber == 2)
                fallCount = 3;
           
        }     

        // Must follow the fallCount assignment: a count of 4 gives 1.6 to 1.7, and 3 gives 1.5 to
        // 1.6.
        FirstJumpSpeed ();

        jumpAir = true;

        // rnd is 0 or 1, an even chance of drifting left or right.
        int rnd = Random.Range(0,2);
        if(rnd ==0)
        {
            fallX = -fallSpeedx;
        }
        else
        {
            fallX = fallSpeedx;
        }
		
		
			yield return new WaitForSeconds(0.8f);
		gameObject.layer = 14 ;
			

	}
	
	public virtual IEnumerator FallDead ()
	{
	


		// A positive fallX turns the head at -600 degrees per second around z, and a negative one
		// at +600.
		if(fallX >0)
			headTrans.Rotate(new Vector3(0,0,-600) *Time.deltaTime);
		if(fallX <0)
			headTrans.Rotate(new Vector3(0,0,600 ) *Time.deltaTime);

        // Because this runs on every step, the size is re-rolled and Play is called on each frame
        // of the fall.
        if (usePar == true)
        {
            par.emissionRate = 40;//设置在1s内发射的粒子数量  
            par.startSize = Random.Range(0.035f,0.045f);//设置粒子的大小  

            par.Play();
          
        }
        

        
        
      


		// The next Update reads both flags: fallCounting triggers the decrement and jump the
		// relaunch.
		if((isGround ==true && fallCount > 0))
			fallCounting = true;

		if((isGround ==true && fallCount > 0))
            jump = true;
			
		// Final landing. Clearing fallDead stops further FallDead steps, and this coroutine waits
		// 0.41 s in total before Twink starts.
		if(isGround ==true && fallCount ==0)
		{					
		    gameObject.layer = 14 ;
			fallDead = false;


            Rot();

           
            yield return new WaitForSeconds (0.26f);
             par.Stop();
            
           


           
            yield return new WaitForSeconds (0.15f);

            
            StartCoroutine(Twink());

		}

		    // Translate with no Space argument moves in local space; after the final landing this
		    // line runs once more, after the waits.
		    thisTrans.Translate(new Vector3(fallX , verticalSpeed,fallSpeedz) *Time.deltaTime );

	}


    /// <summary>
    /// Picks the first launch speed from fallCount; any count without a case leaves jumpSpeed
    /// unchanged.
    /// </summary>
    public virtual void FirstJumpSpeed ()
	{
        if (fallCount ==5)
            jumpSpeed =  Random.Range(1.7f,1.9f);

        if (fallCount ==4)
            jumpSpeed =  Random.Range(1.6f,1.7f);
	     
		
		if (fallCount ==3)
            jumpSpeed =  Random.Range(1.5f,1.6f);
		
		if (fallCount ==2)
            jumpSpeed =  Random.Range(1.5f,1.6f);

	}

    /// <summary>
    /// Called after each decrement, so fewer bounces left give a lower range: 1 gives 1.0 to 1.1. A
    /// count of 0 has no case and keeps the last speed.
    /// </summary>
    public virtual void SecondJumpSpeed ()
    {
        if (fallCount ==5)
            jumpSpeed = Random.Range(1.5f,1.6f);

        if (fallCount ==4)
            jumpSpeed = Random.Range(1.4f,1.5f);

        if (fallCount ==3)
            jumpSpeed = Random.Range(1.3f,1.4f);

        if (fallCount ==2)
            jumpSpeed =  Random.Range(1.1f,1.2f);

        if (fallCount ==1)
            jumpSpeed =  Random.Range(1f,1.1f);

    }





    /// <summary>
    /// Snaps the head's z angle to a resting pose chosen by facing (localScale.x exactly 1 or -1)
    /// and drift sign. Example: facing 1 with positive fallX, a z of 120 becomes 94.5 and a z of
    /// 300 becomes 270; exact edge values such as 0 are left alone.
    /// </summary>
    public virtual void Rot()
    {
        if(thisTrans.localScale.x == 1)
        {
            if (fallX > 0 )
            {
                if(headTrans.eulerAngles.z > 94.5f && headTrans.eulerAngles.z < 270)
                { Vector3 tempVN = headTrans.eulerAngles; tempVN.z = 94.5f ; headTrans.eulerAngles = tempVN;} 

                if(headTrans.eulerAngles.z > 0 && headTrans.eulerAngles.z < 94.5f)
                { Vector3 tempVN = headTrans.eulerAngles; tempVN.z  = 0 ; headTrans.eulerAngles = tempVN;} 

                if (headTrans.eulerAngles.z > 270 && headTrans.eulerAngles.z < 360)
                { Vector3 tempVN = headTrans.eulerAngles; tempVN.z  = 270 ; headTrans.eulerAngles = tempVN;}
            }

            if (fallX < 0 )
            {
                if (headTrans.eulerAngles.z > 94.5f && headTrans.eulerAngles.z < 267)
                { Vector3 tempVN = headTrans.eulerAngles; tempVN.z = 267 ; headTrans.eulerAngles = tempVN;}

                if (headTrans.eulerAngles.z > 0 && headTrans.eulerAngles.z < 94)
                { Vector3 tempVN = headTrans.eulerAngles; tempVN.z = 94 ; headTrans.eulerAngles = tempVN;}

                if (headTrans.eulerAngles.z > 270 && headTrans.eulerAngles.z < 360)
                { Vector3 tempVN = headTrans.eulerAngles; tempVN.z = 0 ; headTrans.eulerAngles = tempVN;}
            }
        }

        if (thisTrans.localScale.x == -1)
        {
            if (fallX > 0)
            {
                if (headTrans.eulerAngles.z > 91.5f && headTrans.eulerAngles.z < 270)
                { Vector3 tempVN = headTrans.eulerAngles; tempVN.z = 91.5f; headTrans.eulerAngles = tempVN; }

                if (headTrans.eulerAngles.z > 0 && headTrans.eulerAngles.z < 91.5f)
                { Vector3 tempVN = headTrans.eulerAngles; tempVN.z = 0; headTrans.eulerAngles = tempVN; }

                if (headTrans.eulerAngles.z > 270 && headTrans.eulerAngles.z < 360)
                { Vector3 tempVN = headTrans.eulerAngles; tempVN.z = 270; headTrans.eulerAngles = tempVN; }
            }
            
            if (fallX < 0)
            {
                if (headTrans.eulerAngles.z > 91.5f && headTrans.eulerAngles.z < 265)
                { Vector3 tempVN = headTrans.eulerAngles; tempVN.z = 265; headTrans.eulerAngles = tempVN; }

                if (headTrans.eulerAngles.z > 0 && headTrans.eulerAngles.z < 91.5f)
                { Vector3 tempVN = headTrans.eulerAngles; tempVN.z = 91.5f; headTrans.eulerAngles = tempVN; }

                if (headTrans.eulerAngles.z > 265 && headTrans.eulerAngles.z < 360)
                { Vector3 tempVN = headTrans.eulerAngles; tempVN.z = 0; headTrans.eulerAngles = tempVN; }
            }

        }
    }
  
    
	public virtual void  OnSpawned ()
	{
		// ApplyDamageFallDead runs up to its first wait here, before the rotation reset and jump
		// flag below.
		StartCoroutine (ApplyDamageFallDead ());	
		
		// Clears leftover z rotation so spin and Rot start from upright.
		headTrans.eulerAngles = (new Vector3(headTrans.eulerAngles. x, headTrans.eulerAngles. y,0)); 

		jump = true;


		gameObject.layer = 14 ;
 }

    /// <summary>
    /// Blinks the head through 18 waits of 0.05 s, about 0.9 s, and ends visible. It then returns
    /// the head to the Enemy pool and leaves smoke, despawned after 1 s, and a coin.
    /// </summary>
    public virtual IEnumerator Twink ()
    {
        headRender.enabled = false;
        yield return new WaitForSeconds (0.05f);
        headRender.enabled = true;
        yield return new WaitForSeconds (0.05f);
        headRender.enabled = false;
        yield return new WaitForSeconds (0.05f);
        headRender.enabled = true;
        yield return new WaitForSeconds (0.05f);
        headRender.enabled = false;
        yield return new WaitForSeconds (0.05f);
        headRender.enabled = true;
        yield return new WaitForSeconds (0.05f);
        headRender.enabled = false;
        yield return new WaitForSeconds (0.05f);
        headRender.enabled = true;
        yield return new WaitForSeconds (0.05f);
        headRender.enabled = false;
        yield return new WaitForSeconds (0.05f);
        headRender.enabled = true;
        yield return new WaitForSeconds (0.05f);
        headRender.enabled = false;
        yield return new WaitForSeconds (0.05f);
        headRender.enabled = true;
        yield return new WaitForSeconds (0.05f);
        headRender.enabled = false;
        yield return new WaitForSeconds (0.05f);
        headRender.enabled = true;
        yield return new WaitForSeconds (0.05f);
        headRender.enabled = false;;
        yield return new WaitForSeconds (0.05f);
        headRender.enabled = true;
        yield return new WaitForSeconds (0.05f);
        headRender.enabled = false;
        yield return new WaitForSeconds (0.05f);
        headRender.enabled = true;
        yield return new WaitForSeconds (0.05f);

        PathologicalGames.PoolManager.Pools["Enemy"].Despawn(thisTrans);


        
         // Still reads the head's position after the despawn to place the smoke and the coin.
         deadSmokeInstance =  PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(deadSmokePrefab, thisTrans.position, Quaternion.Euler(0,0,0));
        PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(deadSmokeInstance , 1f);

        coinInstance =  PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTrans.position+ new Vector3 (0,0,0), Quaternion.Euler(0,0,0));
          
    }


	
    /// <summary>
    /// Caches the player's Transform 0.2 s after Awake; throws if nothing carries the Player tag.
    /// </summary>
    public virtual IEnumerator Yield ()
    {
        yield return new WaitForSeconds (0.2f);
        playerObj = GameObject.FindWithTag("Player");


        targetTrans = (Transform)playerObj.GetComponent(typeof(Transform));

    }
	
}

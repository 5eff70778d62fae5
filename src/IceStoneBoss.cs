/*
 * A falling ice stone moves by movement times speed each frame until its y reaches groundHeight.
 * It then sends damage to every collider within range, returns itself to GamePool, shakes the
 * camera and plays a sound. It also spawns an IceBreak effect and three IcePiece objects at ground
 * level. Left and Right set its sideways drift.
 */
using UnityEngine;
using PathologicalGames;

[System.Serializable]
public class IceStoneBoss : MonoBehaviour
{
	public Vector3 movement;
	public float speed;
    /// <summary>
    /// World y at or below which the stone impacts; the spawned effects are placed at this height.
    /// </summary>
    public float groundHeight;

    public float range = 0.198f;
    /// <summary>
    /// -1 sets every bit, so by default the overlap test covers all layers.
    /// </summary>
    public LayerMask mask = -1;

    private Transform thisTrans;
    private CameraCtrl cameraCtrl;

    private Collider[] hits;
    private Collider hit;

    private Transform iceBreakPrefab;
    private Transform iceBreakInstance;
    private Transform icePiecePrefab;
    private Transform icePieceInstance;
    private Transform publicPool_Pre; 

    public void Awake()
    {
        thisTrans = (Transform)GetComponent(typeof(Transform));
        cameraCtrl = (CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
    }

	public void Start () 
	{

        iceBreakPrefab = PoolManager.Pools["PublicPool"].prefabs["IceBreak"];
        icePiecePrefab = PoolManager.Pools["PrePool"].prefabs["IcePiece"];


	}
	
	/// <summary>
	/// Impact happens in the frame the stone reaches ground. After it, a stone with x scale at or
	/// below zero gets its IceBreak at scale (1,1,1), otherwise at (-1,1,1).
	/// </summary>
	public void Update () 
    {

        //ËÊýì?ÉúUÒõÓ¾x?±¦?¬?®v?¢¡Ä?¡Â
        
        if(!(thisTrans.position.y <= groundHeight))
        thisTrans.Translate(movement * Time.deltaTime * speed);

        if (thisTrans.position.y <= groundHeight )
        {
            hits = Physics.OverlapSphere(thisTrans.position, range, mask.value);

            for (int i = 0; i < hits.Length; i++)
            {
                hit = hits[i];

                // The int Random.Range excludes its maximum, so this is 1 or 2, and each collider
                // is told to take 20 from the left or right with even odds.
                int radomValue = Random.Range(1, 3);
                if (radomValue == 1)
                    ((Collider)hit.GetComponent<Collider>()).SendMessage("ProcessHpOnceL",20,SendMessageOptions.DontRequireReceiver);
                else
                    ((Collider)hit.GetComponent<Collider>()).SendMessage("ProcessHpOnceR", 20, SendMessageOptions.DontRequireReceiver);
            }

            // thisTrans.position is still read below to place the effects at the impact point.
            PoolManager.Pools["GamePool"].Despawn(thisTrans);
            cameraCtrl.Shake04();

            //?÷?¤¡¤OO¡¤?¶o?3?3?
            AudioController.Play("IceStone");

            //?3Uö±¾¾?·?£¤?¶o
            iceBreakInstance = PoolManager.Pools["PublicPool"].Spawn(iceBreakPrefab, new Vector3(thisTrans.position.x, groundHeight, thisTrans.position.z - 0.01f), Quaternion.Euler(0, 0, 0));
            icePieceInstance = PoolManager.Pools["PrePool"].Spawn(icePiecePrefab, new Vector3(thisTrans.position.x, groundHeight, thisTrans.position.z), Quaternion.Euler(0, 0, 0));
            icePieceInstance = PoolManager.Pools["PrePool"].Spawn(icePiecePrefab, new Vector3(thisTrans.position.x, groundHeight, thisTrans.position.z), Quaternion.Euler(0, 0, 0));
            icePieceInstance = PoolManager.Pools["PrePool"].Spawn(icePiecePrefab, new Vector3(thisTrans.position.x, groundHeight, thisTrans.position.z), Quaternion.Euler(0, 0, 0));

            //Ö±¸PT?ú?????ú¶{??×?ú¸?
            if (thisTrans.localScale.x <= 0)
                iceBreakInstance.localScale = new Vector3(1, 1, 1);
            else
                iceBreakInstance.localScale = new Vector3(-1,1, 1);
        }


	}
	
	public void OnSpawned () 
	{
	}


	public void Left () 
	{
        movement.x = -0.3f;
	}

    public void Right()
    {
        movement.x = 0.3f;
	}


    public void Main()
    {
    }

}

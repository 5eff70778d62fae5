using UnityEngine;

[System.Serializable]
public class PetCtrl : MonoBehaviour
{
	public SmoothMoves.BoneAnimation thisAnim;
	public Transform thisAnimTrans;
	/// <summary>
	/// Movement stays off until Start has found the player and the boundaries.
	/// </summary>
	private bool ai;
	private Transform thisTrans;
	private Transform playerTrans;
	private Vector3 movement;
	public float moveSpeed;
	private Transform boundaryUp;
	private Transform boundaryDown;
	public float followPlayerRange;
	private float followPosTime;
	private float followPosInterval;
	private Vector3 followPos;
	public float followPosIntervalMin;
	public float followPosIntervalMax;
	
	public PetCtrl()
	{
		// The first destination is picked only once 2 seconds have accumulated. Until then
		// followPos stays at the origin.
		followPosInterval = 2;
	}
	
	public virtual void Start()
	{
		if (thisTrans == null)
		{
			thisTrans = (Transform)GetComponent(typeof(Transform));
		}
		if (playerTrans == null)
		{
			playerTrans = (Transform)GameObject.FindWithTag("Player").GetComponent(typeof(Transform));
		}
		if (boundaryUp == null)
		{
			boundaryUp = (Transform)GameObject.Find("BoundryUp").GetComponent(typeof(Transform));
		}
		if (boundaryDown == null)
		{
			boundaryDown = (Transform)GameObject.Find("BoundryDown").GetComponent(typeof(Transform));
		}
		ai = true;
	}
	
	public virtual void Update()
	{
		if (ai)
		{
			FollowPlayer();
			ProcessAnim();
			Flip();
		}
	}
	
	public virtual void LateUpdate()
	{
	}
	
	public virtual void FollowPlayer()
	{
		followPosTime += Time.deltaTime;
		if (followPosTime >= followPosInterval)
		{
			followPosTime = 0;
			followPosInterval = Random.Range(followPosIntervalMin, followPosIntervalMax);
			// The target x lies within followPlayerRange of the player. The height is fixed, and z
			// lies between the two boundary markers.
			followPos = new Vector3(playerTrans.position.x + Random.Range(- followPlayerRange, followPlayerRange), 0.2583f, Random.Range(boundaryDown.position.z, boundaryUp.position.z));
		}
		// The 0.1 tolerance stops jitter around the target. Inside it, movement is zero, which
		// lets ProcessAnim switch to Idle.
		if (Vector3.Distance(thisTrans.position, followPos) > 0.1f)
		{
			movement = thisTrans.TransformDirection(followPos.x - thisTrans.position.x, 0, followPos.z - thisTrans.position.z);
		}
		else
		{
			movement = new Vector3(0, 0, 0);
		}
		if (!(Vector3.Distance(thisTrans.position, playerTrans.position) <= followPlayerRange))
		{
			// When the pet has strayed and its target is also too far from the player, a new
			// target is chosen at once instead of waiting for the timer.
			if (!(Mathf.Abs(followPos.x - playerTrans.position.x) <= followPlayerRange))
			{
				followPos = new Vector3(playerTrans.position.x + Random.Range(- followPlayerRange, followPlayerRange), 0.2583f, Random.Range(boundaryDown.position.z, boundaryUp.position.z));
			}
		}
		// Normalising gives a constant speed: moveSpeed units per second whatever the distance to
		// the target.
		movement.Normalize();
		movement.x = movement.x * moveSpeed;
		movement.z = movement.z * moveSpeed;
		movement *= Time.deltaTime;
		thisTrans.Translate(movement);
	}
	
	public virtual void Flip()
	{
		if (movement.x > 0)
		{
			Vector3 scale = thisAnimTrans.localScale;
			// A positive x movement mirrors the sprite by negating the x scale. Zero movement
			// keeps the current facing.
			scale.x = -0.00052f;
			thisAnimTrans.localScale = scale;
		}
		else
		{
			if (movement.x < 0)
			{
				Vector3 scale = thisAnimTrans.localScale;
				scale.x = 0.00052f;
				thisAnimTrans.localScale = scale;
			}
		}
	}
	
	public virtual void ProcessAnim()
	{
		if (movement.x != 0 || movement.z != 0)
		{
			thisAnim.CrossFade("Run", 0.3f);
		}
		else
		{
			thisAnim.CrossFade("Idle", 0.3f);
		}
	}
	
	public virtual void Main()
	{
	}
}

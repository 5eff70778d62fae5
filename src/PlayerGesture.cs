using UnityEngine;
using System;

/// <summary>
/// Handles the right side of the screen. A swipe up makes the hero jump, and a tap makes the hero
/// attack when the finger lifts.
/// </summary>
[Serializable]
// Usage of drawing gesture
public class PlayerGesture : MonoBehaviour
{
	
	public bool isPlayerPig;
	
	private PlayerCtrl_Touch playerObj;
	
	private PlayerPigCtrl playerPig;
	
	private MovePad movePad;
	
	private Touch touch;
	
	private Vector2 originPos;
	
	private float dist;
	
	private float angle;
	
	private bool firstTouch;
	
	private int fingerID;
	
	private Rect boundry;
	
	private bool canTap;
	
	private bool canSwipe;
	private int i;
	public PlayerGesture()
	{
		this.firstTouch = true;
		this.fingerID = -1;
		this.canTap = true;
		this.canSwipe = true;
	}
	
	public virtual void Awake()
	{
		// This is a fixed pixel rectangle: x from 568 to 1136, y from 0 to 508. It is not scaled
		// to Screen.width or Screen.height.
		this.boundry = new Rect(568, 0, 568, 508);
		// If the hero is a pig, look up the pig's controller as well.
		if (this.isPlayerPig)
		{
			this.playerPig = (PlayerPigCtrl)((GameObject.FindWithTag("PlayerPig")).GetComponent(typeof(PlayerPigCtrl)));
		}
	}
	
	public virtual void Start()
	{
		this.movePad = (MovePad)((GameObject.FindWithTag("MovePad")).GetComponent(typeof(MovePad)));
		this.playerObj = (PlayerCtrl_Touch)((GameObject.FindWithTag("Player")).GetComponent(typeof(PlayerCtrl_Touch)));
	}
	
	public virtual void Update()
	{
		// Draw gesture on the right side of screen.
		if (this.movePad.canMove)
		{
			this.i = 0;
			while (this.i < Input.touchCount)
			{
				this.touch = Input.touches[this.i];
				// Every finger has a potential to be master, be aware of this by defining its numerical id as "container".
				if (this.boundry.Contains(this.touch.position))
				{
					this.fingerID = this.touch.fingerId;
					// The swipe origin is the first point touched inside the area. It is reset
					// only when the owning finger lifts or when all touches end.
					if (this.firstTouch)
					{
						this.originPos = this.touch.position;
						this.firstTouch = false;
					}
					this.dist = Vector2.Distance(this.touch.position, this.originPos);
					this.angle = Mathf.Atan2((this.touch.position.x - this.originPos.x), (this.touch.position.y - this.originPos.y)) * 57.29578f;
					// A swipe needs at least 60 px of travel from the origin, in a direction
					// within 45° of straight up. The angle uses the same up-is-zero Atan2 form as
					// MovePad.
					if (this.dist >= 60 && this.canSwipe)
					{
						// If swiping up happens, count it as usual jump.
						if (this.angle >= -45 && this.angle < 45)
						{
							this.StartCoroutine(this.playerObj.Jump());
							// Also include Trig for the pig.
							if (this.isPlayerPig)
							{
								this.playerPig.Jump();
							}
							// Always cancel out tapping when a swipe is performed.
							this.canTap = false;
							// Put a swipe protection to prevent double jumping input.
							this.canSwipe = false;
						}
					}
					// Tap gesture only occur after the master finger has been lifted.
					if (this.touch.fingerId == this.fingerID && this.touch.phase == TouchPhase.Ended)
					{
						if (this.canTap)
						{
							this.playerObj.Attack();
						}
						this.originPos = new Vector2(0, 0);
						this.canTap = true;
						this.canSwipe = true;
						this.firstTouch = true;
					}
				}
		
				this.i++;
			}
			// Clearing the flags here also re-arms swipe and tap when the finger lifted outside
			// the area.
			if (Input.touchCount == 0)
			{
				this.canTap = true;
				this.canSwipe = true;
				this.firstTouch = true;
			}
		}
	}
	
	public virtual void Main()
	{
	}
}

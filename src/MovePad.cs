/*
 * Drives an on-screen direction pad from touches, or optionally the mouse, in the bottom-left part
 * of the screen. Each frame Update projects four corner transforms through the UI camera to find
 * the pad's centre on screen. The angle from that centre to the steering touch becomes both a
 * rotation angle and a unit-step direction in padTouchPosition. Default clears the direction and
 * the tracked finger when the finger lifts or leaves the area. LateUpdate turns this object
 * smoothly toward the last angle, and CtrlTrue and CtrlFalse switch input on and off from outside.
 */
using UnityEngine;
using System;

[Serializable]
public class MovePad : MonoBehaviour
{
	
	/// <summary>
	/// When true, Update calls MouseCtrl after the touch loop, so the mouse result (including a
	/// reset while the button is up) overrides whatever the touches set that frame.
	/// </summary>
	public bool mouseCtrl;
	
	/// <summary>
	/// When true, the pad gives only left or right, (1,0) or (-1,0), instead of eight directions.
	/// </summary>
	public bool horizMove;
	
	/// <summary>
	/// Slerp rate per second used in LateUpdate; the constructor sets 9.
	/// </summary>
	public float rotateSpeed;
	
	/// <summary>
	/// Direction output: each component is -1, 0 or 1, and Default makes it (0,0) when there is no
	/// input.
	/// </summary>
	public Vector2 padTouchPosition;
	
	[HideInInspector]
	public float angle;
	
	public bool canMove;
	
	/// <summary>
	/// fingerId of the touch that last steered the pad; -1 means no finger is tracked.
	/// </summary>
	public int fingerID;
	
	private Touch touch;
	
	/// <summary>
	/// Screen-space rect spanned by the projected corner transforms; only its centre is read, as
	/// the origin for the angle.
	/// </summary>
	private Rect boundry;
	
	/// <summary>
	/// Screen-space area, from the bottom-left corner, where touches and clicks steer the pad.
	/// </summary>
	private Rect touchBoundry;
	
	private Transform thisTrans;
	
	private GameObject playerObj;
	
	private Camera ui_Camera;
	
	public Transform leftUpTrans;
	
	public Transform leftDownTrans;
	
	public Transform rightUpTrans;
	
	public Transform rightDownTrans;
	
	private Vector3 leftUpPos;
	
	private Vector3 leftDownPos;
	
	private Vector3 rightUpPos;
	
	private Vector3 rightDownPos;
	
	private GameLogic gl;
	
	/// <summary>
	/// Loop index kept as a field; the continue branch in Update has to advance it itself.
	/// </summary>
	private int i;
	
	public MovePad()
	{
		this.rotateSpeed = 9.0f;
		// -1 marks that no finger is tracked yet.
		this.fingerID = -1;
	}
	
		public virtual void OnDestroy()
		{
			this.thisTrans = null;
			this.playerObj = null;
			this.ui_Camera = null;
			this.leftUpTrans = null;
			this.leftDownTrans = null;
			this.rightUpTrans = null;
			this.rightDownTrans = null;
		}
		
		public virtual void Awake()
		{
			// FindWithTag returns null when no object carries the tag, so the scene needs objects
			// tagged UICamera and GameLogic before this runs.
			this.ui_Camera = (Camera)((GameObject.FindWithTag("UICamera")).GetComponent(typeof(Camera)));
			this.gl = (GameLogic)((GameObject.FindWithTag("GameLogic")).GetComponent(typeof(GameLogic)));
		}
		
		public virtual void Start()
		{
			this.thisTrans = (Transform)this.GetComponent(typeof(Transform));
			this.playerObj = GameObject.FindWithTag("Player");
			// Example: on a 1136x640 screen the area is about 440.3 x 480 pixels, starting at the
			// bottom-left.
			this.touchBoundry = new Rect(0, 0, ((float)Screen.width / 2.58f), ((float)Screen.height * 0.75f));
		}
		
		public virtual void Update()
		{
			// The corners are reprojected every frame, so the pad centre follows the UI camera and
			// any movement of the corner objects.
			this.leftUpPos = this.ui_Camera.WorldToScreenPoint(this.leftUpTrans.position);
			this.leftDownPos = this.ui_Camera.WorldToScreenPoint(this.leftDownTrans.position);
			this.rightUpPos = this.ui_Camera.WorldToScreenPoint(this.rightUpTrans.position);
			this.rightDownPos = this.ui_Camera.WorldToScreenPoint(this.rightDownTrans.position);
			// Width runs from the bottom-left to the bottom-right corner on x, and height from the
			// bottom-left to the top-left corner on y.
			this.boundry = new Rect(this.leftDownPos.x, this.leftDownPos.y, (this.rightDownPos.x - this.leftDownPos.x), (this.leftUpPos.y - this.leftDownPos.y));
			// Input is only read while canMove is set and GameLogic reports no controller;
			// otherwise padTouchPosition keeps its last value.
			if (this.canMove && !this.gl.controllerConnected)
			{
				this.i = 0;
				while (this.i < Input.touchCount)
				{
					// Every touch inside the area overwrites fingerID and the direction, so with
					// two fingers inside, the later one in Input.touches decides.
					this.touch = Input.touches[this.i];
					if (this.touchBoundry.Contains(this.touch.position))
					{
						this.fingerID = this.touch.fingerId;
						// Atan2 takes x first, which measures from up instead of from right;
						// 57.29578 turns radians into degrees. Example: a touch 50 px right of and
						// 50 px above the centre gives 45, which lands in the 22.5 to 67.5 sector
						// and gives (1,1).
						this.angle = Mathf.Atan2((this.touch.position.x - (this.boundry.x + (this.boundry.width * 0.5f))), (this.touch.position.y - (this.boundry.y + (this.boundry.height * 0.5f)))) * 57.29578f;
						if (this.horizMove)
						{
							// Only the sign of the angle matters here: 0 to 180 gives right, below
							// 0 gives left, so -30 (mostly up) still gives (-1,0).
							if (this.angle >= 0 && this.angle <= 180)
							{
								if (this.padTouchPosition.x != 1)
								{
									this.padTouchPosition.x = 1;
								}
								if (this.padTouchPosition.y != 0)
								{
									this.padTouchPosition.y = 0;
								}
							}
							else
							{
								if (this.angle < 0 && this.angle > -180)
								{
									if (this.padTouchPosition.x != -1)
									{
										this.padTouchPosition.x = -1;
									}
									if (this.padTouchPosition.y != 0)
									{
										this.padTouchPosition.y = 0;
									}
								}
							}
						}
						else
						{
							// Eight 45-degree sectors centred on 0, 45, 90 and so on; for example,
							// an angle of 10 gives straight up, (0,1).
							if (this.angle >= -22.5f && this.angle < 22.5f)
							{
								if (this.padTouchPosition.x != 0)
								{
									this.padTouchPosition.x = 0;
								}
								if (this.padTouchPosition.y != 1)
								{
									this.padTouchPosition.y = 1;
								}
							}
							else
							{
								if (this.angle >= 22.5f && this.angle < 67.5f)
								{
									if (this.padTouchPosition.x != 1)
									{
										this.padTouchPosition.x = 1;
									}
									if (this.padTouchPosition.y != 1)
									{
										this.padTouchPosition.y = 1;
									}
								}
								else
								{
									if (this.angle >= 67.5f && this.angle < 112.5f)
									{
										if (this.padTouchPosition.x != 1)
										{
											this.padTouchPosition.x = 1;
										}
										if (this.padTouchPosition.y != 0)
										{
											this.padTouchPosition.y = 0;
										}
									}
									else
									{
										if (this.angle >= 112.5f && this.angle < 157.5f)
										{
											if (this.padTouchPosition.x != 1)
											{
												this.padTouchPosition.x = 1;
											}
											if (this.padTouchPosition.y != -1)
											{
												this.padTouchPosition.y = -1;
											}
										}
										else
										{
											// The down sector wraps across ±180, so it needs an OR
											// rather than an AND.
											if (this.angle >= 157.5f || this.angle < -157.5f)
											{
												if (this.padTouchPosition.x != 0)
												{
													this.padTouchPosition.x = 0;
												}
												if (this.padTouchPosition.y != -1)
												{
													this.padTouchPosition.y = -1;
												}
											}
											else
											{
												if (this.angle > -157.5f && this.angle <= -112.5f)
												{
													if (this.padTouchPosition.x != -1)
													{
														this.padTouchPosition.x = -1;
													}
													if (this.padTouchPosition.y != -1)
													{
														this.padTouchPosition.y = -1;
													}
												}
												else
												{
													if (this.angle > -112.5f && this.angle <= -67.5f)
													{
														if (this.padTouchPosition.x != -1)
														{
															this.padTouchPosition.x = -1;
														}
														if (this.padTouchPosition.y != 0)
														{
															this.padTouchPosition.y = 0;
														}
													}
													else
													{
														if (this.angle > -67.5f && this.angle <= -22.5f)
														{
															if (this.padTouchPosition.x != -1)
															{
																this.padTouchPosition.x = -1;
															}
															if (this.padTouchPosition.y != 1)
															{
																this.padTouchPosition.y = 1;
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
					// Checks the tracked finger: if it has Ended or lies outside the area (edges
					// count as inside), Default resets the pad; otherwise the loop moves on and
					// the direction stays.
					if (this.touch.fingerId == this.fingerID)
					{
						if (this.touch.phase == TouchPhase.Ended)
						{
						}
						else
						{
							if (this.touch.position.x > this.touchBoundry.x + this.touchBoundry.width)
							{
							}
							else
							{
								if (this.touch.position.x < this.touchBoundry.x)
								{
								}
								else
								{
									if (this.touch.position.y > this.touchBoundry.y + this.touchBoundry.height)
									{
									}
									else
									{
										if (this.touch.position.y >= this.touchBoundry.y)
										{
											// This increment is needed because continue skips the
											// one at the bottom of the loop; without it the same
											// touch would be read again and again.
											this.i++;
											continue;
										}
									}
								}
							}
						}
						// Clears direction and fingerID but not angle, so the rotation in
						// LateUpdate keeps its heading.
						this.Default();
					}
					this.i++;
				}
				// With no touches at all the pad also resets, so it returns to (0,0) even if no
				// Ended phase was handled.
				if (Input.touchCount == 0)
				{
					this.Default();
				}
				if (this.mouseCtrl)
				{
					this.MouseCtrl();
				}
			}
		}
		
		public virtual void LateUpdate()
		{
			// Each frame this moves the fraction deltaTime*rotateSpeed of the remaining gap toward
			// the angle around Y; at 60 fps and speed 9, that is about 15% per frame.
			this.thisTrans.localRotation = Quaternion.Slerp(this.thisTrans.localRotation, Quaternion.Euler(0, this.angle, 0), Time.deltaTime * this.rotateSpeed);
		}
		
		public virtual void MouseCtrl()
		{
			// Mouse version of the same angle and sector mapping, active while the left button is
			// held; it tracks no finger id.
			if (Input.GetMouseButton(0))
			{
				if (this.touchBoundry.Contains(Input.mousePosition))
				{
					this.angle = (Mathf.Atan2((Input.mousePosition.x - (this.boundry.x + (this.boundry.width * 0.5f))), (Input.mousePosition.y - (this.boundry.y + (this.boundry.height * 0.5f)))) * 57.29578f);
					if (this.horizMove)
					{
						if (this.angle >= 0 && this.angle <= 180)
						{
							if (this.padTouchPosition.x != 1)
							{
								this.padTouchPosition.x = 1;
							}
							if (this.padTouchPosition.y != 0)
							{
								this.padTouchPosition.y = 0;
							}
						}
						else
						{
							if (this.angle < 0 && this.angle > -180)
							{
								if (this.padTouchPosition.x != -1)
								{
									this.padTouchPosition.x = -1;
								}
								if (this.padTouchPosition.y != 0)
								{
									this.padTouchPosition.y = 0;
								}
							}
						}
					}
					else
					{
						if (this.angle >= -22.5f && this.angle < 22.5f)
						{
							if (this.padTouchPosition.x != 0)
							{
								this.padTouchPosition.x = 0;
							}
							if (this.padTouchPosition.y != 1)
							{
								this.padTouchPosition.y = 1;
							}
						}
						else
						{
							if (this.angle >= 22.5f && this.angle < 67.5f)
							{
								if (this.padTouchPosition.x != 1)
								{
									this.padTouchPosition.x = 1;
								}
								if (this.padTouchPosition.y != 1)
								{
									this.padTouchPosition.y = 1;
								}
							}
							else
							{
								if (this.angle >= 67.5f && this.angle < 112.5f)
								{
									if (this.padTouchPosition.x != 1)
									{
										this.padTouchPosition.x = 1;
									}
									if (this.padTouchPosition.y != 0)
									{
										this.padTouchPosition.y = 0;
									}
								}
								else
								{
									if (this.angle >= 112.5f && this.angle < 157.5f)
									{
										if (this.padTouchPosition.x != 1)
										{
											this.padTouchPosition.x = 1;
										}
										if (this.padTouchPosition.y != -1)
										{
											this.padTouchPosition.y = -1;
										}
									}
									else
									{
										if (this.angle >= 157.5f || this.angle < -157.5f)
										{
											if (this.padTouchPosition.x != 0)
											{
												this.padTouchPosition.x = 0;
											}
											if (this.padTouchPosition.y != -1)
											{
												this.padTouchPosition.y = -1;
											}
										}
										else
										{
											if (this.angle > -157.5f && this.angle <= -112.5f)
											{
												if (this.padTouchPosition.x != -1)
												{
													this.padTouchPosition.x = -1;
												}
												if (this.padTouchPosition.y != -1)
												{
													this.padTouchPosition.y = -1;
												}
											}
											else
											{
												if (this.angle > -112.5f && this.angle <= -67.5f)
												{
													if (this.padTouchPosition.x != -1)
													{
														this.padTouchPosition.x = -1;
													}
													if (this.padTouchPosition.y != 0)
													{
														this.padTouchPosition.y = 0;
													}
												}
												else
												{
													if (this.angle > -67.5f && this.angle <= -22.5f)
													{
														if (this.padTouchPosition.x != -1)
														{
															this.padTouchPosition.x = -1;
														}
														if (this.padTouchPosition.y != 1)
														{
															this.padTouchPosition.y = 1;
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
				// Inside the area, edges included, the direction stays set; outside the area or
				// with the button up, Default resets it.
				if (Input.mousePosition.x > this.touchBoundry.x + this.touchBoundry.width)
				{
				}
				else
				{
					if (Input.mousePosition.x < this.touchBoundry.x)
					{
					}
					else
					{
						if (Input.mousePosition.y > this.touchBoundry.y + this.touchBoundry.height)
						{
						}
						else
						{
							if (Input.mousePosition.y >= this.touchBoundry.y)
							{
								return;
							}
						}
					}
				}
				this.Default();
			}
			else
			{
				this.Default();
			}
		}
		
		public virtual void CtrlTrue()
		{
			// Input is read again from the next Update.
			this.canMove = true;
		}
		
		public virtual void CtrlFalse()
		{
			// Clearing canMove alone would leave the last direction in place, so Default also
			// zeroes it. The player is then sent StopChargeKeep; DontRequireReceiver avoids an
			// error if nothing handles it. This uses playerObj, which is set in Start.
			this.canMove = false;
			this.Default();
			this.playerObj.SendMessage("StopChargeKeep", SendMessageOptions.DontRequireReceiver);
		}
		
		public virtual void Default()
		{
			// Comparing before writing gives the same result as always assigning 0 and -1.
			if (this.padTouchPosition.x != 0)
			{
				this.padTouchPosition.x = 0;
			}
			if (this.padTouchPosition.y != 0)
			{
				this.padTouchPosition.y = 0;
			}
			if (this.fingerID != -1)
			{
				this.fingerID = -1;
			}
		}
		
		public virtual void Main()
		{
		}
}

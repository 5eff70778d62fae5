/*
 * Turns touches, an optional mouse button and a key or joystick button into a shoot-hold flag on a
 * PlayerSwimCtrl found by tag, tinting the button sprite grey while held and white when released.
 * Each frame Update rebuilds a screen-space rectangle from corner transforms, then scans touches
 * to claim a finger that lands inside it. The claimed finger keeps the hold until it ends or
 * leaves the rectangle. Default is the shared release path and keeps the hold while "j" or
 * joystick button 15 is down.
 */
using System;
using System.Linq;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class AtkButtonTouch : MonoBehaviour
{
    public bool mouseCtrl = default(bool);
    public MovePad movePad = default(MovePad);
    public tk2dSprite btnSprite = default(tk2dSprite);
    /// <summary>
    /// -1 means no finger owns the button; Default resets to it.
    /// </summary>
    public int fingerID = -1;
    Touch touch = default(Touch);
    Rect touchBoundry = default(Rect);
    PlayerSwimCtrl playerSwim = default(PlayerSwimCtrl);
    Camera ui_Camera = default(Camera);
    public Transform leftUpTrans = default(Transform);
    public Transform leftDownTrans = default(Transform);
    public Transform rightUpTrans = default(Transform);
    public Transform rightDownTrans = default(Transform);
    Vector3 leftUpPos = default(Vector3);
    Vector3 leftDownPos = default(Vector3);
    Vector3 rightUpPos = default(Vector3);
    Vector3 rightDownPos = default(Vector3);
    int i = default(int);
    public void OnDestroy()
    {
        ui_Camera = null;
        leftUpTrans = null;
        leftDownTrans = null;
        rightUpTrans = null;
        rightDownTrans = null;
    }

    public void Awake()
    {
        ui_Camera = (Camera)GameObject.FindWithTag("UICamera").GetComponent(typeof(Camera));
    }

    public void Start()
    {
        playerSwim = (PlayerSwimCtrl)GameObject.FindWithTag("PlayerSwim").GetComponent(typeof(PlayerSwimCtrl));
    }

    public void Update()
    {
        leftUpPos = ui_Camera.WorldToScreenPoint(leftUpTrans.position);
        leftDownPos = ui_Camera.WorldToScreenPoint(leftDownTrans.position);
        rightUpPos = ui_Camera.WorldToScreenPoint(rightUpTrans.position);
        rightDownPos = ui_Camera.WorldToScreenPoint(rightDownTrans.position);
        // The rectangle starts at the left-down corner, takes its width from right-down x and its
        // height from left-up y, e.g. leftDown (100,50), rightDown (300,50), leftUp (100,150)
        // gives x 100, y 50, width 200, height 100.
        touchBoundry = new Rect(leftDownPos.x, leftDownPos.y, rightDownPos.x - leftDownPos.x, leftUpPos.y - leftDownPos.y);
        // With movement disabled every frame goes through Default, so only the key can hold the
        // button.
        if (movePad.canMove)
        {
            for (i = 0; (i < Input.touchCount); i++)
            {
                touch = Input.touches[i];
                // When several touches are inside, fingerID ends as the last one in the list.
                if (touchBoundry.Contains(touch.position))
                {
                    if (!playerSwim.holdShootButton)
                    {
                        btnSprite.color = new Color(0.7f, 0.7f, 0.7f, 1);
                        playerSwim.holdShootButton = true;
                    }
                    fingerID = touch.fingerId;
                }
                if ((touch.fingerId == fingerID))
                {
                    // Edges count as inside; an ended or outside touch of the claimed finger
                    // releases through Default and clears fingerID.
                    if (((touch.phase != TouchPhase.Ended) && !(touch.position.x > (touchBoundry.x + touchBoundry.width)) && !(touch.position.x < touchBoundry.x) && !(touch.position.y > (touchBoundry.y + touchBoundry.height)) && (touch.position.y >= touchBoundry.y)))
                    {
                        continue;
                    }
                    Default();
                }
            }
            if ((Input.touchCount == 0))
            {
                Default();
            }
            // Runs after the touch loop; with the mouse button up it calls Default, which releases
            // the hold unless the key is down.
            if (mouseCtrl)
            {
                MouseCtrl();
            }
        }
        else
        {
            Default();
        }
    }

    public void LateUpdate()
    {
    }

    public virtual void MouseCtrl()
    {
        if (Input.GetMouseButton(0))
        {
            if ((touchBoundry.Contains(Input.mousePosition) && !playerSwim.holdShootButton))
            {
                btnSprite.color = new Color(0.7f, 0.7f, 0.7f, 1);
                playerSwim.holdShootButton = true;
            }
            if (((Input.mousePosition.x > (touchBoundry.x + touchBoundry.width)) || ((Input.mousePosition.x < touchBoundry.x) || ((Input.mousePosition.y > (touchBoundry.y + touchBoundry.height)) || !(Input.mousePosition.y >= touchBoundry.y)))))
            {
                Default();
            }
        }
        else
        {
            Default();
        }
    }

    public virtual void Default()
    {
        // The key keeps the hold even when no touch or mouse is inside the rectangle.
        if ((Input.GetKey("j") || Input.GetKey("joystick button 15")))
        {
            if (!playerSwim.holdShootButton)
            {
                btnSprite.color = new Color(0.7f, 0.7f, 0.7f, 1);
                playerSwim.holdShootButton = true;
            }
        }
        else if (playerSwim.holdShootButton)
        {
            btnSprite.color = new Color(1, 1, 1, 1);
            playerSwim.holdShootButton = false;
        }
        if ((fingerID != -1))
        {
            fingerID = -1;
        }
    }

    public void Main()
    {
    }
}

/*
 * Counts taps on a boss while the move pad is locked and cutTap is set, and sends messages to the
 * GameLogic object as the count grows. A tap is the j key, one of several joystick buttons, or a
 * touch that ends. Each tap may send StoneBossHit and, at fixed counts, a shake. Tap 37 starts
 * StoneBossSpit, which clears cutTap and so ends counting. The key path and the touch path repeat
 * the same counting steps, so a change to one must also be made to the other.
 */
using System;
using UnityEngine;

[Serializable]
public class CutGesture : MonoBehaviour
{
    /// <summary>
    /// Taps counted so far; this class never resets it, so the shake schedule runs once unless
    /// tapNum is set from outside.
    /// </summary>
    public int tapNum;
    public bool cutTap;
    public GameObject uiFingerObj;
    /// <summary>
    /// Minimum seconds between StoneBossHit messages; taps that come closer together still add to
    /// tapNum.
    /// </summary>
    public float hitMinTime;
    /// <summary>
    /// Seconds since the last tap, used for the finger hint; time02 is the seconds since the last
    /// hit message.
    /// </summary>
    private float time;
    private float time02;
    private GameObject gl;
    private PlayerCtrl_Touch playerObj;
    private MovePad movePad;
    private Touch touch;
    private Vector2 originPos;
    private float dist;
    private float angle;
    private bool firstTouch = true;
    private int fingerID = -1;
    private Rect boundry;
    private bool canTap = true;
    private bool canSwipe = true;
    private int i;

    public virtual void Awake()
    {
        // Touches count anywhere in a 3000 by 3000 pixel area starting at the screen origin.
        boundry = new Rect(0,0,3000,3000);
    }

    public virtual void Start()
    {
        gl = GameObject.FindWithTag("GameLogic");
        movePad = (MovePad)GameObject.FindWithTag("MovePad").GetComponent(typeof(MovePad));
    }

    public virtual void Update()
    {
        if (!movePad.canMove && cutTap)
        {
            time += Time.deltaTime;
            time02 += Time.deltaTime;
            // After 0.5 s with no tap the hint is shown; the active check keeps the message from
            // being sent every frame while the hint is already up.
            if (!(time < 0.5f) && !uiFingerObj.active)
                gl.SendMessage("ShowUIFinger",SendMessageOptions.DontRequireReceiver);
            if (Input.GetKeyDown("j") || Input.GetKeyDown("joystick button 0") || Input.GetKeyDown("joystick button 8") || Input.GetKeyDown("joystick button 9") || Input.GetKeyDown("joystick button 10") || Input.GetKeyDown("joystick button 11") || Input.GetKeyDown("joystick button 12") || Input.GetKeyDown("joystick button 13") || Input.GetKeyDown("joystick button 14") || Input.GetKeyDown("joystick button 15"))
            {
                if (uiFingerObj.active)
                    gl.SendMessage("HideUIFinger",SendMessageOptions.DontRequireReceiver);
                time = 0;
                tapNum++;
                if (!(time02 < hitMinTime))
                {
                    time02 = 0;
                    gl.SendMessage("StoneBossHit",SendMessageOptions.DontRequireReceiver);
                }
                // Shakes happen at counts 4 and 8, then on every third tap from 11 to 23, then on
                // every second tap from 25 to 35; tap 37 starts the spit.
                if (tapNum <= 8 && (tapNum == 4 || tapNum == 8))
                    gl.SendMessage("StoneBossShake",SendMessageOptions.DontRequireReceiver);
                if (tapNum > 8 && tapNum <= 23 && (tapNum == 11 || tapNum == 14 || tapNum == 17 || tapNum == 20 || tapNum == 23))
                    gl.SendMessage("StoneBossShake",SendMessageOptions.DontRequireReceiver);
                if (tapNum > 23 && tapNum <= 35 && (tapNum == 25 || tapNum == 27 || tapNum == 29 || tapNum == 31 || tapNum == 33 || tapNum == 35))
                    gl.SendMessage("StoneBossShake",SendMessageOptions.DontRequireReceiver);
                if (tapNum >= 37)
                    StartCoroutine(StoneBossSpit());
            }
            // Only a touch whose phase is Ended counts as a tap; firstTouch records where a touch
            // began, and it is reset after each release.
            i = 0;
            while (i < Input.touchCount)
            {
                touch = Input.touches[i];
                if (boundry.Contains(touch.position))
                {
                    fingerID = touch.fingerId;
                    if (firstTouch)
                    {
                        originPos = touch.position;
                        firstTouch = false;
                    }
                    dist = Vector2.Distance(touch.position,originPos);
                    angle = Mathf.Atan2(touch.position.x - originPos.x,touch.position.y - originPos.y) * Mathf.Rad2Deg;
                    if (touch.fingerId == fingerID && touch.phase == TouchPhase.Ended)
                    {
                        // Checked again because a key press earlier in this frame may already have
                        // reached 37 and cleared cutTap, which would otherwise let the spit start
                        // twice.
                        if (!movePad.canMove && cutTap)
                        {
                            if (uiFingerObj.active)
                                gl.SendMessage("HideUIFinger",SendMessageOptions.DontRequireReceiver);
                            time = 0;
                            tapNum++;
                            if (!(time02 < hitMinTime))
                            {
                                time02 = 0;
                                gl.SendMessage("StoneBossHit",SendMessageOptions.DontRequireReceiver);
                            }
                            if (tapNum <= 8 && (tapNum == 4 || tapNum == 8))
                                gl.SendMessage("StoneBossShake",SendMessageOptions.DontRequireReceiver);
                            if (tapNum > 8 && tapNum <= 23 && (tapNum == 11 || tapNum == 14 || tapNum == 17 || tapNum == 20 || tapNum == 23))
                                gl.SendMessage("StoneBossShake",SendMessageOptions.DontRequireReceiver);
                            if (tapNum > 23 && tapNum <= 35 && (tapNum == 25 || tapNum == 27 || tapNum == 29 || tapNum == 31 || tapNum == 33 || tapNum == 35))
                                gl.SendMessage("StoneBossShake",SendMessageOptions.DontRequireReceiver);
                            if (tapNum >= 37)
                                StartCoroutine(StoneBossSpit());
                        }
                        originPos = new Vector2(0,0);
                        canTap = true;
                        canSwipe = true;
                        firstTouch = true;
                    }
                }
                ++i;
            }
            if (Input.touchCount == 0)
            {
                canTap = true;
                canSwipe = true;
                firstTouch = true;
            }
        }
    }

    public virtual System.Collections.IEnumerator StoneBossSpit()
    {
        // cutTap is cleared before the first yield, so no more taps are counted during the 1.7 s
        // wait.
        gl.SendMessage("StoneBossShake05",SendMessageOptions.DontRequireReceiver);
        cutTap = false;
        gl.SendMessage("HideUIFinger",SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(1.7f);
        gl.SendMessage("StoneBossSpit",SendMessageOptions.DontRequireReceiver);
    }
}

using UnityEngine;

/// <summary>
/// Atan2 takes x first, so the angle runs clockwise from screen up. With modifyer 0, a player
/// straight to the right gives 90 degrees and a target z rotation of -170.
/// </summary>
[System.Serializable]
public class EyeFollow : MonoBehaviour
{
    public Transform eyeTrans;
    /// <summary>
    /// The eye is snapped to this point every LateUpdate, after the frame's rotation is set.
    /// </summary>
    public Transform eyePoint;
    /// <summary>
    /// Added to the vertical screen offset before Atan2, shifting the angle the eye aims at.
    /// </summary>
    public float modifyer;
    // reference our camera in the world
    private Camera gameCamera;
    // converted coordinates for X,Y,Z axis of these objects. We only need X and Y, but we keep the Z anyways.
    private Vector3 thisPos;
    private Vector3 playerPos;
    private Transform playerTrans;
    private Transform thisTrans;
    // the calculated angle
    private float angle;
    // used for smooth rotation calculation
    private float rotateSpeed = 9.0f;
    /// <summary>
    /// Clears cached references so none are held once this component is destroyed.
    /// </summary>
    public virtual void OnDestroy()
    {
        eyeTrans = null;
        eyePoint = null;
        gameCamera = null;
        playerTrans = null;
        thisTrans = null;
    }
    // cache our objects to avoid repetitive call errors / performance issues
    public virtual void Awake()
    {
        // finds our camera to help convert the objects on the screen to help us calculate the angle.
        gameCamera = GameObject.FindWithTag("MainCamera").GetComponent(typeof(Camera)) as Camera;
    }
    // cache our objects to avoid repetitive call errors / performance issues
    public virtual void Start()
    {
        // cache our transform
        thisTrans = GetComponent(typeof(Transform)) as Transform;
        // find our player and cache its transform
        playerTrans = GameObject.FindWithTag("Player").GetComponent(typeof(Transform)) as Transform;
    }
    // Update is called once per frame
    public virtual void Update()
    {
        // convert our Vector3 point to an Point on the screen 
        thisPos = gameCamera.WorldToScreenPoint(thisTrans.position);
        // convert our player's Vector3 point to an Point on the screen
        playerPos = gameCamera.WorldToScreenPoint(playerTrans.position);
        // here is the actual calculation. We use Atan2 to find the angle
        // between the two points on the screen.
        // Then finally multiply it by Rad2Deg to convert it from radians to degrees since
        // that is what is displayed in the Editor.
        angle = Mathf.Atan2(playerPos.x - thisPos.x, playerPos.y - thisPos.y + modifyer) * 57.29578f;
    }
    // rotate after all updates have run
    public virtual void LateUpdate()
    {
        // rotate the enemy over time is set by rotateSpeed. 
        thisTrans.localRotation = Quaternion.Slerp(
                                   thisTrans.localRotation,
                                   Quaternion.Euler(0, 0, -angle - 80),
                                   Time.deltaTime * rotateSpeed);
        // Copied after the rotation is assigned, so the eye takes eyePoint's position as of this
        // frame.
        eyeTrans.position = eyePoint.position;
    }
}

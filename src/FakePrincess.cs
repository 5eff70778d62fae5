/*
 * Slides this object along its own local X axis every frame, using the transform cached in Awake.
 */
using UnityEngine;

[System.Serializable]
public class FakePrincess : MonoBehaviour
{
    // reference our transform for speed
    private Transform thisTrans;
    public FakePrincess() : base() { }

    public virtual void Awake()
    {
        thisTrans = GetComponent(typeof(Transform)) as Transform;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // Scaling by deltaTime gives 0.12 units per second at any frame rate.
        thisTrans.Translate(new Vector3(0.12f, 0, 0) * Time.deltaTime);
    }
}

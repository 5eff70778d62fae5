// Stands in for the Colorful image effects CC_Wiggle and CC_PhotoFilter: plain fields, nothing is drawn.
using UnityEngine;

public class CC_Wiggle : MonoBehaviour
{
}

public class CC_PhotoFilter : MonoBehaviour
{
	public float density = 0.35f;
}

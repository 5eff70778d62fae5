/*
 * Spins the cutter about z at 1600 degrees per second. The direction comes from the parent's x
 * scale, and there is no spin unless that scale is exactly 1 or -1.
 */
using UnityEngine;

[System.Serializable]
public class RotateCutter : MonoBehaviour {

	Transform thisTrans;

	public virtual void Start () {
		thisTrans = (Transform)GetComponent(typeof(Transform));
	}

	public virtual void Update () {
		if(thisTrans.parent.localScale.x == 1) thisTrans.Rotate(Vector3.forward * -1600 * Time.deltaTime);
		if(thisTrans.parent.localScale.x == -1) thisTrans.Rotate(Vector3.forward * 1600 * Time.deltaTime);
	}

	public virtual void Main () {
	
	}
}

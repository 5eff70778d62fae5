/*
 * Moves this object along its local -x axis at moveSpeed units per second; the constructor fixes
 * the direction.
 */
using UnityEngine;

[System.Serializable]
public class SkeeEfxMove : MonoBehaviour {
	Transform thisTrans;
	public float moveSpeed;
	private Vector3 movement;
	
	public SkeeEfxMove () {
		movement = new Vector3(-1, 0, 0);
	}	
	
	void Awake() {
		thisTrans = (GetComponent(typeof(Transform))) as Transform;
	}
	
	void Start () {
	}
	
	void Update () {
		thisTrans.Translate(movement * Time.deltaTime * moveSpeed);
	}
	
	public void Main () {
	}
}

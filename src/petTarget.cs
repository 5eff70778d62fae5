/*
 * Places a pet's target point near the "Player" object, offset by offset in x and z, with y fixed
 * in Start. It only moves once the target is farther than limitRange from the player.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class petTarget : MonoBehaviour
{
	private float smooth = 0;
	public Vector3 offset = new Vector3(0, 0, -10f);
	private Transform myTrans;
	public Transform targetTrans;
	public float limitRange = 1;
	public virtual void Awake() {
		myTrans = (Transform)transform.GetComponent(typeof(Transform));
	}
	public virtual void Start() {
		targetTrans = (Transform)(GameObject.FindWithTag("Player").GetComponent(typeof(Transform)));
		float petFixPosY = 0.2507477f;
		Vector3 v = myTrans.position;
		v.y = petFixPosY;
		myTrans.position = v;
	}
	public virtual void Update() {
		// The destination includes offset, which by default puts it 10 units back in z. moveLimit
		// measures distance to the player's own position, without the offset.
		Vector3 targetPos = targetTrans.position + offset;
		moveLimit();
		// When moving, the factor is 1.8*deltaTime, which is about 3% of the gap per frame at 60
		// fps.
		float x = Mathf.Lerp(myTrans.position.x, targetPos.x, Time.deltaTime * smooth);
		Vector3 v = myTrans.position;
		v.x = x;
		myTrans.position = v;
		float z = Mathf.Lerp(myTrans.position.z, targetPos.z, Time.deltaTime * smooth);
		Vector3 v2 = myTrans.position;
		v2.z = z;
		myTrans.position = v2;
	}
	public virtual void moveLimit() {
		// Within limitRange, the target stops, and beyond it, it moves. At exactly limitRange, the
		// previous speed is kept.
		if(Vector3.Distance(myTrans.position, targetTrans.position) < limitRange) smooth = 0;
		else if(Vector3.Distance(myTrans.position, targetTrans.position) > limitRange) smooth = 1.8f;
	}
	public virtual void OnDrawGizmos() {
		Gizmos.color = new Color(1,1,1);
		Gizmos.DrawWireSphere(transform.position, 0.03f);
	}
}

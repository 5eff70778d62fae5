/*
 * Moves a pet toward targetTrans in x and z and keeps its y fixed at the height set in Start. It
 * also mirrors the pet so it faces the "Player" object.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class petFollow : MonoBehaviour
{
	public float smooth = 0;
	public float scale;
	public Vector3 offset = new Vector3(0, 0, -10f);
	private Transform myTrans;
	public Transform targetTrans;
	public Transform playerTrans;
	public virtual void Awake() {
		myTrans = (Transform)transform.GetComponent(typeof(Transform));
	}
	public virtual void Start() {
		playerTrans = (Transform)(GameObject.FindWithTag("Player").GetComponent(typeof(Transform)));
		float petFixPosY = 0.2507477f;
		Vector3 v = myTrans.position;
		v.y = petFixPosY;
		myTrans.position = v;
	}
	public virtual void Update() {
		FlipOffset();
		Vector3 targetPos = targetTrans.position;
		// The lerp factor is deltaTime*smooth. For example, with smooth 2 at 60 fps, the pet
		// covers about 3.3% of the remaining gap each frame. With the default smooth of 0, it does
		// not move.
		float x = Mathf.Lerp(myTrans.position.x, targetPos.x, Time.deltaTime * smooth);
		Vector3 v = myTrans.position;
		v.x = x;
		myTrans.position = v;
		float z = Mathf.Lerp(myTrans.position.z, targetPos.z, Time.deltaTime * smooth);
		Vector3 v2 = myTrans.position;
		v2.z = z;
		myTrans.position = v2;
	}
	public virtual void FlipOffset() {
		// A pet left of the player gets -scale and one to the right gets +scale. An equal x leaves
		// the flip unchanged.
		if(myTrans.position.x < playerTrans.position.x) {
			Vector3 v = myTrans.localScale;
			v.x = -scale;
			myTrans.localScale = v;
		}else if(myTrans.position.x > playerTrans.position.x) {
			Vector3 v2 = myTrans.localScale;
			v2.x = scale;
			myTrans.localScale = v2;
		}
	}
}

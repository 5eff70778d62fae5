/*
 * Runs a pooled smoke puff that drifts along its local +x axis at 0.07 units per second. Each time
 * the pool spawns it, OnSpawned zeroes its scale and starts ScaleFrom, which tweens x and y up to
 * 0.356 in 0.6 seconds and then back to 0 in another 0.6.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

[System.Serializable]
public class LRunSmoke : MonoBehaviour {
	Transform thisTransform;
	
	public iTween.EaseType inEaseType;
	public iTween.EaseType outEaseType;
	
	void Awake(){
		thisTransform = (gameObject.GetComponent(typeof(Transform))) as Transform;
	}
	
	void Start () {
	}
	
	void Update () {
		thisTransform.Translate(new Vector3(1, 0, 0) * Time.deltaTime * 0.07F);
	}

	public System.Collections.IEnumerator ScaleFrom () {	
		Hashtable ht73 = new Hashtable();
		ht73.Add("x", 0.356F);
		ht73.Add("y", 0.356F);
		ht73.Add("time", 0.6F);
		ht73.Add("easetype", inEaseType);
		iTween.ScaleTo(gameObject, ht73);
		// The wait equals the grow time, so the shrink tween starts only after the grow has
		// finished.
		yield return new WaitForSeconds(0.6F);
		Hashtable ht74 = new Hashtable();
		ht74.Add("x", 0);
		ht74.Add("y", 0);
		ht74.Add("time", 0.6F);
		ht74.Add("easetype", outEaseType);
		iTween.ScaleTo(gameObject, ht74);
	}
	
	public void OnSpawned () {
		thisTransform.localScale = new Vector3(0, 0, 0);
		StartCoroutine(ScaleFrom());
	}
	
	public void Main () {
	}
}

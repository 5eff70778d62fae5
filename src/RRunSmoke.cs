/*
 * Runs a pooled smoke puff that drifts along its local -x axis at 0.07 units per second. OnSpawned
 * zeroes its scale and starts ScaleFrom, which tweens x and y up to 0.356 in 0.6 seconds with
 * inEaseType, then back to 0 in 0.6 seconds with outEaseType, so each puff shows for 1.2 seconds.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

[System.Serializable]
public class RRunSmoke : MonoBehaviour {
	Transform thisTransform;
	
	public iTween.EaseType inEaseType;
	public iTween.EaseType outEaseType;
	
	void Awake(){
		thisTransform = (gameObject.GetComponent(typeof(Transform))) as Transform;
	}
	
	void Start () {
	}
	
	void Update () {
		thisTransform.Translate(new Vector3(-1, 0, 0) * Time.deltaTime * 0.07F);
	}

	public System.Collections.IEnumerator ScaleFrom () {	
		Hashtable growArgs = new Hashtable();
		growArgs.Add("x", 0.356F);
		growArgs.Add("y", 0.356F);
		growArgs.Add("time", 0.6F);
		growArgs.Add("easetype", inEaseType);
		iTween.ScaleTo(gameObject, growArgs);
		yield return new WaitForSeconds(0.6F);
		Hashtable shrinkArgs = new Hashtable();
		shrinkArgs.Add("x", 0);
		shrinkArgs.Add("y", 0);
		shrinkArgs.Add("time", 0.6F);
		shrinkArgs.Add("easetype", outEaseType);
		iTween.ScaleTo(gameObject, shrinkArgs);
	}
	
	public void OnSpawned () {
		thisTransform.localScale = new Vector3(0, 0, 0);
		StartCoroutine(ScaleFrom());
	}
	
	public void Main () {
	}
}

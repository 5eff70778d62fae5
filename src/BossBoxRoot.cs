/*
 * Hides every assigned small and big box on Start. ShowBox, run as a coroutine, reveals the small
 * boxes one at a time 0.12 seconds apart, each with a random camera shake, then the first big box
 * with Shake04. Awake needs an object tagged CameraRoot.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BossBoxRoot : MonoBehaviour
{
	public MoneyBox[] box;
	public MoneyBox[] bigBox;
	
	CameraCtrl cameraCtrl;
	
	public virtual void Awake ()
	{
		cameraCtrl = (CameraCtrl)GameObject.FindWithTag("CameraRoot").GetComponent(typeof(CameraCtrl));
	}
	
	public virtual void Start ()
	{
		for (var i = 0; i < box.Length; i++) {
			if (box[i] != null) box[i].Hide();
		}
		
		for (var i = 0; i < bigBox.Length; i++) {
			if (bigBox[i] != null) bigBox[i].Hide();
		}
	}
	
	public virtual void Update ()
	{
	
	}
	

	public virtual IEnumerator ShowBox () 
	{
		
		// The loop runs one step past the last small box, and that extra step shows bigBox[0].
		for (var i = 0; i <= box.Length; i++) {
			yield return new WaitForSeconds (0.12f);
			if (i < box.Length) {
				if (box[i] != null) {
					StartCoroutine (box[i].Show());
					Shake();
				}
			}else{
				StartCoroutine (bigBox[0].Show());
				cameraCtrl.Shake04();
			}
		}
	}
	
	public virtual void Shake ()
	{
		// Below 0.2 gives Shake, 0.2 up to 0.6 gives Shake02, 0.6 up to 0.98 gives Shake03, and
		// 0.98 or more gives Shake04.
		var num = UnityEngine.Random.value;
		if (num >= 0.98f) {
			cameraCtrl.Shake04();
		}else if (num > 0 && num < 0.2f) {
			cameraCtrl.Shake();
		}else if (num >= 0.2f && num < 0.3f) {
			cameraCtrl.Shake02();
		}else if (num >= 0.3f && num < 0.6f) {
			cameraCtrl.Shake02();
		}else if (num >= 0.6f && num < 0.98f) {
			cameraCtrl.Shake03();
		}
	}
}

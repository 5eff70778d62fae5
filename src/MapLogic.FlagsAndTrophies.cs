/*
 * Map-screen transitions and progress reveals are driven here: leaving level selection and the
 * credits switch run as timed coroutines, and other methods fade or animate card, weapon, pet and
 * button sets. Shared UI and font alpha is tweened by iTween, which calls UpdateUiAlpha and
 * UpdateFontAlpha by name. The mapDrag, levelSelect and settingDrag flags gate these transitions:
 * each sequence clears or checks its flag first, and the return-to-map sequences end by setting
 * mapDrag true. Every MainButtonIn call also starts LegendTrophy, so a legend award flagged by
 * CheckLegendTrophy appears on the next return to the map. Trophy hints are shown one at a time,
 * and earned trophies are reported through Social.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class MapLogic : MonoBehaviour {
	
	/// <summary>
	/// Runs only when map dragging is off and level select is on. Clearing levelSelect at once
	/// makes a second call during the waits fall through. Timeline: fades start at 0, the main
	/// button comes in at 0.08s, the background fades out at 0.15s, and panels are parked and
	/// dragging is restored at 0.45s.
	/// </summary>
	public virtual IEnumerator LevelGroupToMap () {
		if(mapDrag == false && levelSelect == true) {
			levelSelect = false;
			dragCam.CamZoomOut();
			// Cancels any tween still running on this object, such as an earlier fade-in, so it
			// cannot keep writing alpha while the fade-out below runs.
			iTween.Stop(gameObject);
		    // The "onupdate" value is a method name that iTween calls each frame with the
		    // interpolated value, so renaming UpdateUiAlpha or UpdateFontAlpha breaks these fades
		    // without a compile error.
		    iTween.ValueTo(gameObject, new Hashtable{
		    
		    	{"from",1},{"to",0},{"time",0.25f},{"onupdate","UpdateUiAlpha"},{"easetype",iTween.EaseType.linear}
			});
			
			iTween.ValueTo(gameObject, new Hashtable{
				{"from",1},{"to",0},{"time",0.25f},{"onupdate","UpdateFontAlpha"},{"easetype",iTween.EaseType.linear}
			});
			yield return new WaitForSeconds(0.08f);
			
			MainButtonIn();
			
			yield return new WaitForSeconds(0.07f);
			
			// Both fades are stopped by name before FadeOut starts, so only one coroutine drives
			// the background; string-stopped coroutines must have been started by string.
			fadeBG.StopCoroutine("FadeOut");
			fadeBG.StopCoroutine("FadeIn");
			fadeBG.StartCoroutine("FadeOut");
			
			yield return new WaitForSeconds(0.3f);
			
			// Panels are parked off-screen at y 2000, keeping their x and z, instead of being
			// deactivated; the info root and all fifteen level groups are moved.
			levelInfoRootTrans.localPosition = new Vector3(levelInfoRootTrans.localPosition.x, 2000,levelInfoRootTrans.localPosition.z);
			levelGroup01Trans.localPosition = new Vector3(levelGroup01Trans.localPosition.x, 2000,levelGroup01Trans.localPosition.z);
			levelGroup02Trans.localPosition = new Vector3(levelGroup02Trans.localPosition.x, 2000,levelGroup02Trans.localPosition.z);
			levelGroup03Trans.localPosition = new Vector3(levelGroup03Trans.localPosition.x, 2000,levelGroup03Trans.localPosition.z);
			levelGroup04Trans.localPosition = new Vector3(levelGroup04Trans.localPosition.x, 2000,levelGroup04Trans.localPosition.z);
			levelGroup05Trans.localPosition = new Vector3(levelGroup05Trans.localPosition.x, 2000,levelGroup05Trans.localPosition.z);
			levelGroup06Trans.localPosition = new Vector3(levelGroup06Trans.localPosition.x, 2000,levelGroup06Trans.localPosition.z);
			levelGroup07Trans.localPosition = new Vector3(levelGroup07Trans.localPosition.x, 2000,levelGroup07Trans.localPosition.z);
			levelGroup08Trans.localPosition = new Vector3(levelGroup08Trans.localPosition.x, 2000,levelGroup08Trans.localPosition.z);
			levelGroup09Trans.localPosition = new Vector3(levelGroup09Trans.localPosition.x, 2000,levelGroup09Trans.localPosition.z);
			levelGroup10Trans.localPosition = new Vector3(levelGroup10Trans.localPosition.x, 2000,levelGroup10Trans.localPosition.z);
			levelGroup11Trans.localPosition = new Vector3(levelGroup11Trans.localPosition.x, 2000,levelGroup11Trans.localPosition.z);
			levelGroup1001Trans.localPosition = new Vector3(levelGroup1001Trans.localPosition.x, 2000,levelGroup1001Trans.localPosition.z);
			levelGroup1002Trans.localPosition = new Vector3(levelGroup1002Trans.localPosition.x, 2000,levelGroup1002Trans.localPosition.z);
			levelGroup1003Trans.localPosition = new Vector3(levelGroup1003Trans.localPosition.x, 2000,levelGroup1003Trans.localPosition.z);
			levelGroup1004Trans.localPosition = new Vector3(levelGroup1004Trans.localPosition.x, 2000,levelGroup1004Trans.localPosition.z);
			
			// Dragging is re-enabled only after every panel is out of view.
			mapDrag = true;
			detector.minDragDistance = 30;
		}
	}
	
	/// <summary>
	/// A loop over an empty array does nothing, while a null array throws on Length.
	/// </summary>
	public virtual void IconFadeIn () {
		
		for(int i=0; i<cards.Length; i++) cards[i].FadeIn();
		
	}
	
	public virtual void IconFadeOut () {
		
		for(int i=0; i<cards.Length; i++) cards[i].FadeOut();
		
	}
	
	public virtual void WeaponsFadeIn () {
		
		for(int i=0; i<weapons.Length; i++) weapons[i].FadeIn();
		
	}
	
	public virtual void WeaponsFadeOut () {
		
		for(int i=0; i<weapons.Length; i++) weapons[i].FadeOut();
		
	}
	
	/// <summary>
	/// Pets also refresh their info after fading in; the matching fade-out does not refresh them.
	/// </summary>
	public virtual void PetsFadeIn () {
		
		for(int i=0; i<pets.Length; i++) {
			pets[i].FadeIn();
			pets[i].UpdateInfo();
		}
		
	}
	
	public virtual void PetsFadeOut () {
		
		for(int i=0; i<pets.Length; i++) {
			pets[i].FadeOut();
		}
		
	}
		
	public virtual void MainButtonOut () {
		
		// Both clips are stopped before playing, so neither the opposite clip nor an earlier run
		// of this one is left running underneath.
		mainButtonAnim.Stop("Map_MainButtonOut");
		mainButtonAnim.Stop("Map_MainButtonIn");
		mainButtonAnim.Play("Map_MainButtonOut");
		
	}
	
	public virtual void MainButtonIn () {
		
		mainButtonAnim.Stop("Map_MainButtonOut");
		mainButtonAnim.Stop("Map_MainButtonIn");
		mainButtonAnim.Play("Map_MainButtonIn");
		
		// LegendTrophy waits 1s and then acts only if canLegendTrophy is set, so most calls here
		// end without an award.
		StartCoroutine(LegendTrophy());
		
	}
	
	/// <summary>
	/// Called by iTween with values between 0 and 1. The same alpha goes to the _Tint of three
	/// materials with white RGB, and uiAlpha keeps the last value for other readers.
	/// </summary>
	public virtual void UpdateUiAlpha (float newAlpha) {
		
		uiMat.SetColor("_Tint",new Color(1,1,1,newAlpha));
		picMat.SetColor("_Tint",new Color(1,1,1,newAlpha));
		tipFadeMat.SetColor("_Tint",new Color(1,1,1,newAlpha));
		
		uiAlpha = newAlpha;
		
	}
	
	public virtual void UpdateIconAlpha (float newAlpha) {
		
		// Sets "_Color" rather than "_Tint"; no tween in this file targets this method.
		iconMat.SetColor("_Color",new Color(1,1,1,newAlpha));
		
	}
	
	public virtual void UpdateFontAlpha (float newAlpha) {
		
		fontMat.SetColor("_Tint",new Color(1,1,1,newAlpha));
		fontMatCH.SetColor("_Tint",new Color(1,1,1,newAlpha));
		
	}
	
	public virtual IEnumerator LoadLevel (int i) {
		
		// The level index is stored as text under "LoadLevel" before the scene switch; for
		// example, level 7 is saved as "7".
		string levelName = i.ToString();
		
		ES2.Save(levelName,"LoadLevel");
		
		// DontRequireReceiver means a fade object without these methods is ignored, and the scene
		// still loads after 1.5s.
		fade.SendMessage("FadeSpeed",2,SendMessageOptions.DontRequireReceiver);
		fade.SendMessage("FadeIn",SendMessageOptions.DontRequireReceiver);
		
		// The 1.5s wait gives the speed-2 fade time to cover the screen before the "Loading" scene
		// replaces this one.
		yield return new WaitForSeconds(1.5f);
		
		Application.LoadLevel("Loading");
		
	}
	
	/// <summary>
	/// The NewFlag coroutines share a pattern: wait 1s, focus the camera, wait 0.7s, show the
	/// button, save 0 under the previous section's key, wait, call MainButtonIn, wait 0.3s, then
	/// allow dragging. They never set mapDrag false themselves. A single-button run takes 1 + 0.7 +
	/// 0.7 + 0.3 = 2.7s.
	/// </summary>
	public virtual IEnumerator NewFlag02 () {
		
		yield return new WaitForSeconds(1);
		
		dragCam.Focus(stageButton02Trans.position);
		
		yield return new WaitForSeconds(0.7f);
		
		stageButton02Trans.gameObject.SendMessage("Show",SendMessageOptions.DontRequireReceiver);
		// The saved key is one below the flag number: NewFlag02 writes "Section01Done".
		ES2.Save(0,"Section01Done");
		
		yield return new WaitForSeconds(0.7f);
		
		MainButtonIn();
		
		yield return new WaitForSeconds(0.3f);
		
		mapDrag = true;
		
	}
	
	/// <summary>
	/// Reveals two buttons, stage 03 and then 1001, taking 1 + 0.7 + 0.6 + 0.7 + 0.7 + 0.3 = 4.0s.
	/// The section is saved right after the first reveal.
	/// </summary>
	public virtual IEnumerator NewFlag03 () {
		
		yield return new WaitForSeconds(1);
		
		dragCam.Focus(stageButton03Trans.position);
		
		yield return new WaitForSeconds(0.7f);
		
		stageButton03Trans.gameObject.SendMessage("Show",SendMessageOptions.DontRequireReceiver);
		ES2.Save(0,"Section02Done");
		
		yield return new WaitForSeconds(0.6f);
		
		dragCam.Focus(stageButton1001Trans.position);
		
		yield return new WaitForSeconds(0.7f);
		
		stageButton1001Trans.gameObject.SendMessage("Show",SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(0.7f);
		
		MainButtonIn();
		
		yield return new WaitForSeconds(0.3f);
		
		mapDrag = true;
		
	}
	
	/// <summary>
	/// The second reveal is stage 08, not the next number in order.
	/// </summary>
	public virtual IEnumerator NewFlag04 () {
		
		yield return new WaitForSeconds(1);
		
		dragCam.Focus(stageButton04Trans.position);
		
		yield return new WaitForSeconds(0.7f);
		
		stageButton04Trans.gameObject.SendMessage("Show",SendMessageOptions.DontRequireReceiver);
		ES2.Save(0,"Section03Done");
		
		yield return new WaitForSeconds(0.6f);
		
		dragCam.Focus(stageButton08Trans.position);
		
		yield return new WaitForSeconds(0.7f);
		
		stageButton08Trans.gameObject.SendMessage("Show",SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(0.7f);
		
		MainButtonIn();
		
		yield return new WaitForSeconds(0.3f);
		
		mapDrag = true;
		
	}
	
	public virtual IEnumerator NewFlag05 () {
		
		yield return new WaitForSeconds(1);
		
		dragCam.Focus(stageButton05Trans.position);
		
		yield return new WaitForSeconds(0.7f);
		
		stageButton05Trans.gameObject.SendMessage("Show",SendMessageOptions.DontRequireReceiver);
		ES2.Save(0,"Section04Done");
		
		yield return new WaitForSeconds(0.7f);
		
		MainButtonIn();
		
		yield return new WaitForSeconds(0.3f);
		
		mapDrag = true;
		
	}
	
	/// <summary>
	/// Here the 1002 button is revealed before stage 06, the reverse of NewFlag03's order.
	/// </summary>
	public virtual IEnumerator NewFlag06 () {
		
		yield return new WaitForSeconds(1);
		
		dragCam.Focus(stageButton1002Trans.position);
		
		yield return new WaitForSeconds(0.7f);
		
		stageButton1002Trans.gameObject.SendMessage("Show",SendMessageOptions.DontRequireReceiver);
		ES2.Save(0,"Section05Done");
		
		yield return new WaitForSeconds(0.6f);
		
		dragCam.Focus(stageButton06Trans.position);
		
		yield return new WaitForSeconds(0.7f);
		
		stageButton06Trans.gameObject.SendMessage("Show",SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(0.7f);
		
		MainButtonIn();
		
		yield return new WaitForSeconds(0.3f);
		
		mapDrag = true;
		
	}
	
	public virtual IEnumerator NewFlag07 () {
		
		yield return new WaitForSeconds(1);
		
		dragCam.Focus(stageButton07Trans.position);
		
		yield return new WaitForSeconds(0.7f);
		
		stageButton07Trans.gameObject.SendMessage("Show",SendMessageOptions.DontRequireReceiver);
		ES2.Save(0,"Section06Done");
		
		yield return new WaitForSeconds(0.7f);
		
		MainButtonIn();
		
		yield return new WaitForSeconds(0.3f);
		
		mapDrag = true;
		
	}
	
	/// <summary>
	/// Only the 1003 button is revealed; stage 08 is shown by NewFlag04.
	/// </summary>
	public virtual IEnumerator NewFlag08 () {
		
		yield return new WaitForSeconds(1);
		
		dragCam.Focus(stageButton1003Trans.position);
		
		yield return new WaitForSeconds(0.7f);
		
		stageButton1003Trans.gameObject.SendMessage("Show",SendMessageOptions.DontRequireReceiver);
		ES2.Save(0,"Section07Done");
		
		yield return new WaitForSeconds(0.7f);
		
		MainButtonIn();
		
		yield return new WaitForSeconds(0.3f);
		
		mapDrag = true;
		
	}
	
	public virtual IEnumerator NewFlag09 () {
		
		yield return new WaitForSeconds(1);
		
		dragCam.Focus(stageButton09Trans.position);
		
		yield return new WaitForSeconds(0.7f);
		
		stageButton09Trans.gameObject.SendMessage("Show",SendMessageOptions.DontRequireReceiver);
		ES2.Save(0,"Section08Done");
		
		yield return new WaitForSeconds(0.7f);
		
		MainButtonIn();
		
		yield return new WaitForSeconds(0.3f);
		
		mapDrag = true;
		
	}
	
	/// <summary>
	/// Reveals 1004 first, then stage 10, with the same 0.6s gap as the other two-button flags.
	/// </summary>
	public virtual IEnumerator NewFlag10 () {
		
		yield return new WaitForSeconds(1);
		
		dragCam.Focus(stageButton1004Trans.position);
		
		yield return new WaitForSeconds(0.7f);
		
		stageButton1004Trans.gameObject.SendMessage("Show",SendMessageOptions.DontRequireReceiver);
		ES2.Save(0,"Section09Done");
		
		yield return new WaitForSeconds(0.6f);
		
		dragCam.Focus(stageButton10Trans.position);
		
		yield return new WaitForSeconds(0.7f);
		
		stageButton10Trans.gameObject.SendMessage("Show",SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(0.7f);
		
		MainButtonIn();
		
		yield return new WaitForSeconds(0.3f);
		
		mapDrag = true;
		
	}
	
	public virtual IEnumerator NewFlag11 () {
		
		yield return new WaitForSeconds(1);
		
		dragCam.Focus(stageButton11Trans.position);
		
		yield return new WaitForSeconds(0.7f);
		
		stageButton11Trans.gameObject.SendMessage("Show",SendMessageOptions.DontRequireReceiver);
		ES2.Save(0,"Section10Done");
		
		yield return new WaitForSeconds(0.7f);
		
		MainButtonIn();
		
		yield return new WaitForSeconds(0.3f);
		
		mapDrag = true;
		
	}
	
	/// <summary>
	/// There is no camera focus or reveal: the final section is saved at once and control returns
	/// after 1.0s.
	/// </summary>
	public virtual IEnumerator TheEnd () {
		
		ES2.Save(0,"Section11Done");
		
		yield return new WaitForSeconds(0.7f);
		
		MainButtonIn();
		
		yield return new WaitForSeconds(0.3f);
		
		mapDrag = true;
		
	}
	
	public virtual void SkillStarEfx () {
		
		// Spawns 20 stars per call from the "GamePool" pool at identity rotation; starInstance
		// keeps only the last one spawned.
		for(int i=0; i<20; i++) starInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(starPrefab,skillStarPos.position,Quaternion.Euler(0,0,0));
		
	}
	
	public virtual void StatsStarEfx_Atk () {
		
		for(int i=0; i<20; i++) starInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(starPrefab,statsStarAtkPos.position,Quaternion.Euler(0,0,0));
		
	}
	
	public virtual void StatsStarEfx_Def () {
		
		for(int i=0; i<20; i++) starInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(starPrefab,statsStarDefPos.position,Quaternion.Euler(0,0,0));
		
	}
	
	public virtual void StatsStarEfx_Magic () {
		
		for(int i=0; i<20; i++) starInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(starPrefab,statsStarMagicPos.position,Quaternion.Euler(0,0,0));
		
	}
	
	public virtual void StatsStarEfx_Dex () {
		
		for(int i=0; i<20; i++) starInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(starPrefab,statsStarDexPos.position,Quaternion.Euler(0,0,0));
		
	}
	
	public virtual void SkillStarEfx_Reset () {
		
		for(int i=0; i<20; i++) starInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(starPrefab,skillStarPos_Reset.position,Quaternion.Euler(0,0,0));
		
	}
	
	public virtual void StatsStarEfx_Reset () {
		
		for(int i=0; i<20; i++) starInstance = PathologicalGames.PoolManager.Pools["GamePool"].Spawn(starPrefab,statsStarPos_Reset.position,Quaternion.Euler(0,0,0));
		
	}
	
	/// <summary>
	/// CheckMoney runs before the panel is shown. The reset panel moves to x -46 while the stats
	/// root is parked at y 2000; HideResetPanel_Stats undoes both with x -2000 and y 0.
	/// </summary>
	public virtual void ResetPanel_Stats () {
		
		statsResetAnim.Stop();
		statsResetAnim.Play("ResetButtonMoveIn");
		
		statsResetButton.CheckMoney();
		
		statsResetTrans.localPosition = new Vector3(-46, statsResetTrans.localPosition.y, statsResetTrans.localPosition.z);
		statsRootTrans.localPosition = new Vector3(statsRootTrans.localPosition.x, 2000, statsRootTrans.localPosition.z);
		
	}
	
	public virtual void HideResetPanel_Stats () {
		
		statsResetTrans.localPosition = new Vector3(-2000, statsResetTrans.localPosition.y, statsResetTrans.localPosition.z);
		statsRootTrans.localPosition = new Vector3(statsRootTrans.localPosition.x, 0, statsRootTrans.localPosition.z);
		
	}
	
	/// <summary>
	/// Same show and park steps as ResetPanel_Stats, applied to the skill reset panel and skill
	/// card root.
	/// </summary>
	public virtual void ResetPanel_Skill () {
		
		skillResetAnim.Stop();
		skillResetAnim.Play("ResetButtonMoveIn");
		
		skillResetButton.CheckMoney();
		
		skillResetTrans.localPosition = new Vector3(-46, skillResetTrans.localPosition.y, skillResetTrans.localPosition.z);
		skillCardRootTrans.localPosition = new Vector3(skillCardRootTrans.localPosition.x, 2000, skillCardRootTrans.localPosition.z);
		
	}
	
	public virtual void HideResetPanel_Skill () {
		
		skillResetTrans.localPosition = new Vector3(-2000, skillResetTrans.localPosition.y, skillResetTrans.localPosition.z);
		skillCardRootTrans.localPosition = new Vector3(skillCardRootTrans.localPosition.x, 0, skillCardRootTrans.localPosition.z);
		
	}
	
	/// <summary>
	/// Eligibility needs s11 not -1, the legend trophy not yet 1, and at least 44 trophies. For
	/// example, trophyNum 44 with legendTrophy 0 sets the flag, but 43 does not. The flag is only
	/// ever set true here; LegendTrophy clears it.
	/// </summary>
	public virtual void CheckLegendTrophy () {
		
		if(s11 != -1 && legendTrophy != 1 && trophyNum >= 44) {
			canLegendTrophy = true;
		}
		
	}
	
	public virtual IEnumerator LegendTrophy () {
		
		yield return new WaitForSeconds(1);
		
		// On award, 1 is saved under "LegendTrophy" and hint 45 is shown. The flag is then cleared
		// so later MainButtonIn calls do not award again.
		if(canLegendTrophy == true) {
			legendTrophy = 1;
			ES2.Save(1,"LegendTrophy");
			ShowTrophyHint(45);
			LegendTrophyCard.Show();
			canLegendTrophy = false;
		}
		
	}
	
	public virtual IEnumerator TrophyHint (int index) {
		
		hintCamera.enabled = true;
		// The prefab is loaded from Resources and instantiated at a fixed world position on every
		// call, and the trophy index reaches it through the "ChangeTrophy" message.
		trophyHintObj = (GameObject) Resources.Load("Tutorial/TrophyHint");
		trophyHintPrefab = trophyHintObj.GetComponent<Transform>();
		trophyHintInstance = (Transform) Instantiate(trophyHintPrefab,new Vector3(-0.095f,10.204f,-3.349f),Quaternion.identity);
		trophyHintInstance.gameObject.SendMessage("ChangeTrophy",index,SendMessageOptions.DontRequireReceiver);
		
		// Only the exact string "4/3" shrinks the hint to 0.7474; any other value uses full scale.
		if(screenRatio == "4/3") trophyHintInstance.localScale = new Vector3(0.7474f,0.7474f,0.7474f);
		else trophyHintInstance.localScale = new Vector3(1.0f,1.0f,1.0f);
		
		yield return new WaitForSeconds(5);
		
		hintCamera.enabled = false;
		
		// Unity's null check also covers an instance that was already destroyed elsewhere, so the
		// destroy runs only if the hint still exists after 5s.
		if(trophyHintInstance != null) Destroy(trophyHintInstance.gameObject);
		
	}
	
	public virtual void ShowTrophyHint (int index) {
		
		// The old hint is destroyed and the coroutine restarted, so only one hint exists and the
		// 5s timer starts over. Stopping by name works because TrophyHint is started by name here.
		if(trophyHintInstance != null) Destroy(trophyHintInstance.gameObject);
		
		StopCoroutine("TrophyHint");
		StartCoroutine("TrophyHint",index);
		
	}
	
	public virtual void CheckGameCenter (bool success) {
		
		if(success == true) {
		if (Social.localUser.authenticated) {
		// Reports run only when the callback succeeded and the user is authenticated. Indices 1 to
		// 45 are checked, so index 0 is unused and the array needs at least 46 entries. For
		// example, a = 7 looks up "Trophy7" and reports 100 percent progress.
		for(var a=1; a<46; a++) {
		if(trophyCheckArray[a] == 1) Social.ReportProgress(GPGSIds.trophyDic["Trophy"+a.ToString()], 100.0, ProcessProgressReported);
		}
		}
		}
		
	}
	
	public virtual void ProcessProgressReported(bool success) {
        
	}
	
	public virtual void ShowGameCenterUI () {
		
		GooglePlayManager.ShowAchievement();
		
	}
	
	public virtual IEnumerator ShowCredits () {
		
		// Runs only with map dragging off and settings open. settingDrag is cleared during the
		// switch to block a second entry, then restored once the settings panel is parked.
		if(mapDrag == false && settingDrag == true) {
			settingDrag = false;
			iTween.Stop(gameObject);
		    iTween.ValueTo(gameObject, new Hashtable{
		    
		    	{"from",1},{"to",0},{"time",0.25f},{"onupdate","UpdateUiAlpha"},{"easetype",iTween.EaseType.linear}
			});
			
			iTween.ValueTo(gameObject, new Hashtable{
				{"from",1},{"to",0},{"time",0.25f},{"onupdate","UpdateFontAlpha"},{"easetype",iTween.EaseType.linear}
			});
			
			settingAnim.Stop("Map_SettingMoveOut");
			// The 0.3s wait that follows outlasts the 0.25s fade-out, so settings are invisible
			// before being moved to x -3000.
			settingAnim.Play("Map_SettingMoveOut");
			
			yield return new WaitForSeconds(0.3f);
			
			settingRootTrans.localPosition = new Vector3(-3000, settingRootTrans.localPosition.y, settingRootTrans.localPosition.z);
			
			// Waits one frame between parking settings and bringing in the credits.
			yield return null;
			
			settingDrag = true;
			
			creditsAnim.Stop("Map_CreditsMoveIn");
			creditsAnim.Play("Map_CreditsMoveIn");
			
			creditsQuitButtonAnim.Stop("Map_TrophyQuitMoveIn");
			creditsQuitButtonAnim.Play("Map_TrophyQuitMoveIn");
			
			creditsQuitSwayAnim.Stop("TrophyQuitSway");
			creditsQuitSwayAnim.Play("TrophyQuitSway");
			
			creditsRootTrans.localPosition = new Vector3(5, creditsRootTrans.localPosition.y, creditsRootTrans.localPosition.z);
			
			// Stops any tween left on this object before the 0→1 fade-in starts, so a fade-out
			// cannot fight it.
			iTween.Stop(gameObject);
		    iTween.ValueTo(gameObject, new Hashtable{
		    
		    	{"from",0},{"to",1},{"time",0.25f},{"onupdate","UpdateUiAlpha"},{"easetype",iTween.EaseType.linear}
			});
			
			iTween.ValueTo(gameObject, new Hashtable{
				{"from",0},{"to",1},{"time",0.25f},{"onupdate","UpdateFontAlpha"},{"easetype",iTween.EaseType.linear}
			});
		}
		
	}
	
}

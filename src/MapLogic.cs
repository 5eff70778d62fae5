/*
 * Runs the map screen. Awake restores the saved language, stage, trophy and audio settings from
 * ES2 storage, picks a ratio label from the window size and places the cloud to match, and Start
 * then hands off to a start-up generator. The player moves between the map and its panels (skill,
 * trophy, stats and weapons) through paired coroutines that share a set of bool flags. mapDrag is
 * true while the map is active, and each panel flag is true while that panel is open; every
 * map-to-panel routine refuses to run unless the map is active and no panel is. Each transition
 * zooms the drag camera, swaps the main buttons, restarts the background fade, tweens the UI and
 * font alpha, moves the panel root into or out of place, and switches the drag detector's minimum
 * distance between 5 inside panels and 30 on the map. Music and sound-effect switches are stored
 * as 1/0 ints and applied to AudioController instances found by tag.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using Random = UnityEngine.Random;
using Object = UnityEngine.Object;

[Serializable]
public partial class MapLogic : MonoBehaviour
{
    /// <summary>
    /// Chosen in the inspector. Awake maps it to testScreenRatio: iphone gives "16/9", iphonex
    /// gives "19.5/9" and ipad gives "4/3". Any other value leaves testScreenRatio unset.
    /// </summary>
    public screenRatioType_Map screenRatioType;
    /// <summary>
    /// Loaded from the "Language" key and defaults to 0. Awake calls EN() for 0, CH() for 1, and
    /// neither for any other value.
    /// </summary>
    private int language;
       public bool unlockStage;
       public bool unlockWeapon;
        /// <summary>
        /// Read from the "Stage" key in Awake, after that key is seeded with 1 when it is missing,
        /// so a fresh save starts at 1.
        /// </summary>
        public int stageProgress;
        /// <summary>
        /// Its minDragDistance is the drag threshold. The transitions set it to 5 when a panel
        /// opens and back to 30 when the map returns.
        /// </summary>
        public DragDetector detector;
        public GameObject fade;

        public Animation mainButtonAnim;
        public Animation skillScrollAnim;
        public Transform skillCardRootTrans;
        public Animation weaponsScrollAnim;
        public Transform weaponsRootTrans;
        public Animation petsScrollAnim;
        public Transform petsRootTrans;
        public Animation trophyScrollAnim;
        public Animation trophyQuitButtonAnim;
        public Animation trophyQuitSwayAnim;
        public Transform trophyRootTrans;
        public Animation settingAnim;
        public Transform settingRootTrans;
        public Animation iapAnim;
        public Transform iapRootTrans;
        public GameObject iapProcessObj;
        public Animation iapProcessAnim;

        public Transform creditsRootTrans;
        public Animation creditsAnim;
        public Animation creditsQuitButtonAnim;
        public Animation creditsQuitSwayAnim;

        public Transform languageRootTrans;
        public Animation languageAnim;
        public Animation languageQuitButtonAnim;
        public Animation languageQuitSwayAnim;

        public Animation statsRootAnim;
        public Transform statsRootTrans;
        public Map_StatsRoot statsRoot;
        public Map_FadeBG fadeBG;
        public DragUI dragUI;

        public Transform statsResetTrans;
        public Animation statsResetAnim;
        public Map_ResetPanel_ResetButton statsResetButton;

        public Transform skillResetTrans;
        public Animation skillResetAnim;
        public Map_ResetPanel_ResetButton skillResetButton;

        public Material uiMat;
        public Material iconMat;
        public Material picMat;
        public Material fontMat;
        public Material fontMatCH;
        public Material tipFadeMat;
        public Map_SkillCard[] cards;
        public Map_WeaponsCard[] weapons;
        public Map_PetsCard[] pets;
        /// <summary>
        /// Mode flags shared by the transition coroutines. A map-to-panel routine clears mapDrag at
        /// once but sets its panel flag only after its animation delay. During that delay mapDrag
        /// and the panel flags can all be false, so further transition calls are ignored.
        /// </summary>
        public bool mapDrag;
        public bool skillDrag;
        public bool weaponsDrag;
        public bool statsDrag;
        public bool petsDrag;
        public bool trophyDrag;
        public bool settingDrag;
        public bool iapDrag;
        public bool training;
        public bool levelSelect;
        bool copyright = WeaponsAttr.copyright;
        GameObject copyrightTextPrefabObj;

        public DragCam dragCam;
        public Transform stageButton01Trans;
        public Transform stageButton02Trans;
        public Transform stageButton03Trans;
        public Transform stageButton04Trans;
        public Transform stageButton05Trans;
        public Transform stageButton06Trans;
        public Transform stageButton07Trans;
        public Transform stageButton08Trans;
        public Transform stageButton09Trans;
        public Transform stageButton10Trans;
        public Transform stageButton11Trans;
        public Transform stageButton1001Trans;
        public Transform stageButton1002Trans;
        public Transform stageButton1003Trans;
        public Transform stageButton1004Trans;
        public Transform cloudTrans;
        /// <summary>
        /// Awake sets this from the window's width-to-height ratio, and it decides the cloud's x
        /// position.
        /// </summary>
        public string screenRatio;
        /// <summary>
        /// Set by the ScreenRatio methods from screenRatioType. It is kept apart from screenRatio,
        /// which Awake derives from the window size.
        /// </summary>
        string testScreenRatio;
        public tk2dTextMesh debugText;
        /// <summary>
        /// Window height and width are read in Awake, and scale is width divided by height.
        /// </summary>
        public float height, width, scale;
        AudioController thisAudio, thisMusic;
        AudioObject ambSfx;
        /// <summary>
        /// Persisted audio switches. A value of 1 means on and any other value is treated as off;
        /// both default to 1 when their ES2 key is missing.
        /// </summary>
        public int musicTrigger, sfxTrigger;
        int s11 = -1, newLanguage;

        public Transform levelInfoRootTrans, levelGroup01Trans, levelGroup02Trans, levelGroup03Trans;
        public Transform levelGroup04Trans, levelGroup05Trans, levelGroup06Trans, levelGroup07Trans;
        public Transform levelGroup08Trans, levelGroup09Trans, levelGroup10Trans, levelGroup11Trans;
        public Transform levelGroup1001Trans, levelGroup1002Trans, levelGroup1003Trans, levelGroup1004Trans;
        public float uiAlpha;

        public Transform skillStarPos, statsStarAtkPos, statsStarDefPos, statsStarMagicPos, statsStarDexPos;
        public Transform skillStarPos_Reset, statsStarPos_Reset;
        Transform starPrefab, starInstance;

        public int trophyNum;
        public Map_Trophy LegendTrophyCard;
        /// <summary>
        /// Loaded from the "LegendTrophy" key in Awake, or 0 when that key is missing.
        /// </summary>
        int legendTrophy;
        bool canLegendTrophy;

        public Camera hintCamera;
        GameObject trophyHintObj;
        Transform trophyHintPrefab, trophyHintInstance;
        public int[] trophyCheckArray;

        /// <summary>
        /// Sets the listed scene, material and card-array references to null, then calls
        /// System.GC.Collect. That runs a blocking collection of all generations, so its cost lands
        /// on the frame where this object is destroyed.
        /// </summary>
        public virtual void OnDestroy()
        {
            this.detector = null;
            this.fade = null;
            this.mainButtonAnim = null;
            this.skillScrollAnim = null;
            this.skillCardRootTrans = null;
            this.weaponsScrollAnim = null;
            this.weaponsRootTrans = null;
            this.statsRootAnim = null;
            this.statsRootTrans = null;
            this.statsRoot = null;
            this.trophyRootTrans = null;
            this.trophyScrollAnim = null;
            this.trophyQuitButtonAnim = null;
            this.trophyQuitSwayAnim = null;
            this.fadeBG = null;
            this.statsResetTrans = null;
            this.statsResetAnim = null;
            this.statsResetButton = null;
            this.skillResetTrans = null;
            this.skillResetAnim = null;
            this.skillResetButton = null;
            this.uiMat = null;
            this.iconMat = null;
            this.picMat = null;
            this.fontMat = null;
            this.fontMatCH = null;
            this.tipFadeMat = null;
            this.cards = null;
            this.weapons = null;
            this.dragCam = null;
            this.stageButton01Trans = null;
            this.stageButton02Trans = null;
            this.stageButton03Trans = null;
            this.stageButton04Trans = null;
            this.stageButton05Trans = null;
            this.stageButton06Trans = null;
            this.stageButton07Trans = null;
            this.stageButton08Trans = null;
            this.stageButton09Trans = null;
            this.stageButton10Trans = null;
            this.stageButton11Trans = null;
            this.stageButton1001Trans = null;
            this.stageButton1002Trans = null;
            this.stageButton1003Trans = null;
            this.stageButton1004Trans = null;
            this.debugText = null;
            this.levelInfoRootTrans = null;
            this.levelGroup01Trans = null;
            this.levelGroup02Trans = null;
            this.levelGroup03Trans = null;
            this.levelGroup04Trans = null;
            this.levelGroup05Trans = null;
            this.levelGroup06Trans = null;
            this.levelGroup07Trans = null;
            this.levelGroup08Trans = null;
            this.levelGroup09Trans = null;
            this.levelGroup10Trans = null;
            this.levelGroup11Trans = null;
            this.levelGroup1001Trans = null;
            this.levelGroup1002Trans = null;
            this.levelGroup1003Trans = null;
            this.levelGroup1004Trans = null;
            this.skillStarPos = null;
            this.statsStarAtkPos = null;
            this.statsStarDefPos = null;
            this.statsStarMagicPos = null;
            this.statsStarDexPos = null;
            this.skillStarPos_Reset = null;
            this.statsStarPos_Reset = null;
            this.starPrefab = null;
            this.starInstance = null;
            System.GC.Collect();
        }
   
        /// <summary>
        /// Each of these three methods only stores a ratio label in testScreenRatio; Awake picks
        /// which one to call from screenRatioType.
        /// </summary>
        public virtual void ScreenRatioiPhone()
        {
            testScreenRatio = ("16/9");
        }

        public virtual void ScreenRatioiPhoneX()
        {
            testScreenRatio = ("19.5/9");
        }

        public virtual void ScreenRatioiPad()
        {
            testScreenRatio = ("4/3");

        }

        /// <summary>
        /// Restores persisted settings and lays out the scene before Start runs. The
        /// AudioController lookups by tag must succeed before the saved volume and mute flags can
        /// be applied to them.
        /// </summary>
        public virtual void Awake()
        {
            if (ES2.Exists("Language"))
                language = ES2.Load<int>("Language");
            else
                language = 0;

            if (language == 0)
                EN();
            else if (language == 1)
                CH();

            screenRatioType_Map _screenRatioType = screenRatioType;

            if (_screenRatioType == screenRatioType_Map.iphone) ScreenRatioiPhone();
            else if (_screenRatioType == screenRatioType_Map.iphonex) ScreenRatioiPhoneX();
            else if (_screenRatioType == screenRatioType_Map.ipad) ScreenRatioiPad();
            else { }


            // The label used for layout comes from the window, not from screenRatioType. A scale
            // below 1.9 gives "16/9" (1920 / 1080 = 1.78), and 1.9 or more gives "19.5/9" (2436 /
            // 1125 = 2.17). Because the test is written as !(scale >= 1.9f), a NaN scale from a 0
            // by 0 window also falls to "16/9".
            height = WindowScreenNumber.screenHeight;
            width = WindowScreenNumber.screenWidth;
            scale = width / height;

            if (!(scale >= 1.9f))
            {
                screenRatio = "16/9";
            }
            else screenRatio = "19.5/9";
			
			// Logs the three window values; RuntimeServices.op_Addition builds each message from
			// the label and the number.
			UnityEngine.Debug.Log(RuntimeServices.op_Addition("-------------------------------------MapLogic WindowScreen height: ", height));
			UnityEngine.Debug.Log(RuntimeServices.op_Addition("-------------------------------------MapLogic WindowScreen width: ", width));
			UnityEngine.Debug.Log(RuntimeServices.op_Addition("-------------------------------------MapLogic WindowScreen scale: ", scale));
			
			// Moves the cloud horizontally by ratio label: -0.3 for "4/3", 0.6 for "16/9" and 1.3
			// otherwise. localPosition returns a Vector3 copy, so each branch edits the copy's x
			// and assigns it back. Setting x on the property directly would not compile.
			if(screenRatio == "4/3")
			{
				var cloudTrans_X = -0.3f;
				var cloudTrans_Temp_X = cloudTrans.localPosition;
				var cloudTrans_Temp_X_2 = (cloudTrans_Temp_X.x = cloudTrans_X);
				var cloudTrans_Temp_X_3 = (cloudTrans.localPosition = cloudTrans_Temp_X);
			}
			else if(screenRatio == "16/9")
			{
				var cloudTrans_X = 0.6f;
				var cloudTrans_Temp_X = cloudTrans.localPosition;
				var cloudTrans_Temp_X_2 = (cloudTrans_Temp_X.x = cloudTrans_X);
				var cloudTrans_Temp_X_3 = (cloudTrans.localPosition = cloudTrans_Temp_X);
			}
			else
			{
				var cloudTrans_X = 1.3f;
				var cloudTrans_Temp_X = cloudTrans.localPosition;	
				var cloudTrans_Temp_X_2 = (cloudTrans_Temp_X.x = cloudTrans_X);
				var cloudTrans_Temp_X_3 = (cloudTrans.localPosition = cloudTrans_Temp_X);
			}

				// The prefab is loaded by its Resources path and one instance is created; no
				// reference to that instance is kept.
				if (copyright)
				{
				copyrightTextPrefabObj = (GameObject) UnityEngine.Resources.Load("Tutorial/Copyright");

				GameObject copyrightTextObj = (GameObject) Instantiate((GameObject)copyrightTextPrefabObj);
				}

            // Seeds the stage with 1 on a fresh save, so the ES2.Load of "Stage" below has a key
            // to read.
            if (!ES2.Exists("Stage"))
                ES2.Save<int>(1, "Stage");

            if (ES2.Exists("LegendTrophy"))
                legendTrophy = ES2.Load<int>("LegendTrophy");
            else
                legendTrophy = 0;

            stageProgress = ES2.Load<int>("Stage");

            // Both controllers are found by tag. If the scene has no GameObject tagged "Audio" or
            // "Music", GetComponent is called on null and throws.
            thisAudio = (AudioController)GameObject.FindWithTag("Audio").GetComponent(typeof(AudioController));
            thisMusic = (AudioController)GameObject.FindWithTag("Music").GetComponent(typeof(AudioController));

            // Missing keys default to on (1). Nothing is written back here, so the keys stay
            // absent until a toggle saves them.
            if (ES2.Exists("Music"))
                musicTrigger = (ES2.Load<int>("Music"));
            else
                musicTrigger = (1);

            if (ES2.Exists("SFX"))
                sfxTrigger = (ES2.Load<int>("SFX"));
            else
                sfxTrigger = (1);

            // Music is applied through its volume (1 or 0) and effects through the soundMuted
            // flag. Unlike AudioSetting, this step stops nothing that is already playing.
            if (musicTrigger == 1)
                thisMusic.Volume = (float)(1);
            else
                thisMusic.Volume = (float)(0);

            if (sfxTrigger == 1)
                thisAudio.soundMuted = (false);
            else
                thisAudio.soundMuted = (true);

        }

        /// <summary>
        /// Each of the four toggles saves the new state first, then mirrors it in the trigger field
        /// and applies it at once. This keeps the stored value and the live audio in step.
        /// </summary>
        public virtual void EnableMusic()
        {
            ES2.Save<int>(1, "Music");
            musicTrigger = (1);
            thisMusic.Volume = (float)(1);
        }

        public virtual void DisableMusic()
        {
            ES2.Save<int>(0, "Music");
            musicTrigger = (0);
            thisMusic.Volume = (float)(0);

        }

        public virtual void EnableSfx()
        {
            ES2.Save<int>(1, "SFX");
            sfxTrigger = (1);
            thisAudio.soundMuted = (false);
            // The cast to UnityEngine.Object makes the comparison use Unity's equality, which also
            // treats a destroyed object as null. So the ambience volume is changed only while that
            // object is alive.
            if ((UnityEngine.Object)ambSfx != (UnityEngine.Object)null)
                ambSfx.volume = (float)(1);
        }

        public virtual void DisableSfx()
        {
            ES2.Save<int>(0, "SFX");
            sfxTrigger = (0);
            thisAudio.soundMuted = (true);
            if ((UnityEngine.Object)ambSfx != (UnityEngine.Object)null)
                ambSfx.volume = (float)(0);
        }

        /// <summary>
        /// Reapplies the saved audio switches with the same defaults as Awake. When a switch is off
        /// it also calls AudioController.StopMusic or StopAmbienceSound, so sounds already playing
        /// end instead of only going silent. Turning a switch on restores the volume or unmutes,
        /// but starts nothing.
        /// </summary>
        public virtual void AudioSetting()
        {

            if (ES2.Exists("Music"))
                musicTrigger = (ES2.Load<int>("Music"));
            else
                musicTrigger = (1);

            if (ES2.Exists("SFX"))
                sfxTrigger = (ES2.Load<int>("SFX"));
            else
                sfxTrigger = (1);

            if (musicTrigger == 1)
                thisMusic.Volume = (float)(1);
            else
            {
                thisMusic.Volume = (float)(0);
                AudioController.StopMusic();
            }


            if (sfxTrigger == 1)
            {
                thisAudio.soundMuted = (false);
                if ((UnityEngine.Object)ambSfx != (UnityEngine.Object)null)
                    ambSfx.volume = (float)(1);
            }
            else
            {
                thisAudio.soundMuted = (true);
                AudioController.StopAmbienceSound();
            }

        }

        /// <summary>
        /// The debug text is cleared once when the scene starts, then the map's start-up (StartGenerator,
        /// MapLogic.StartUp.cs) runs.
        /// </summary>
        public virtual IEnumerator Start()
        {
            if (debugText != null)
            {
                tk2dTextMesh debugText_Temp = debugText;
                debugText_Temp.text = "";
            }

            // Yielding the nested coroutine makes Start finish only when the start-up sequence
            // finishes.
            yield return StartCoroutine(new StartGenerator(this).GetEnumerator());
            yield break;

        }

        public virtual void Update()
        {
        }
        
        /// <summary>
        /// Opens the skill panel. The guard admits a call only while the map is active and no panel
        /// is open. mapDrag is cleared at once, so a second tap during the 0.415 s of waits (0.015
        /// + 0.4) is refused.
        /// </summary>
        public virtual IEnumerator MapToSkill()
        {
            if (mapDrag && skillDrag == false && statsDrag == false && weaponsDrag == false && trophyDrag == false && settingDrag == false && iapDrag == false && petsDrag == false)
            {
                mapDrag = false;

                dragCam.CamZoomIn();
                MainButtonOut();

                // Both fades are stopped before FadeIn starts, so a fade left running by an
                // earlier transition cannot fight the new one. StopCoroutine by name only stops
                // coroutines that were started by name on fadeBG.
                fadeBG.StopCoroutine("FadeOut");
                fadeBG.StopCoroutine("FadeIn");
                fadeBG.StartCoroutine("FadeIn");
				
                // iTween.Stop removes every tween still running on this GameObject, such as a
                // fade-out left from a quick return to the map. Two linear 0-to-1 tweens of 0.25 s
                // then start, and iTween calls UpdateUiAlpha and UpdateFontAlpha on this object
                // with each new value.
                iTween.Stop(gameObject);
                iTween.ValueTo(gameObject, new Hashtable() {
											{
										"from",
										0
									},
									{
										"to",
										1
									},
									{
										"time",
										0.25f
									},
									{
										"onupdate",
										"UpdateUiAlpha"
									},
									{
										"easetype",
										iTween.EaseType.linear
									}});

                IconFadeIn();

                iTween.ValueTo(gameObject, new Hashtable() {
											{
										"from",
										0
									},
									{
										"to",
										1
									},
									{
										"time",
										0.25f
									},
									{
										"onupdate",
										"UpdateFontAlpha"
									},
									{
										"easetype",
										iTween.EaseType.linear
									}});
			
                yield return new WaitForSeconds(0.015f);

                // Calling Stop before Play restarts the clip from its first frame even if it is
                // already playing.
                skillScrollAnim.Stop("Map_SkillMoveIn");
                skillScrollAnim.Play("Map_SkillMoveIn");


                // Puts the card root at local y 0, using the same copy-edit-assign pattern on the
                // Vector3 as Awake.
                var cardTrans_Pos = 0;
                var cardTrans_Temp_Pos_Y = skillCardRootTrans.localPosition;
                var cardTrans_Temp_Pos_Y_2 = (cardTrans_Temp_Pos_Y.y = cardTrans_Pos);
                var cardTrans_Temp_Pos_Y_3 = (skillCardRootTrans.localPosition = cardTrans_Temp_Pos_Y);


                yield return new WaitForSeconds(0.4f);

                // After the 0.4 s wait the panel takes input: skillDrag becomes true and the drag
                // threshold drops from 30 to 5, so small finger movements inside the panel count
                // as drags.
                skillDrag = true;
                detector.minDragDistance = 5;
            }
        }

        /// <summary>
        /// This is not an iterator itself. It returns the enumerator of a SkillToMapGenerator built
        /// on this instance, and the return transition happens as that enumerator is stepped, for
        /// example by StartCoroutine.
        /// </summary>
        public virtual IEnumerator SkillToMap()
        {
            return new SkillToMapGenerator(this).GetEnumerator();
        }

        /// <summary>
        /// Follows the same sequence as MapToSkill with three differences: there is no icon fade,
        /// the trophy root moves on x instead of y, and the quit button's move-in and sway clips
        /// restart along with the scroll clip.
        /// </summary>
        public virtual IEnumerator MapToTrophy()
        {
            if (mapDrag && skillDrag == false && statsDrag == false && weaponsDrag == false && trophyDrag == false && settingDrag == false && iapDrag == false && petsDrag == false)
            {
                mapDrag = false;

                dragCam.CamZoomIn();
                MainButtonOut();

                fadeBG.StopCoroutine("FadeOut");
                fadeBG.StopCoroutine("FadeIn");
                fadeBG.StartCoroutine("FadeIn");
				
                iTween.Stop(gameObject);
                iTween.ValueTo(gameObject, new Hashtable() {
											{
										"from",
										0
									},
									{
										"to",
										1
									},
									{
										"time",
										0.25f
									},
									{
										"onupdate",
										"UpdateUiAlpha"
									},
									{
										"easetype",
										iTween.EaseType.linear
									}});

                iTween.ValueTo(gameObject, new Hashtable() {
											{
										"from",
										0
									},
									{
										"to",
										1
									},
									{
										"time",
										0.25f
									},
									{
										"onupdate",
										"UpdateFontAlpha"
									},
									{
										"easetype",
										iTween.EaseType.linear
									}});

                yield return new WaitForSeconds(0.015f);

                trophyScrollAnim.Stop("Map_TrophyMoveIn");
                trophyScrollAnim.Play("Map_TrophyMoveIn");

                trophyQuitButtonAnim.Stop("Map_TrophyQuitMoveIn");
                trophyQuitButtonAnim.Play("Map_TrophyQuitMoveIn");

                trophyQuitSwayAnim.Stop("TrophyQuitSway");
                trophyQuitSwayAnim.Play("TrophyQuitSway");


                // The trophy root slides horizontally, so x is set to 0 here, and TrophyToMap
                // parks it at x 3000.
                var cardTrans_Pos = 0;
                var cardTrans_Temp_Pos_Y = trophyRootTrans.localPosition;
                var cardTrans_Temp_Pos_Y_2 = (cardTrans_Temp_Pos_Y.x = cardTrans_Pos);
                var cardTrans_Temp_Pos_Y_3 = (trophyRootTrans.localPosition = cardTrans_Temp_Pos_Y);


                yield return new WaitForSeconds(0.4f);

                trophyDrag = true;
                detector.minDragDistance = 5;
            }
        }

        /// <summary>
        /// Closes the trophy panel, and runs only while the map is inactive and trophyDrag is set.
        /// trophyDrag is cleared first so repeat calls are refused. The alpha tweens run from 1 to
        /// 0 at once, the main buttons return at 0.08 s and the background fade-out starts at 0.15
        /// s. At 0.45 s the root is parked at x 3000, mapDrag is restored and the threshold returns
        /// to 30; no map-to-panel routine can start before then.
        /// </summary>
        public virtual IEnumerator TrophyToMap()
        {
            if (mapDrag == false && trophyDrag)
            {
                trophyDrag = false;

                dragCam.CamZoomOut();

                iTween.Stop(gameObject);
                iTween.ValueTo(gameObject, new Hashtable() {
											{
										"from",
										1
									},
									{
										"to",
										0
									},
									{
										"time",
										0.25f
									},
									{
										"onupdate",
										"UpdateUiAlpha"
									},
									{
										"easetype",
										iTween.EaseType.linear
									}});

                iTween.ValueTo(gameObject, new Hashtable() {
											{
										"from",
										1
									},
									{
										"to",
										0
									},
									{
										"time",
										0.25f
									},
									{
										"onupdate",
										"UpdateFontAlpha"
									},
									{
										"easetype",
										iTween.EaseType.linear
									}});

                yield return new WaitForSeconds(0.08f);

                MainButtonIn();

                yield return new WaitForSeconds(0.07f);

                fadeBG.StopCoroutine("FadeOut");
                fadeBG.StopCoroutine("FadeIn");
                fadeBG.StartCoroutine("FadeOut");

                yield return new WaitForSeconds(0.3f);

                var cardTrans_Pos = 3000;
                var cardTrans_Temp_Pos_Y = trophyRootTrans.localPosition;
                var cardTrans_Temp_Pos_Y_2 = (cardTrans_Temp_Pos_Y.x = cardTrans_Pos);
                var cardTrans_Temp_Pos_Y_3 = (trophyRootTrans.localPosition = cardTrans_Temp_Pos_Y);

                mapDrag = true;
                detector.minDragDistance = 30;
            }
        }

        /// <summary>
        /// Works like MapToSkill, but sends TypeText0 to the stats root's GameObject before the
        /// slide, and waits 0.3 s instead of 0.4 s before setting statsDrag.
        /// </summary>
        public virtual IEnumerator MapToStats()
        {
            if (mapDrag && skillDrag == false && statsDrag == false && weaponsDrag == false && trophyDrag == false && settingDrag == false && iapDrag == false && petsDrag == false)
            {
                mapDrag = false;

                dragCam.CamZoomIn();
                MainButtonOut();

                fadeBG.StopCoroutine("FadeOut");
                fadeBG.StopCoroutine("FadeIn");
                fadeBG.StartCoroutine("FadeIn");

                iTween.Stop(gameObject);

                iTween.ValueTo(gameObject, new Hashtable() {
											{
										"from",
										0
									},
									{
										"to",
										1
									},
									{
										"time",
										0.25f
									},
									{
										"onupdate",
										"UpdateUiAlpha"
									},
									{
										"easetype",
										iTween.EaseType.linear
									}});

                IconFadeIn();

                iTween.ValueTo(gameObject, new Hashtable() {
											{
										"from",
										0
									},
									{
										"to",
										1
									},
									{
										"time",
										0.25f
									},
									{
										"onupdate",
										"UpdateFontAlpha"
									},
									{
										"easetype",
										iTween.EaseType.linear
									}});

				// SendMessage calls TypeText0 on each component of that GameObject that defines
				// it. DontRequireReceiver keeps Unity from logging an error when no component
				// does.
				statsRootAnim.gameObject.SendMessage("TypeText0", SendMessageOptions.DontRequireReceiver);

                yield return new WaitForSeconds(0.015f);

                statsRootAnim.Stop("Map_StatsMoveIn");
                statsRootAnim.Play("Map_StatsMoveIn");


                var cardTrans_Pos = 0;
                var cardTrans_Temp_Pos_Y = statsRootTrans.localPosition;
                var cardTrans_Temp_Pos_Y_2 = (cardTrans_Temp_Pos_Y.y = cardTrans_Pos);
                var cardTrans_Temp_Pos_Y_3 = (statsRootTrans.localPosition = cardTrans_Temp_Pos_Y);


                yield return new WaitForSeconds(0.3f);

                statsDrag = true;
                detector.minDragDistance = 5;
            }
        }

        /// <summary>
        /// Closes the stats panel. Both branches end with the same closing steps and differ in what
        /// comes first. When something changed, the stats are saved, the Buy sound plays and the
        /// fade-out starts 0.45 s later; otherwise Button2 plays and the fade-out starts at once.
        /// </summary>
        public virtual IEnumerator StatsToMap()
        {

            if (mapDrag == false && statsDrag)
            {
                statsDrag = false;

                // Counts as changed when any of the four points is higher than its last value, or
                // when the outfit index differs either way. For example, atkPoint 6 against
                // lastAtkPoint 5 saves. A point lower than its last value, with nothing else
                // changed, takes the plain branch and is not saved here.
                if (statsRoot.atkPoint > statsRoot.lastAtkPoint || statsRoot.defPoint > statsRoot.lastDefPoint || statsRoot.magicPoint > statsRoot.lastMagicPoint || statsRoot.dexPoint > statsRoot.lastDexPoint || statsRoot.lastOutfitIndex != statsRoot.outfitIndex)
                {
                    // SaveStats runs before SelectFade and TipNewText. The 0.45 s wait then delays
                    // the fade-out after the Buy sound starts.
                    statsRoot.SaveStats();
					
                    statsRoot.SelectFade();
                    statsRoot.TipNewText();
                    AudioController.Play("Buy");

                    yield return new WaitForSeconds(0.45f);


                    iTween.Stop(gameObject);
                    iTween.ValueTo(gameObject, new Hashtable() {
												{
											"from",
											1
										},
										{
											"to",
											0
										},
										{
											"time",
											0.25f
										},
										{
											"onupdate",
											"UpdateUiAlpha"
										},
										{
											"easetype",
											iTween.EaseType.linear
										}});

                    IconFadeOut();

                    iTween.ValueTo(gameObject, new Hashtable() {
												{
											"from",
											1
										},
										{
											"to",
											0
										},
										{
											"time",
											0.25f
										},
										{
											"onupdate",
											"UpdateFontAlpha"
										},
										{
											"easetype",
											iTween.EaseType.linear
										}});

                    dragCam.CamZoomOut();

                    yield return new WaitForSeconds(0.08f);

                    MainButtonIn();

                    yield return new WaitForSeconds(0.07f);

                    fadeBG.StopCoroutine("FadeOut");
                    fadeBG.StopCoroutine("FadeIn");
                    fadeBG.StartCoroutine("FadeOut");

                    yield return new WaitForSeconds(0.3f);

                    // Parks the stats root at local y 2000; MapToStats brings it back to y 0.
                    var cardTrans_Pos = 2000;
                    var cardTrans_Temp_Pos_Y = statsRootTrans.localPosition;
                    var cardTrans_Temp_Pos_Y_2 = (cardTrans_Temp_Pos_Y.y = cardTrans_Pos);
                    var cardTrans_Temp_Pos_Y_3 = (statsRootTrans.localPosition = cardTrans_Temp_Pos_Y);

                    mapDrag = true;
                    detector.minDragDistance = 30;
                }
                else
                {
                    // Runs the same closing steps as the branch above, without saving and without
                    // the 0.45 s delay. The whole return therefore takes 0.45 s here, against 0.9
                    // s (0.45 + 0.08 + 0.07 + 0.3) when stats are saved.
                    AudioController.Play("Button2");
                    statsRoot.SelectFade();
                    statsRoot.TipNewText();

                    iTween.Stop(gameObject);
                    iTween.ValueTo(gameObject, new Hashtable() {
												{
											"from",
											1
										},
										{
											"to",
											0
										},
										{
											"time",
											0.25f
										},
										{
											"onupdate",
											"UpdateUiAlpha"
										},
										{
											"easetype",
											iTween.EaseType.linear
										}});

                    IconFadeOut();

                    iTween.ValueTo(gameObject, new Hashtable() {
												{
											"from",
											1
										},
										{
											"to",
											0
										},
										{
											"time",
											0.25f
										},
										{
											"onupdate",
											"UpdateFontAlpha"
										},
										{
											"easetype",
											iTween.EaseType.linear
										}});

                    dragCam.CamZoomOut();

                    yield return new WaitForSeconds(0.08f);

                    MainButtonIn();

                    yield return new WaitForSeconds(0.07f);

                    fadeBG.StopCoroutine("FadeOut");
                    fadeBG.StopCoroutine("FadeIn");
                    fadeBG.StartCoroutine("FadeOut");

                    yield return new WaitForSeconds(0.3f);

                    var cardTrans_Pos = 2000;
                    var cardTrans_Temp_Pos_Y = statsRootTrans.localPosition;
                    var cardTrans_Temp_Pos_Y_2 = (cardTrans_Temp_Pos_Y.y = cardTrans_Pos);
                    var cardTrans_Temp_Pos_Y_3 = (statsRootTrans.localPosition = cardTrans_Temp_Pos_Y);

                    mapDrag = true;
                    detector.minDragDistance = 30;
                }

            }
        }

        /// <summary>
        /// Follows the same sequence as MapToSkill, with WeaponsFadeIn in place of IconFadeIn.
        /// weaponsScrollAnim plays a clip with the same name, Map_SkillMoveIn, on its own Animation
        /// component, so that component needs a clip of that name for the slide to play.
        /// </summary>
        public virtual IEnumerator MapToWeapons()
        {
            if (mapDrag && skillDrag == false && statsDrag == false && weaponsDrag == false && trophyDrag == false && settingDrag == false && iapDrag == false && petsDrag == false)
            {
                mapDrag = false;

                dragCam.CamZoomIn();
                MainButtonOut();

                fadeBG.StopCoroutine("FadeOut");
                fadeBG.StopCoroutine("FadeIn");
                fadeBG.StartCoroutine("FadeIn");
				
                iTween.Stop(gameObject);
                iTween.ValueTo(gameObject, new Hashtable
                {
											{
										"from",
										0
									},
									{
										"to",
										1
									},
									{
										"time",
										0.25f
									},
									{
										"onupdate",
										"UpdateUiAlpha"
									},
									{
										"easetype",
										iTween.EaseType.linear
									}});

                WeaponsFadeIn();

                iTween.ValueTo(gameObject, new Hashtable
                {
											{
										"from",
										0
									},
									{
										"to",
										1
									},
									{
										"time",
										0.25f
									},
									{
										"onupdate",
										"UpdateFontAlpha"
									},
									{
										"easetype",
										iTween.EaseType.linear
									}});

                yield return new WaitForSeconds(0.015f);

                weaponsScrollAnim.Stop("Map_SkillMoveIn");
                weaponsScrollAnim.Play("Map_SkillMoveIn");


                var cardTrans_Pos = 0;
                var cardTrans_Temp_Pos_Y = weaponsRootTrans.localPosition;
                var cardTrans_Temp_Pos_Y_2 = (cardTrans_Temp_Pos_Y.y = cardTrans_Pos);
                var cardTrans_Temp_Pos_Y_3 = (weaponsRootTrans.localPosition = cardTrans_Temp_Pos_Y);


                yield return new WaitForSeconds(0.4f);

                weaponsDrag = true;
                detector.minDragDistance = 5;
            }
        }

        /// <summary>
        /// Like SkillToMap, it returns the enumerator of a WeaponsOutGenerator built on this
        /// instance, and the work happens as the caller steps that enumerator.
        /// </summary>
        public virtual IEnumerator WeaponsToMap()
        {
            return new WeaponsOutGenerator(this).GetEnumerator();
        }
}

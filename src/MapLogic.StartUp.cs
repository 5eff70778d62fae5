/*
 * Drives the map screen's entry and panel transitions as coroutines on MapLogic. ShowLanguage
 * swaps the settings panel for the language panel. StartGenerator and SkillToMapGenerator are
 * enumerators whose MoveNext resumes at the step stored in _state, with Yield recording the next
 * step and a WaitForSeconds delay, and state 1 meaning finished. The routines use MapLogic's
 * mapDrag, settingDrag and skillDrag flags as gates: a transition runs only when mapDrag is false
 * and its panel flag is set. Fades go through iTween.ValueTo, which repeatedly calls UpdateUiAlpha
 * and UpdateFontAlpha on this GameObject with a value moving between 0 and 1.
 */
using System;
using System.Collections;
using UnityScript.Lang;
using PathologicalGames;

public partial class MapLogic : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Runs as a coroutine only when mapDrag is false and settingDrag is true; otherwise it ends at
    /// once and changes nothing. It fades UI and font alpha from 1 to 0 over 0.25 s and plays the
    /// settings move-out clip. After 0.3 s it brings in the language panel and fades alpha back
    /// from 0 to 1.
    /// </summary>
    public virtual IEnumerator ShowLanguage()
    {
        if (mapDrag == false && settingDrag == true)
        {
            // Cleared first so a second call during the transition fails the guard above and
            // cannot start an overlapping swap.
            settingDrag = false;

            // Stops any running tweens on this object so an earlier fade cannot keep driving
            // UpdateUiAlpha and UpdateFontAlpha against the new one.
            iTween.Stop(gameObject);
            iTween.ValueTo(gameObject, new Hashtable { { "from", 1 }, { "to", 0 }, { "time", 0.25f }, { "onupdate", "UpdateUiAlpha" }, {"easetype",iTween.EaseType.linear}});
            iTween.ValueTo(gameObject, new Hashtable { { "from", 1 }, { "to", 0 }, { "time", 0.25f }, { "onupdate", "UpdateFontAlpha" }, {"easetype",iTween.EaseType.linear}});

            // Stopping before Play rewinds the clip, so it starts from its first frame even if it
            // was already playing.
            settingAnim.Stop("Map_SettingMoveOut");
            settingAnim.Play("Map_SettingMoveOut");

            // The 0.3 s wait outlasts the 0.25 s fade, so the panel moves only after it is fully
            // transparent.
            yield return new UnityEngine.WaitForSeconds(0.3f);
            // Parks the settings root at x -3000 and keeps y and z. The one-frame yield after it
            // lets the move take effect before the new panel appears.
            settingRootTrans.localPosition = new UnityEngine.Vector3(x: ((-3000)), y: settingRootTrans.localPosition.y, z: settingRootTrans.localPosition.z);
            yield return null;

            // Set back to true only after the settings panel is parked, so the flag gates later
            // transitions again.
            settingDrag = true;

            // The language panel reuses the credits move-in and trophy quit-button clips on its
            // own Animation components.
            languageAnim.Stop("Map_CreditsMoveIn");
            languageAnim.Play("Map_CreditsMoveIn");

            languageQuitButtonAnim.Stop("Map_TrophyQuitMoveIn");
            languageQuitButtonAnim.Play("Map_TrophyQuitMoveIn");

            languageQuitSwayAnim.Stop("TrophyQuitSway");
            languageQuitSwayAnim.Play("TrophyQuitSway");

            // Places the language root at x 5 while its alpha is still 0 from the fade above.
            languageRootTrans.localPosition = new UnityEngine.Vector3(x: (5), y: languageRootTrans.localPosition.y, z: languageRootTrans.localPosition.z);

            // Uses the same stop-then-tween order as above, now fading from 0 up to 1.
            iTween.Stop(gameObject);
            iTween.ValueTo(gameObject, new Hashtable { { "from", 0 }, { "to", 1 }, { "time", 0.25f }, { "onupdate", "UpdateUiAlpha" }, {"easetype",iTween.EaseType.linear}});
            iTween.ValueTo(gameObject, new Hashtable { { "from", 0 }, { "to", 1 }, { "time", 0.25f }, { "onupdate", "UpdateFontAlpha" }, {"easetype",iTween.EaseType.linear}});
        }
    }

    public virtual void Main()
    {
    }

    /// <summary>
    /// StartGenerator runs the map entry setup: audio, screen orientation, off-screen panels, and restoring
    /// stage progress from Easy Save.
    /// </summary>
    [System.Serializable]
    internal sealed class StartGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        /// <summary>
        /// The MapLogic instance whose fields and methods the startup steps read and change; it is
        /// passed to each enumerator that GetEnumerator creates.
        /// </summary>
        internal MapLogic self;

        public StartGenerator(MapLogic self_) { self = self_; }

        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
        {
            // Each enumeration gets a fresh enumerator with its own state.
            return new StartGenerator.StartEnumerator(self);
        }
        /// <summary>
        /// Holds the startup sequence as a state machine. The first MoveNext falls past the switch
        /// and runs the setup, and later calls resume at the case stored in _state.
        /// </summary>
        [System.Serializable]
        internal sealed class StartEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            /// <summary>
            /// Saved progress per section, kept as enumerator fields so the values survive across
            /// yields. The value -1 stands for no saved key, because these fields are reset to -1
            /// before loading.
            /// </summary>
            internal int section01Done;
            internal int section02Done;
            internal int section03Done;
            internal int section04Done;
            internal int section05Done;
            internal int section06Done;
            internal int section07Done;
            internal int section08Done;
            internal int section09Done;
            internal int section10Done;
            internal MapLogic self;

            public StartEnumerator(MapLogic self_) { self = self_; }

            public override bool MoveNext()
            {
                // State 1 is finished. States 2 and 3 are the normal finish: show the main
                // buttons, wait 0.3 s, then enable dragging. States 4 and 5 repeat those two steps
                // when reached from the unlockStage path.
                switch (_state)
                {
                    // Any MoveNext after the sequence has ended returns false without repeating
                    // the setup.
                    case 1:
                        return false;
                    case 2:
                        self.MainButtonIn();
                        return Yield(3, new UnityEngine.WaitForSeconds(0.3f));
                    case 3:
                        self.mapDrag = true;
                        YieldDefault(1);
                        return false;
                    case 4:
                        self.MainButtonIn();
                        return Yield(5, new UnityEngine.WaitForSeconds(0.3f));
                    case 5:
                        self.mapDrag = true;
                        YieldDefault(1);
                        return false;
                }

                // Starts local-user authentication through Unity's Social API, with
                // CheckGameCenter receiving the result.
                UnityEngine.Social.localUser.Authenticate(self.CheckGameCenter);

                // Stops whatever music is playing before the "Map" track starts.
                AudioController.StopMusic(0.0f);
                AudioController.PlayMusic("Map", 1.0f, 0.0f, 0.0f);
                // The ambience level argument is 1.0 when sfxTrigger is 1 and 0.05 for any other
                // value. The returned handle is kept in ambSfx.
                if (self.sfxTrigger == 1)
                    self.ambSfx = AudioController.PlayAmbienceSound("MapAmb", 1.0f, 0.0f, 0.0f);
                else
                    self.ambSfx = AudioController.PlayAmbienceSound("MapAmb", 0.05f, 0.0f, 0.0f);

                // Looks up the StarEfx prefab in the "GamePool" pool once here, so other MapLogic
                // code can use starPrefab.
                self.starPrefab = PathologicalGames.PoolManager.Pools["GamePool"].prefabs["StarEfx"];
                UnityEngine.Application.targetFrameRate = 60;

                // Autorotation is allowed, but the four flags below limit it to the two landscape
                // orientations.
                UnityEngine.Screen.orientation = UnityEngine.ScreenOrientation.AutoRotation;

                UnityEngine.Screen.autorotateToLandscapeLeft = true;
                UnityEngine.Screen.autorotateToLandscapeRight = true;
                UnityEngine.Screen.autorotateToPortrait = false;
                UnityEngine.Screen.autorotateToPortraitUpsideDown = false;

                // Moves the skill card panel, the level info panel and each level group to y 2000
                // and leaves x and z alone. SkillToMapGenerator parks the skill panel the same
                // way.
                self.skillCardRootTrans.localPosition = new UnityEngine.Vector3(x: (self.skillCardRootTrans.localPosition.x), y: (2000), z: (self.skillCardRootTrans.localPosition.z));
                self.levelInfoRootTrans.localPosition = new UnityEngine.Vector3(x: (self.levelInfoRootTrans.localPosition.x), y: (2000), z: (self.levelInfoRootTrans.localPosition.z));

                self.levelGroup01Trans.localPosition = new UnityEngine.Vector3(x: (self.levelGroup01Trans.localPosition.x), y: (2000), z: (self.levelGroup01Trans.localPosition.z));
                self.levelGroup02Trans.localPosition = new UnityEngine.Vector3(x: (self.levelGroup02Trans.localPosition.x), y: (2000), z: (self.levelGroup02Trans.localPosition.z));
                self.levelGroup03Trans.localPosition = new UnityEngine.Vector3(x: (self.levelGroup03Trans.localPosition.x), y: (2000), z: (self.levelGroup03Trans.localPosition.z));
                self.levelGroup04Trans.localPosition = new UnityEngine.Vector3(x: (self.levelGroup04Trans.localPosition.x), y: (2000), z: (self.levelGroup04Trans.localPosition.z));
                self.levelGroup05Trans.localPosition = new UnityEngine.Vector3(x: (self.levelGroup05Trans.localPosition.x), y: (2000), z: (self.levelGroup05Trans.localPosition.z));
                self.levelGroup06Trans.localPosition = new UnityEngine.Vector3(x: (self.levelGroup06Trans.localPosition.x), y: (2000), z: (self.levelGroup06Trans.localPosition.z));
                self.levelGroup07Trans.localPosition = new UnityEngine.Vector3(x: (self.levelGroup07Trans.localPosition.x), y: (2000), z: (self.levelGroup07Trans.localPosition.z));
                self.levelGroup08Trans.localPosition = new UnityEngine.Vector3(x: (self.levelGroup08Trans.localPosition.x), y: (2000), z: (self.levelGroup08Trans.localPosition.z));
                self.levelGroup09Trans.localPosition = new UnityEngine.Vector3(x: (self.levelGroup09Trans.localPosition.x), y: (2000), z: (self.levelGroup09Trans.localPosition.z));
                self.levelGroup10Trans.localPosition = new UnityEngine.Vector3(x: (self.levelGroup10Trans.localPosition.x), y: (2000), z: (self.levelGroup10Trans.localPosition.z));
                self.levelGroup11Trans.localPosition = new UnityEngine.Vector3(x: (self.levelGroup11Trans.localPosition.x), y: (2000), z: (self.levelGroup11Trans.localPosition.z));
                self.levelGroup1001Trans.localPosition = new UnityEngine.Vector3(x: (self.levelGroup1001Trans.localPosition.x), y: (2000), z: (self.levelGroup1001Trans.localPosition.z));
                self.levelGroup1002Trans.localPosition = new UnityEngine.Vector3(x: (self.levelGroup1002Trans.localPosition.x), y: (2000), z: (self.levelGroup1002Trans.localPosition.z));
                self.levelGroup1003Trans.localPosition = new UnityEngine.Vector3(x: (self.levelGroup1003Trans.localPosition.x), y: (2000), z: (self.levelGroup1003Trans.localPosition.z));
                self.levelGroup1004Trans.localPosition = new UnityEngine.Vector3(x: (self.levelGroup1004Trans.localPosition.x), y: (2000), z: (self.levelGroup1004Trans.localPosition.z));

                // The main buttons are taken out here and brought back by MainButtonIn in state 2
                // or 4.
                self.MainButtonOut();

                // Reset before loading so that a section with no saved key reads -1.
                section01Done = -1;
                section02Done = -1;
                section03Done = -1;
                section04Done = -1;
                section05Done = -1;
                section06Done = -1;
                section07Done = -1;
                section08Done = -1;
                section09Done = -1;
                section10Done = -1;

                // When unlockStage is set, saved progress is not loaded, no stage buttons are
                // hidden and no flag routine runs. After 0.6 s the sequence goes to states 4 and
                // 5, which only show the main buttons and enable dragging.
                if (self.unlockStage == true)
                    return Yield(4, new UnityEngine.WaitForSeconds(0.6f));

                // A key is loaded only when it exists, so a fresh save leaves the section at -1.
                if (ES2.Exists("Section01Done") == true) section01Done = ES2.Load<int>("Section01Done");
                if (ES2.Exists("Section02Done") == true) section02Done = ES2.Load<int>("Section02Done");
                if (ES2.Exists("Section03Done") == true) section03Done = ES2.Load<int>("Section03Done");
                if (ES2.Exists("Section04Done") == true) section04Done = ES2.Load<int>("Section04Done");
                if (ES2.Exists("Section05Done") == true) section05Done = ES2.Load<int>("Section05Done");
                if (ES2.Exists("Section06Done") == true) section06Done = ES2.Load<int>("Section06Done");
                if (ES2.Exists("Section07Done") == true) section07Done = ES2.Load<int>("Section07Done");
                if (ES2.Exists("Section08Done") == true) section08Done = ES2.Load<int>("Section08Done");
                if (ES2.Exists("Section09Done") == true) section09Done = ES2.Load<int>("Section09Done");
                if (ES2.Exists("Section10Done") == true) section10Done = ES2.Load<int>("Section10Done");
                // Section 11 is stored on MapLogic as s11 instead of in this enumerator, and it is
                // not reset to -1 here.
                if (ES2.Exists("Section11Done") == true) self.s11 = ES2.Load<int>("Section11Done");


                // A button is hidden when the section before it reads -1 or 1; any other saved
                // value leaves it shown. For example, with Section01Done saved as 2 and
                // Section02Done missing, stage button 02 stays visible while buttons 03 and 1001
                // are hidden.
                if (section01Done == -1 || section01Done == 1) self.stageButton02Trans.gameObject.SendMessage("Hide", UnityEngine.SendMessageOptions.DontRequireReceiver);

                if (section02Done == -1 || section02Done == 1)
                {
                    self.stageButton03Trans.gameObject.SendMessage("Hide", UnityEngine.SendMessageOptions.DontRequireReceiver);
                    self.stageButton1001Trans.gameObject.SendMessage("Hide", UnityEngine.SendMessageOptions.DontRequireReceiver);
                }

                // Section 03 gates two buttons, 04 and 08. Sections 02, 05 and 09 also each hide
                // two buttons.
                if (section03Done == -1 || section03Done == 1)
                {
                    self.stageButton04Trans.gameObject.SendMessage("Hide", UnityEngine.SendMessageOptions.DontRequireReceiver);
                    self.stageButton08Trans.gameObject.SendMessage("Hide", UnityEngine.SendMessageOptions.DontRequireReceiver);
                }

                if (section04Done == -1 || section04Done == 1) self.stageButton05Trans.gameObject.SendMessage("Hide", UnityEngine.SendMessageOptions.DontRequireReceiver);

                if (section05Done == -1 || section05Done == 1)
                {
                    self.stageButton06Trans.gameObject.SendMessage("Hide", UnityEngine.SendMessageOptions.DontRequireReceiver);
                    self.stageButton1002Trans.gameObject.SendMessage("Hide", UnityEngine.SendMessageOptions.DontRequireReceiver);
                }

                if (section06Done == -1 || section06Done == 1) self.stageButton07Trans.gameObject.SendMessage("Hide", UnityEngine.SendMessageOptions.DontRequireReceiver);

                if (section07Done == -1 || section07Done == 1) self.stageButton1003Trans.gameObject.SendMessage("Hide", UnityEngine.SendMessageOptions.DontRequireReceiver);

                if (section08Done == -1 || section08Done == 1) self.stageButton09Trans.gameObject.SendMessage("Hide", UnityEngine.SendMessageOptions.DontRequireReceiver);

                if (section09Done == -1 || section09Done == 1)
                {
                    self.stageButton10Trans.gameObject.SendMessage("Hide", UnityEngine.SendMessageOptions.DontRequireReceiver);
                    self.stageButton1004Trans.gameObject.SendMessage("Hide", UnityEngine.SendMessageOptions.DontRequireReceiver);
                }

                if (section10Done == -1 || section10Done == 1) self.stageButton11Trans.gameObject.SendMessage("Hide", UnityEngine.SendMessageOptions.DontRequireReceiver);

                // Runs after the hiding above and before any flag routine starts.
                self.CheckLegendTrophy();

                // Only the first section whose value is 1 starts its routine, checked in order
                // from 01 to 10 and then s11. For example, Section01Done 2 and Section02Done 1
                // start NewFlag03 alone, even if later sections are also 1.
                if (section01Done == 1)
                    self.StartCoroutine(self.NewFlag02());
                else if (section02Done == 1)
                    self.StartCoroutine(self.NewFlag03());
                else if (section03Done == 1)
                    self.StartCoroutine(self.NewFlag04());
                else if (section04Done == 1)
                    self.StartCoroutine(self.NewFlag05());
                else if (section05Done == 1)
                    self.StartCoroutine(self.NewFlag06());
                else if (section06Done == 1)
                    self.StartCoroutine(self.NewFlag07());
                else if (section07Done == 1)
                    self.StartCoroutine(self.NewFlag08());
                else if (section08Done == 1)
                    self.StartCoroutine(self.NewFlag09());
                else if (section09Done == 1)
                    self.StartCoroutine(self.NewFlag10());
                else if (section10Done == 1)
                    self.StartCoroutine(self.NewFlag11());
                else if (self.s11 == 1)
                    self.StartCoroutine(self.TheEnd());
                else
                    return Yield(2, new UnityEngine.WaitForSeconds(0.6f));

                // When a flag or end routine was started, the sequence ends here without calling
                // MainButtonIn or setting mapDrag.
                YieldDefault(1);
                return false;
            }
        }
    }

    /// <summary>
    /// SkillToMapGenerator closes the skill-card panel and is the reverse of MapToSkillGenerator.
    /// </summary>
    [System.Serializable]
    internal sealed class SkillToMapGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        /// <summary>
        /// The instance whose skill panel, camera, fade background and cards this sequence works
        /// on.
        /// </summary>
        internal MapLogic self;

        public SkillToMapGenerator(MapLogic self_) { self = self_; }

        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
        {
            return new SkillToMapGenerator.SkillToMapEnumerator(self);
        }
        [System.Serializable]
        internal sealed class SkillToMapEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            internal MapLogic self;

            public SkillToMapEnumerator(MapLogic self_) { self = self_; }

            /// <summary>
            /// First it fades out and zooms the camera out, then waits 0.08 s. Next it shows the
            /// main buttons and waits 0.07 s. Then it restarts the background FadeOut and waits 0.3
            /// s. Last it resets the cards, parks the panel and re-enables dragging, about 0.45 s
            /// in all.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    // Finished state; any further call returns false.
                    case 1:
                        return false;
                    case 2:
                        self.MainButtonIn();
                        return Yield(3, new UnityEngine.WaitForSeconds(0.07f));
                    // Both fade coroutines are stopped by name before FadeOut starts, so neither
                    // an earlier FadeIn nor a FadeOut already running keeps going.
                    case 3:
                        self.fadeBG.StopCoroutine("FadeOut");
                        self.fadeBG.StopCoroutine("FadeIn");
                        self.fadeBG.StartCoroutine("FadeOut");

                        return Yield(4, new UnityEngine.WaitForSeconds(0.3f));
                    // Resets the colour of each element of cards; an empty array skips the loop.
                    case 4:
                        for (int cardIndex = 0; cardIndex < self.cards.Length; cardIndex++)
                            self.cards[cardIndex].ResetColor();
                        self.skillCardRootTrans.localPosition = new UnityEngine.Vector3(x: (self.skillCardRootTrans.localPosition.x), y: (2000), z: (self.skillCardRootTrans.localPosition.z));

                        self.mapDrag = true;
                        // Sets the detector's minimum drag distance to 30 as dragging on the map
                        // resumes.
                        self.detector.minDragDistance = 30;
                        YieldDefault(1);
                        return false;
                }

                // The close runs only when the map is not being dragged and the skill panel flag
                // is set. Otherwise the sequence ends at once with nothing changed.
                if (self.mapDrag == false && self.skillDrag == true)
                {
                    // Cleared so a second close cannot start while this one is in progress. This
                    // sequence does not set it back to true.
                    self.skillDrag = false;
                    self.dragCam.CamZoomOut();

                    // Stops earlier tweens before the two fades to 0 start; IconFadeOut runs
                    // between them.
                    iTween.Stop(self.gameObject);
                    iTween.ValueTo(self.gameObject, new Hashtable { { "from", 1 }, { "to", 0 }, { "time", 0.25f }, { "onupdate", "UpdateUiAlpha" }, {"easetype",iTween.EaseType.linear}});
                    self.IconFadeOut();
                    iTween.ValueTo(self.gameObject, new Hashtable { { "from", 1 }, { "to", 0 }, { "time", 0.25f }, { "onupdate", "UpdateFontAlpha" }, {"easetype",iTween.EaseType.linear}});

                    return Yield(2, new UnityEngine.WaitForSeconds(0.08f));
                }

                YieldDefault(1);
                return false;
            }
        }
    }
}

/*
 * Runs a boss head: its two health bars, eye states, tentacle entrance sequences and a repeating
 * laser attack. Each frame Update refreshes the bars, counts toward the next eye wink and the next
 * laser, and, while a laser root animation plays, sphere-casts at a fixed interval to send damage
 * messages. The Laser coroutine shares the glow sprite, four pooled marker instances and the
 * looping audio handle with StopLaser and HideLaser, which cut it short and reset that state.
 * Start looks up the "Player" tagged object and the "GamePool" pool, so both must exist when it
 * runs.
 */
using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class SeaMonsterHeadCtrl : MonoBehaviour
{
    private Animation thisAnim;
    private Transform playerTrans;
    public Renderer eyelidRender;
    public Renderer eyeballRender;
    public Renderer sightRender;
    public Renderer eye02Render;
    public Renderer eye03Render;
    public Renderer eye03TearsRender;
    public Animation eyeAnim;
    public Animation tentAnim01;
    public Animation tentAnim02;
    public Animation tentAnim03;
    public Animation tentAnim04;
    public Animation tentRootAnimL;
    public Animation tentRootAnimR;
    public Animation tentAnimL;
    public Animation tentAnimR;
    public SeaMonsterJointCtrl jointCtrl01;
    public SeaMonsterJointCtrl jointCtrl02;
    public SeaMonsterJointCtrl jointCtrl03;
    public SeaMonsterJointCtrl jointCtrl04;
    public Renderer tent01BaseRender;
    public Renderer tent01TipRender;
    public Renderer tent02BaseRender;
    public Renderer tent02TipRender;
    public Renderer tent03BaseRender;
    public Renderer tent03TipRender;
    public Renderer tent04BaseRender;
    public Renderer tent04TipRender;
    public Renderer tentL_Render;
    public Renderer tentR_Render;
    public tk2dSprite eyeGlowSprite;
    public Renderer eyeGlowRender;
    public Transform laserTrans;
    public Animation laserRootAnim;
    public Animation laserAnim;

    /// <summary>
    /// Gates WinkEye in Update; Laser clears it while the eye glows and sets it again at the end.
    /// </summary>
    public bool canWinkEye;

    /// <summary>
    /// Seconds since the last wink. It is compared against winkTimeInterval, which Start sets to 5
    /// and WinkEye then redraws from 5 to 9.
    /// </summary>
    private float winkTime;

    private float winkTimeInterval;

    public bool canLaser;

    private float laserTime;
    /// <summary>
    /// The first laser fires 15 seconds after canLaser turns true, and each later one 40 to 49
    /// seconds after the previous one.
    /// </summary>
    private float laserTimeInterval = 15;

    private Transform tentTargetPrefab;

    /// <summary>
    /// Pooled markers held only during the laser charge. They are set to null after despawning so
    /// that StopLaser skips them.
    /// </summary>
    private Transform tentTargetInstance01;

    private Transform tentTargetInstance02;

    private Transform tentTargetInstance03;

    private Transform tentTargetInstance04;

    /// <summary>
    /// Inspector value that Start copies into both hp and maxHp.
    /// </summary>
    public int hpSet;

    public int hp;

    public int maxHp;

    /// <summary>
    /// The last hp written to hpBar01, so the ratio is recomputed only when hp changes.
    /// </summary>
    public int oldHp;

    public tk2dUIProgressBar hpBar01;

    public tk2dUIProgressBar hpBar02;

    /// <summary>
    /// False for 0.35 s after each hit, which holds the trailing bar still before it catches up.
    /// </summary>
    private bool canHp02 = true;

    private bool canSfx;

    private float sfxTime;

    /// <summary>
    /// Starts at 0, so the first roar plays on the first frame after PlayWave. After that it is 4
    /// to 7 seconds.
    /// </summary>
    private float sfxTimeItv;

    /// <summary>
    /// Handle to the looping laser sound. Every laser exit path fades it out over 3 s and clears
    /// it.
    /// </summary>
    private AudioObject laserSfx;

    private RaycastHit[] hits;

    private RaycastHit hit;

    public float atkRange;

    public float atkDist;

    /// <summary>
    /// -1 sets every bit, so by default the cast hits all layers.
    /// </summary>
    public LayerMask hitMask = -1;

    /// <summary>
    /// Advances only while Laser01 or Laser02 is playing.
    /// </summary>
    private float laserCastTime;

    /// <summary>
    /// Seconds between damage casts. For example, 0.1 gives about ten casts per second of beam.
    /// </summary>
    public float laserCastTimeInterval;

    /// <summary>
    /// hpBar01 jumps straight to the health ratio, while hpBar02 eases down behind it to show
    /// recent damage.
    /// </summary>
    public virtual void HpBarCtrl ()
    {
        if (hp != oldHp) {
            // Multiplying by 1f makes the division floating point, so hp 150 of maxHp 200 gives
            // 0.75 instead of integer 0.
            hpBar01.Value = hp * 1f / maxHp;
            oldHp = hp;
        }
        // The Lerp target sits 0.003 below hpBar01 so hpBar02 actually passes it and the > test
        // ends the easing, instead of creeping toward it forever. At 60 fps the step factor is
        // about 0.09 per frame.
        if (hpBar02.Value > hpBar01.Value && canHp02)
            hpBar02.Value = Mathf.Lerp (hpBar02.Value, hpBar01.Value - 0.003f, Time.deltaTime * 5.5f);
    }

    public virtual System.Collections.IEnumerator YieldHp ()
    {
        canHp02 = false;
        yield return new WaitForSeconds (0.35f);
        canHp02 = true;
    }

    /// <summary>
    /// YieldHp is stopped and restarted by name on every hit, so a burst of hits keeps the trailing
    /// bar frozen until 0.35 s after the last one.
    /// </summary>
    public virtual void Damage (int dmg)
    {
        hp -= dmg;
        StopCoroutine ("YieldHp");
        StartCoroutine ("YieldHp");
    }

    public virtual void Awake ()
    {
        thisAnim = (Animation)GetComponent (typeof(Animation));
    }

    public virtual void Start ()
    {
        playerTrans = (Transform)GameObject.FindWithTag ("Player").GetComponent (typeof(Transform));
        tentTargetPrefab = PathologicalGames.PoolManager.Pools ["GamePool"].prefabs ["TentTarget"];
        // Slows all four main tentacle idles to 70% speed.
        tentAnim01 ["Idle"].speed = 0.7f;
        tentAnim02 ["Idle"].speed = 0.7f;
        tentAnim03 ["Idle"].speed = 0.7f;
        tentAnim04 ["Idle"].speed = 0.7f;
        winkTimeInterval = 5;
        // The head starts with the normal eye, winking enabled and every tentacle hidden until a
        // show sequence enables them.
        ShowEye ();
        canWinkEye = true;
        HideTent ();
        hp = hpSet;
        maxHp = hp;
    }

    public virtual void Update ()
    {
        HpBarCtrl ();
        if (canWinkEye)
            WinkEye ();
        if (canLaser) {
            laserTime += Time.deltaTime;
            if (laserTime >= laserTimeInterval) {
                laserTime = 0;
                // The int overload excludes the upper bound, giving 40 to 49 seconds.
                laserTimeInterval = Random.Range (40, 50);
                StartCoroutine ("Laser");
            }
        }
        // Damage casting follows the animation state, not canLaser, so it runs exactly as long as
        // a beam animation plays.
        if (laserRootAnim.IsPlaying ("Laser01") || laserRootAnim.IsPlaying ("Laser02")) {
            laserCastTime += Time.deltaTime;
            if (laserCastTime >= laserCastTimeInterval) {
                laserCastTime = 0;
                LaserCast ();
            }
        }
        if (canSfx)
            Sfx ();
    }

    public virtual void Sfx ()
    {
        sfxTime += Time.deltaTime;
        if (sfxTime >= sfxTimeItv) {
            sfxTime = 0;
            AudioController.Play ("BossAttackR");
            // Int overload, so the next roar comes 4 to 7 seconds later.
            sfxTimeItv = Random.Range (4, 8);
        }
    }

    /// <summary>
    /// Timeline: the glow fades in over 1 s, markers show for a 2.5 s charge, the beam runs 17.33
    /// s, then the glow and beam fade. The eye and the HeadWave animation return about 21.83 s
    /// after the start.
    /// </summary>
    public virtual System.Collections.IEnumerator Laser ()
    {
        thisAnim.Stop ("HeadWave");
        canWinkEye = false;
        eyeGlowRender.enabled = true;
        Color c = eyeGlowSprite.color;
        float num = c.a = 0;
        eyeGlowSprite.color = c;
        // Stops any running glow tween first, so two tweens never drive UpdateGlowAlpha at once.
        iTween.Stop (gameObject);
        Hash args = new Hash ();
        args.Add ("from", 0);
        args.Add ("to", 1);
        args.Add ("time", 1);
        // iTween calls UpdateGlowAlpha on this object by name each frame with the tweened value
        // from 0 to 1.
        args.Add ("onupdate", "UpdateGlowAlpha");
        args.Add ("easetype", iTween.EaseType.linear);
        iTween.ValueTo (gameObject, (Hashtable)args);
        // The four markers share x and y, and their z steps from 0 to -0.6 in 0.2 increments.
        tentTargetInstance01 = PathologicalGames.PoolManager.Pools ["GamePool"].Spawn (tentTargetPrefab, new Vector3 (0.8826f, 0.194f, 0), Quaternion.Euler (90, 0, 0));
        tentTargetInstance01.localScale = new Vector3 (0.139f, 0.087f, 0.139f);
        tentTargetInstance02 = PathologicalGames.PoolManager.Pools ["GamePool"].Spawn (tentTargetPrefab, new Vector3 (0.8826f, 0.194f, -0.2f), Quaternion.Euler (90, 0, 0));
        tentTargetInstance02.localScale = new Vector3 (0.139f, 0.087f, 0.139f);
        tentTargetInstance03 = PathologicalGames.PoolManager.Pools ["GamePool"].Spawn (tentTargetPrefab, new Vector3 (0.8826f, 0.194f, -0.4f), Quaternion.Euler (90, 0, 0));
        tentTargetInstance03.localScale = new Vector3 (0.139f, 0.087f, 0.139f);
        tentTargetInstance04 = PathologicalGames.PoolManager.Pools ["GamePool"].Spawn (tentTargetPrefab, new Vector3 (0.8826f, 0.194f, -0.6f), Quaternion.Euler (90, 0, 0));
        tentTargetInstance04.localScale = new Vector3 (0.139f, 0.087f, 0.139f);
        AudioController.Play ("LaserCharge");
        yield return new WaitForSeconds (2.5f);
        if (tentTargetInstance01 != null)
            PathologicalGames.PoolManager.Pools ["GamePool"].Despawn (tentTargetInstance01);
        tentTargetInstance01 = null;
        if (tentTargetInstance02 != null)
            PathologicalGames.PoolManager.Pools ["GamePool"].Despawn (tentTargetInstance02);
        tentTargetInstance02 = null;
        if (tentTargetInstance03 != null)
            PathologicalGames.PoolManager.Pools ["GamePool"].Despawn (tentTargetInstance03);
        tentTargetInstance03 = null;
        if (tentTargetInstance04 != null)
            PathologicalGames.PoolManager.Pools ["GamePool"].Despawn (tentTargetInstance04);
        tentTargetInstance04 = null;
        // The beam object is enabled only after the charge markers are returned to the pool.
        laserTrans.gameObject.SetActiveRecursively (true);
        laserAnim.Stop ("LaserFade");
        laserAnim.Play ("LaserShake");
        // Laser02 plays when the player's x is at least 0.884 and Laser01 otherwise. Either one
        // starts LaserCast ticking in Update.
        if (playerTrans.position.x >= 0.884f) {
            laserRootAnim.Play ("Laser02");
        } else {
            laserRootAnim.Play ("Laser01");
        }
        AudioController.Play ("LaserBlast");
        laserSfx = AudioController.Play ("LaserLoop");
        yield return new WaitForSeconds (17.33f);
        iTween.Stop (gameObject);
        Hash args2 = new Hash ();
        args2.Add ("from", 1);
        args2.Add ("to", 0);
        args2.Add ("time", 1);
        args2.Add ("onupdate", "UpdateGlowAlpha");
        args2.Add ("easetype", iTween.EaseType.linear);
        iTween.ValueTo (gameObject, (Hashtable)args2);
        laserAnim.Stop ("LaserShake");
        laserAnim.Play ("LaserFade");
        if (laserSfx != null)
            laserSfx.FadeOut (3);
        laserSfx = null;
        // 0.66 s plus 0.34 s matches the 1 s fade-out tween, so the glow renderer turns off once
        // its alpha has reached zero.
        yield return new WaitForSeconds (0.66f);
        laserTrans.gameObject.SetActiveRecursively (false);
        yield return new WaitForSeconds (0.34f);
        eyeGlowRender.enabled = false;
        Color c2 = eyeGlowSprite.color;
        c2.a = 0;
        eyeGlowSprite.color = c2;
        canWinkEye = true;
        thisAnim.Play ("HeadWave");
        yield break;
    }

    public virtual void LaserCast ()
    {
        // Sweeps a sphere of radius atkRange from the laser along its negative forward axis for
        // atkDist and collects every collider hit.
        hits = Physics.SphereCastAll (laserTrans.position, atkRange, -laserTrans.forward, atkDist, hitMask.value);
        for (int i = 0; i < hits.Length; i++) {
            hit = hits [i];
            // The range 1 to 3 yields 1 or 2, so each collider gets the L or R message with even
            // odds and a damage amount from 3 to 6.
            int num = Random.Range (1, 3);
            if (num == 1) {
            	// DontRequireReceiver lets colliders without a matching method be skipped
            	// silently.
            	hit.collider.SendMessage ("ProcessHpCutterL", Random.Range (3, 7), SendMessageOptions.DontRequireReceiver);
            } else {
            	hit.collider.SendMessage ("ProcessHpCutterR", Random.Range (3, 7), SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// Stops the beam and glow and resets laserCastTime so the next beam starts its cast timer from
    /// zero. Unlike StopLaser, it leaves the glow tween and any markers as they are.
    /// </summary>
    public virtual void HideLaser ()
    {
        StopCoroutine ("Laser");
        laserRootAnim.Stop ("Laser01");
        laserRootAnim.Stop ("Laser02");
        laserCastTime = 0;
        if (laserSfx != null)
            laserSfx.FadeOut (3);
        laserSfx = null;
        laserTrans.gameObject.SetActiveRecursively (false);
        eyeGlowRender.enabled = false;
        Color c = eyeGlowSprite.color;
        float num = c.a = 0;
        eyeGlowSprite.color = c;
    }

    /// <summary>
    /// Color is a struct, so the alpha is changed on a copy that is then assigned back to the
    /// sprite.
    /// </summary>
    public virtual void UpdateGlowAlpha (float a)
    {
        float a3 = a;
        Color c = eyeGlowSprite.color;
        float num = c.a = a3;
        eyeGlowSprite.color = c;
    }

    /// <summary>
    /// Counts frame time and plays the wink once the interval passes, then draws a new interval
    /// from 5 to 9 seconds.
    /// </summary>
    public virtual void WinkEye ()
    {
        winkTime += Time.deltaTime;
        if (winkTime >= winkTimeInterval) {
            eyeAnim.Play ("WinkEye");
            winkTime = 0;
            winkTimeInterval = Random.Range (5, 10);
        }
    }

    /// <summary>
    /// ShowEye, ShowEye02 and ShowEye03 each enable only their own eye renderers and turn the
    /// others off, so just one eye state shows at a time.
    /// </summary>
    public virtual void ShowEye ()
    {
        eyelidRender.enabled = true;
        eyeballRender.enabled = true;
        sightRender.enabled = true;
        eye02Render.enabled = false;
        eye03Render.enabled = false;
        eye03TearsRender.enabled = false;
    }

    public virtual void ShowEye02 ()
    {
        eyelidRender.enabled = false;
        eyeballRender.enabled = false;
        sightRender.enabled = false;
        eye02Render.enabled = true;
        eye03Render.enabled = false;
        eye03TearsRender.enabled = false;
    }

    public virtual void ShowEye03 ()
    {
        eyelidRender.enabled = false;
        eyeballRender.enabled = false;
        sightRender.enabled = false;
        eye02Render.enabled = false;
        eye03Render.enabled = true;
        eye03TearsRender.enabled = true;
    }

    /// <summary>
    /// Full cancel of the laser at any stage: it stops the coroutine and glow tween, silences the
    /// loop and hides the beam and glow.
    /// </summary>
    public virtual void StopLaser ()
    {
        StopCoroutine ("Laser");
        iTween.Stop (gameObject);
        laserRootAnim.Stop ("Laser01");
        laserRootAnim.Stop ("Laser02");
        if (laserSfx != null)
            laserSfx.FadeOut (3);
        laserSfx = null;
        laserTrans.gameObject.SetActiveRecursively (false);
        eyeGlowRender.enabled = false;
        Color c = eyeGlowSprite.color;
        float num = c.a = 0;
        eyeGlowSprite.color = c;
        // Only active markers are despawned, so an instance already returned to the pool, which is
        // inactive, is not despawned a second time.
        if (tentTargetInstance01 != null && tentTargetInstance01.gameObject.active) {
            PathologicalGames.PoolManager.Pools ["GamePool"].Despawn (tentTargetInstance01);
            tentTargetInstance01 = null;
        }
        if (tentTargetInstance02 != null && tentTargetInstance02.gameObject.active) {
            PathologicalGames.PoolManager.Pools ["GamePool"].Despawn (tentTargetInstance02);
            tentTargetInstance02 = null;
        }
        if (tentTargetInstance03 != null && tentTargetInstance03.gameObject.active) {
            PathologicalGames.PoolManager.Pools ["GamePool"].Despawn (tentTargetInstance03);
            tentTargetInstance03 = null;
        }
        if (tentTargetInstance04 != null && tentTargetInstance04.gameObject.active) {
            PathologicalGames.PoolManager.Pools ["GamePool"].Despawn (tentTargetInstance04);
            tentTargetInstance04 = null;
        }
    }

    /// <summary>
    /// Starts the head sway and enables the periodic roar in Sfx.
    /// </summary>
    public virtual void PlayWave ()
    {
        thisAnim.Play ("HeadWave");
        canSfx = true;
    }

    /// <summary>
    /// Turns off all ten tentacle renderers so the tentacles appear only when the show coroutines
    /// enable them.
    /// </summary>
    public virtual void HideTent ()
    {
        tent01BaseRender.enabled = false;
        tent01TipRender.enabled = false;
        tent02BaseRender.enabled = false;
        tent02TipRender.enabled = false;
        tent03BaseRender.enabled = false;
        tent03TipRender.enabled = false;
        tent04BaseRender.enabled = false;
        tent04TipRender.enabled = false;
        tentL_Render.enabled = false;
        tentR_Render.enabled = false;
    }

    /// <summary>
    /// The side tentacle plays its Show clip, then cross-fades into Idle02 over 0.3 s after 3
    /// seconds.
    /// </summary>
    public virtual IEnumerator ShowTentL ()
    {
        tentAnimL.Play ("Show");
        tentL_Render.enabled = true;
        yield return new WaitForSeconds (3);
        tentAnimL.CrossFade ("Idle02", 0.3f);
        yield break;
    }

    /// <summary>
    /// Mirrors ShowTentL, starting 0.5 s later so the two sides do not appear at the same moment.
    /// </summary>
    public virtual IEnumerator ShowTentR ()
    {
        yield return new WaitForSeconds (0.5f);
        tentAnimR.Play ("Show");
        tentR_Render.enabled = true;
        yield return new WaitForSeconds (3);
        tentAnimR.CrossFade ("Idle02", 0.3f);
        yield break;
    }

    /// <summary>
    /// Each animation starts before its renderer is enabled, so the tentacle is already moving on
    /// its first visible frame.
    /// </summary>
    public virtual IEnumerator PlayTest ()
    {
        tentAnim01.Play ("Idle");
        yield return new WaitForSeconds (0.5f);
        tent01BaseRender.enabled = true;
        tent01TipRender.enabled = true;
        tentAnim02.Play ("Idle");
        yield return new WaitForSeconds (0.3f);
        tentRootAnimL.Play ("Tent02MoveInL");
        yield return new WaitForSeconds (0.2f);
        tent02BaseRender.enabled = true;
        tent02TipRender.enabled = true;
    }

    /// <summary>
    /// Mirror of PlayTest for tentacles 3 and 4, offset by 0.3 s.
    /// </summary>
    public virtual IEnumerator PlayTest02 ()
    {
        yield return new WaitForSeconds (0.3f);
        tentAnim03.Play ("Idle");
        yield return new WaitForSeconds (0.4f);
        tent03BaseRender.enabled = true;
        tent03TipRender.enabled = true;
        tentAnim04.Play ("Idle");
        yield return new WaitForSeconds (0.2f);
        tentRootAnimR.Play ("Tent02MoveInR");
        yield return new WaitForSeconds (0.2f);
        tent04BaseRender.enabled = true;
        tent04TipRender.enabled = true;
    }

    /// <summary>
    /// Timeline: side tentacles at 0 s, the four main tentacles at 1.5 s, then the roar at 2.0 s.
    /// </summary>
    public virtual IEnumerator ShowTent ()
    {
        AudioController.Play ("Wave2");
        StartCoroutine (ShowTentL ());
        StartCoroutine (ShowTentR ());
        yield return new WaitForSeconds (1.5f);
        StartCoroutine (PlayTest ());
        StartCoroutine (PlayTest02 ());
        yield return new WaitForSeconds (0.5f);
        AudioController.Play ("CutRoar");
    }

    /// <summary>
    /// Starts the same four sequences as ShowTent at once, with no stagger and no audio.
    /// </summary>
    public virtual void ShowTestTent ()
    {
        StartCoroutine (ShowTentL ());
        StartCoroutine (ShowTentR ());
        StartCoroutine (PlayTest ());
        StartCoroutine (PlayTest02 ());
    }

    /// <summary>
    /// Forwards AiTrue to all four joint controllers.
    /// </summary>
    public virtual void AiTrue ()
    {
        jointCtrl01.AiTrue ();
        jointCtrl02.AiTrue ();
        jointCtrl03.AiTrue ();
        jointCtrl04.AiTrue ();
    }

    public virtual void Main ()
    {
    }
}

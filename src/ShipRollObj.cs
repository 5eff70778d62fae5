/*
 * Drives a pooled object that slides left or right at a random speed, while optional bounce and
 * roll animations play and sounds follow its motion. When the pool spawns it, OnSpawned caches the
 * transform and finds scene markers by name. After one second, Update may despawn the object once
 * it passes beyond the wave spawn markers. Outside code picks a look with a SpriteN method and
 * starts motion with MoveL/MoveR (as coroutines) or with the Bounce and BounceRoll variants, which
 * set the shared direction and speed that Update reads each frame. Each frame Update also
 * sphere-casts ahead to send hit messages, and for bouncing motions it plays a landing sound.
 * OnDespawned clears the per-spawn sound flags and returns the animated transforms to their rest
 * pose.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Ship rolling/floating object MonoBehaviour
/// </summary>
[Serializable]
public class ShipRollObj : MonoBehaviour
{
    /// <summary>
    /// Filled in by OnSpawned; Update and Cast dereference it, so they need OnSpawned to have run
    /// first.
    /// </summary>
    private Transform thisTrans;
    private Transform boundaryLeft;
    private Transform boundaryRight;
    
    /// <summary>
    /// Scene markers found by name in OnSpawned; Update despawns the object once its x is more than
    /// 0.3 outside the span between them.
    /// </summary>
    private Transform waveSpawnL;
    private Transform waveSpawnR;
    
    /// <summary>
    /// When obj is set, MoveL/MoveR and OnDespawned stop and reset the bounce and roll animations.
    /// When enemy is set, MoveL/MoveR choose a random facing and play a delayed cry.
    /// </summary>
    public bool obj = false;
    public bool enemy = false;
    
    public Transform enemyAnimTrans;    
    
    public Animation bounceAnim;    
    public Transform bounceAnimTrans;    
    
    public Animation rollAnim;
    public Transform rollAnimTrans;
    
    public tk2dSprite sprite;
    
    public Transform spriteTrans;    
    
    public Transform shadowTrans;
    
    public LayerMask hitMask;
    
    /// <summary>
    /// Inclusive float range that every movement method draws moveSpeed from; Update multiplies it
    /// by Time.deltaTime, so it is in units per second.
    /// </summary>
    public float moveSpeedMin;
    public float moveSpeedMax;
    private float moveSpeed;
    
    /// <summary>
    /// Stays false for one second after OnSpawned, so a freshly spawned object outside the markers
    /// is not despawned at once. Update clears it before despawning, so the despawn call is made
    /// once.
    /// </summary>
    private bool canDespawn = false;
    /// <summary>
    /// True moves toward +x, false toward -x; every movement method sets it.
    /// </summary>
    private bool dir = false;
    
    private RaycastHit[] hits;
    private RaycastHit hit;
    private int atk = 5;
    /// <summary>
    /// dropSfx turns on the DropSfx check in Update and is set only by the Bounce and BounceRoll
    /// methods. dropMetalSfx picks the metal sound and is set only by Sprite8. OnDespawned clears
    /// both.
    /// </summary>
    private bool dropSfx = false;
    private bool dropMetalSfx = false;
    /// <summary>
    /// Handle to the slide sound that MoveL/MoveR start, kept so OnDespawned can fade it out.
    /// </summary>
    private AudioObject slideSfx;
    
    public Transform sfxTrans;    
    /// <summary>
    /// Arms the landing sound. DropSfx clears it when the sound plays and sets it again once
    /// sfxTrans rises back above the threshold.
    /// </summary>
    private bool sfxTrigger = true;

    public virtual void Awake()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (dir == true)
        {
            // Translate works in local space by default, so the direction of travel follows the
            // object's rotation.
            thisTrans.Translate(Vector3.right * Time.deltaTime * moveSpeed);
        }
        else
        {
            thisTrans.Translate(-Vector3.right * Time.deltaTime * moveSpeed);
        }
        
        if (canDespawn == true)
        {
            // Example: with waveSpawnL at x = -3, the object is despawned once its x is -3.3 or
            // less.
            if (thisTrans.position.x <= waveSpawnL.position.x - 0.3f || thisTrans.position.x >= waveSpawnR.position.x + 0.3f)
            {
                canDespawn = false;
                // Hands the transform back to the GamePool pool instead of destroying it, so
                // fields carry over to the next spawn unless OnDespawned or OnSpawned reset them.
                PathologicalGames.PoolManager.Pools["GamePool"].Despawn(thisTrans);
            }
        }
        
        Cast();
        
        if (dropSfx == true)
        {
            DropSfx();
        }
    }

    /// <summary>
    /// Sweeps a small sphere in the direction of travel and messages each collider on hitMask that
    /// the cast returns. The sphere starts 0.08 behind the center and 0.06 below it, with radius
    /// 0.05 and a 0.12 sweep, so it reaches about 0.09 past the center in x. The cast runs every
    /// frame, so a collider that stays in range gets the messages on each frame.
    /// </summary>
    public virtual void Cast()
    {
        if (dir == true)
        {
            hits = Physics.SphereCastAll(thisTrans.position + new Vector3(-0.08f, -0.06f, 0), 0.05f, Vector3.right, 0.12f, hitMask.value);
            for (var i = 0; i < hits.Length; i++)
            {
                hit = hits[i];
                // Layer 10 colliders get only the one-sided hp message. Colliders on every other
                // layer are flipped first and then get the throw-hit message. Moving right sends
                // the L variants.
                if (hit.collider.gameObject.layer == 10)
                {
                    hit.collider.SendMessage("ProcessHpOnceL", UnityEngine.Random.Range((atk + 1), (atk - 1)), SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    hit.collider.SendMessage("FlipL", SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("ProcessHpThrowHit", UnityEngine.Random.Range((atk + 1), (atk - 1)), SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        else
        {
            // Mirror of the rightward cast: the start offset and sweep direction are flipped, and
            // the R variants are sent.
            hits = Physics.SphereCastAll(thisTrans.position + new Vector3(0.08f, -0.06f, 0), 0.05f, -Vector3.right, 0.12f, hitMask.value);
            for (var i = 0; i < hits.Length; i++)
            {
                hit = hits[i];
                if (hit.collider.gameObject.layer == 10)
                {
                    hit.collider.SendMessage("ProcessHpOnceR", UnityEngine.Random.Range((atk + 1), (atk - 1)), SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    hit.collider.SendMessage("FlipR", SendMessageOptions.DontRequireReceiver);
                    hit.collider.SendMessage("ProcessHpThrowHit", UnityEngine.Random.Range((atk + 1), (atk - 1)), SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }

    /// <summary>
    /// Must be started with StartCoroutine; called as a plain method, the iterator never runs. For
    /// an enemy, the slide sound starts only after the 1.5 second wait and the cry.
    /// </summary>
    public virtual IEnumerator MoveL()
    {
        dir = false;
        
        moveSpeed = UnityEngine.Random.Range(moveSpeedMin, moveSpeedMax);
        
        if (obj == true)
        {
            // Stopping the clips and resetting the animated transforms to their rest pose keeps a
            // reused object from sliding with a leftover bounce or roll.
            bounceAnim.Stop("Bounce01");
            bounceAnim.Stop("Bounce02");
            rollAnim.Stop("RollL");
            rollAnim.Stop("RollR");
            
            bounceAnimTrans.localPosition = new Vector3(0, -0.033f, -0.023f);
            rollAnimTrans.rotation = Quaternion.Euler(35, 0, 0);
            
            RandomScale();
        }
        
        if (enemy == true)
        {            
            // Range(1, 3) on ints excludes 3, so n is 1 or 2 with equal chance. The sign of the x
            // scale mirrors the enemy art.
            var n = UnityEngine.Random.Range(1, 3);
            if (n == 1)
            {
                var xValue = 0.000992f;
                var newEnemyScale = enemyAnimTrans.localScale;
                newEnemyScale.x = xValue;
                enemyAnimTrans.localScale = newEnemyScale;
            }
            else
            {
                var xValue = -0.000992f;
                var newEnemyScale = enemyAnimTrans.localScale;
                newEnemyScale.x = xValue;
                enemyAnimTrans.localScale = newEnemyScale;
            }
            
            yield return new WaitForSeconds(1.5f);
            
            AudioController.Play("EnemyCry");
        }
        
        slideSfx = AudioController.Play("Slide");
    }

    /// <summary>
    /// Same as MoveL, but moving toward +x.
    /// </summary>
    public virtual IEnumerator MoveR()
    {
        dir = true;
        
        moveSpeed = UnityEngine.Random.Range(moveSpeedMin, moveSpeedMax);

        if (obj == true)
        {
            bounceAnim.Stop("Bounce01");
            bounceAnim.Stop("Bounce02");
            rollAnim.Stop("RollL");
            rollAnim.Stop("RollR");
            
            bounceAnimTrans.localPosition = new Vector3(0, -0.033f, -0.023f);
            rollAnimTrans.rotation = Quaternion.Euler(35, 0, 0);
            
            RandomScale();
        }

        if (enemy == true)
        {
            var n = UnityEngine.Random.Range(1, 3);
            if (n == 1)
            {
                var xValue = 0.000992f;
                var newEnemyScale = enemyAnimTrans.localScale;
                newEnemyScale.x = xValue;
                enemyAnimTrans.localScale = newEnemyScale;
            }
            else
            {
                var xValue = -0.000992f;
                var newEnemyScale = enemyAnimTrans.localScale;
                newEnemyScale.x = xValue;
                enemyAnimTrans.localScale = newEnemyScale;
            }
            
            yield return new WaitForSeconds(1.5f);
            
            AudioController.Play("EnemyCry");
        }
        
        slideSfx = AudioController.Play("Slide");
    }

    /// <summary>
    /// Plain method, unlike MoveL, so it takes effect at once. It picks one of two bounce clips at
    /// random, rolls to match the direction, mirrors the sprite at random and enables landing
    /// sounds.
    /// </summary>
    public virtual void BounceRollL()
    {
        dir = false;
        
        moveSpeed = UnityEngine.Random.Range(moveSpeedMin, moveSpeedMax);
        
        var n = UnityEngine.Random.Range(1, 3);
        if (n == 1)
        {
            Bounce01();
        }
        else
        {
            Bounce02();
        }
        
        RollL();
        RandomScale();
        
        dropSfx = true;
    }

    public virtual void BounceRollR()
    {
        dir = true;
        
        moveSpeed = UnityEngine.Random.Range(moveSpeedMin, moveSpeedMax);
        
        var n = UnityEngine.Random.Range(1, 3);
        if (n == 1)
        {
            Bounce01();
        }
        else
        {
            Bounce02();
        }
        
        RollR();
        RandomScale();
        
        dropSfx = true;
    }

    /// <summary>
    /// Bounce without rolling. The roll clips are stopped and the roll transform goes back to its
    /// 35 degree rest tilt, so an earlier roll does not leave the object rotated.
    /// </summary>
    public virtual void BounceL()
    {
        dir = false;
        
        moveSpeed = UnityEngine.Random.Range(moveSpeedMin, moveSpeedMax);
        
        var n = UnityEngine.Random.Range(1, 3);
        if (n == 1)
        {
            Bounce01();
        }
        else
        {
            Bounce02();
        }
        
        rollAnim.Stop("RollL");
        rollAnim.Stop("RollR");
        
        rollAnimTrans.rotation = Quaternion.Euler(35, 0, 0);
        
        RandomScale();
        
        dropSfx = true;
    }

    public virtual void BounceR()
    {
        dir = true;
        
        moveSpeed = UnityEngine.Random.Range(moveSpeedMin, moveSpeedMax);
        
        var n = UnityEngine.Random.Range(1, 3);
        if (n == 1)
        {
            Bounce01();
        }
        else
        {
            Bounce02();
        }
        
        rollAnim.Stop("RollL");
        rollAnim.Stop("RollR");

        rollAnimTrans.rotation = Quaternion.Euler(35, 0, 0);

        RandomScale();
        
        dropSfx = true;
    }

    /// <summary>
    /// Both bounce clips are stopped first so only one plays; the chosen clip's speed is drawn from
    /// 1 to 1.1.
    /// </summary>
    public virtual void Bounce01()
    {
        bounceAnim.Stop("Bounce01");
        bounceAnim.Stop("Bounce02");
        bounceAnim["Bounce01"].speed = UnityEngine.Random.Range(1f, 1.1f);
        bounceAnim.Play("Bounce01");
    }

    public virtual void Bounce02()
    {
        bounceAnim.Stop("Bounce01");
        bounceAnim.Stop("Bounce02");
        bounceAnim["Bounce02"].speed = UnityEngine.Random.Range(1f, 1.1f);
        bounceAnim.Play("Bounce02");
    }

    /// <summary>
    /// Roll speed is drawn from 0.9 to 1.2. Both roll clips are stopped first so a change of
    /// direction starts from one clip only.
    /// </summary>
    public virtual void RollL()
    {
        rollAnim.Stop("RollL");
        rollAnim.Stop("RollR");
        rollAnim["RollL"].speed = UnityEngine.Random.Range(0.9f, 1.2f);
        rollAnim.Play("RollL");
    }

    public virtual void RollR()
    {
        rollAnim.Stop("RollL");
        rollAnim.Stop("RollR");
        rollAnim["RollR"].speed = UnityEngine.Random.Range(0.9f, 1.2f);
        rollAnim.Play("RollR");
    }

    /// <summary>
    /// Gives the sprite's x scale a random sign at the same magnitude; y and z keep their values.
    /// </summary>
    public virtual void RandomScale()
    {
        var n = UnityEngine.Random.Range(1, 3);
        if (n == 1)
        {
            var xValue = 0.09953238f;
            var newSpriteScale = spriteTrans.localScale;
            newSpriteScale.x = xValue;
            spriteTrans.localScale = newSpriteScale;
        }
        else
        {
            var xValue = -0.09953238f;
            var newSpriteScale = spriteTrans.localScale;
            newSpriteScale.x = xValue;
            spriteTrans.localScale = newSpriteScale;
        }
    }

    /// <summary>
    /// Edge-triggered landing sound driven by the height of sfxTrans. The sound plays once when
    /// local y reaches -0.03 or below and rearms when y goes back above it. Example: y goes 0, then
    /// -0.04 (plays), -0.05 (silent), -0.01 (rearms), -0.035 (plays again).
    /// </summary>
    public virtual void DropSfx()
    {
        if (sfxTrigger == true)
        {
            if (sfxTrans.localPosition.y <= -0.03f)
            {
                if (dropMetalSfx == true)
                {
                    AudioController.Play("DropMetal");
                }
                else
                {
                    AudioController.Play("Drop");
                }
                sfxTrigger = false;
            }
        }
        else
        {
            if (sfxTrans.localPosition.y > -0.03f)
            {
                sfxTrigger = true;
            }
        }
    }

    /// <summary>
    /// Each SpriteN method swaps the tk2d sprite by name and fits the shadow's position and scale
    /// to that art; the shadow's y offset is the same in all of them.
    /// </summary>
    public virtual void Sprite1()
    {
        sprite.spriteId = sprite.GetSpriteIdByName("RollObj01");
        shadowTrans.localPosition = new Vector3(0, -0.103f, -0.011f);
        shadowTrans.localScale = new Vector3(2.574f, 3.144f, 2.279f);
    }

    public virtual void Sprite2()
    {
        sprite.spriteId = sprite.GetSpriteIdByName("RollObj02");
        shadowTrans.localPosition = new Vector3(0, -0.103f, -0.018f);
        shadowTrans.localScale = new Vector3(1.33f, 2.205f, 1.519f);
    }

    public virtual void Sprite3()
    {
        sprite.spriteId = sprite.GetSpriteIdByName("RollObj03");
        shadowTrans.localPosition = new Vector3(0, -0.103f, 0.028f);
        shadowTrans.localScale = new Vector3(1.684f, 4.068f, 2.881f);
    }

    public virtual void Sprite4()
    {
        sprite.spriteId = sprite.GetSpriteIdByName("RollObj04");
        shadowTrans.localPosition = new Vector3(0, -0.103f, 0.004f);
        shadowTrans.localScale = new Vector3(2.149f, 3.73f, 4.765f);
    }

    public virtual void Sprite5()
    {
        sprite.spriteId = sprite.GetSpriteIdByName("RollObj05");
        shadowTrans.localPosition = new Vector3(0, -0.103f, 0.012f);
        shadowTrans.localScale = new Vector3(2.31f, 3.127f, 4.765f);
    }

    public virtual void Sprite6()
    {
        sprite.spriteId = sprite.GetSpriteIdByName("RollObj06");
        shadowTrans.localPosition = new Vector3(0, -0.103f, -0.01f);
        shadowTrans.localScale = new Vector3(1.272f, 1.966f, 2.997f);
    }

    public virtual void Sprite7()
    {
        sprite.spriteId = sprite.GetSpriteIdByName("RollObj07");
        shadowTrans.localPosition = new Vector3(0, -0.103f, -0.01f);
        shadowTrans.localScale = new Vector3(1.272f, 1.966f, 2.997f);
    }

    public virtual void Sprite8()
    {
        sprite.spriteId = sprite.GetSpriteIdByName("RollObj08");
        shadowTrans.localPosition = new Vector3(0, -0.103f, -0.018f);
        shadowTrans.localScale = new Vector3(1.175f, 1.461f, 2.997f);
        
        // The only sprite that selects the metal landing sound; the flag lasts until OnDespawned
        // clears it.
        dropMetalSfx = true;
    }

    public virtual void Sprite9()
    {
        sprite.spriteId = sprite.GetSpriteIdByName("RollObj09");
        shadowTrans.localPosition = new Vector3(0, -0.103f, -0.021f);
        shadowTrans.localScale = new Vector3(0.949f, 0.949f, 0.949f);
    }

    public virtual void Sprite10()
    {
        sprite.spriteId = sprite.GetSpriteIdByName("RollObj10");
        shadowTrans.localPosition = new Vector3(0, -0.103f, -0.011f);
        shadowTrans.localScale = new Vector3(1.214f, 1.491f, 3.656f);
    }

    public virtual void Sprite11()
    {
        sprite.spriteId = sprite.GetSpriteIdByName("RollObj11");
        shadowTrans.localPosition = new Vector3(0, -0.103f, -0.011f);
        shadowTrans.localScale = new Vector3(1.214f, 1.491f, 3.656f);
    }

    public virtual void Sprite12()
    {
        sprite.spriteId = sprite.GetSpriteIdByName("RollObj12");
        shadowTrans.localPosition = new Vector3(0, -0.103f, -0.011f);
        shadowTrans.localScale = new Vector3(1.214f, 1.491f, 3.656f);
    }

    public virtual void Sprite13()
    {
        sprite.spriteId = sprite.GetSpriteIdByName("RollObj13");
        shadowTrans.localPosition = new Vector3(0, -0.103f, -0.011f);
        shadowTrans.localScale = new Vector3(1.214f, 1.491f, 3.656f);
    }

    public virtual void Sprite14()
    {
        sprite.spriteId = sprite.GetSpriteIdByName("RollObj14");
        shadowTrans.localPosition = new Vector3(0, -0.103f, -0.011f);
        shadowTrans.localScale = new Vector3(1.214f, 1.491f, 3.656f);
    }

    /// <summary>
    /// References are looked up only while null, so the name lookups run on the first spawn of each
    /// pooled instance and are reused afterwards. The four named markers must be present and active
    /// in the scene, because GameObject.Find finds only active objects and its result is used
    /// directly.
    /// </summary>
    public virtual IEnumerator OnSpawned()
    {
        if (thisTrans == null)
        {
            thisTrans = GetComponent(typeof(Transform)) as Transform;
        }
        
        if (boundaryLeft == null)
        {
            var boundary = GameObject.Find("BoundryLeft") as GameObject;
            boundaryLeft = boundary.GetComponent(typeof(Transform)) as Transform;
        }

        if (boundaryRight == null)
        {
            var boundary = GameObject.Find("BoundryRight") as GameObject;
            boundaryRight = boundary.GetComponent(typeof(Transform)) as Transform;
        }
        
        if (waveSpawnL == null)
        {
            var boundary = GameObject.Find("WaveSpawn_L") as GameObject;
            waveSpawnL = boundary.GetComponent(typeof(Transform)) as Transform;
        }

        if (waveSpawnR == null)
        {
            var boundary = GameObject.Find("WaveSpawn_R") as GameObject;
            waveSpawnR = boundary.GetComponent(typeof(Transform)) as Transform;
        }

        // One-second grace period before Update may despawn the object; see canDespawn.
        yield return new WaitForSeconds(1);
        
        canDespawn = true;
    }

    /// <summary>
    /// Resets per-spawn state for the next use: sound flags off, slide sound faded over 2 seconds
    /// and released, and for object variants the animations stopped and set to rest pose.
    /// moveSpeed, dir and the sprite are left for the next movement and sprite calls to overwrite.
    /// </summary>
    public virtual void OnDespawned()
    {
        dropSfx = false;
        dropMetalSfx = false;
        
        if (slideSfx != null)
        {
            slideSfx.FadeOut(2f);
        }
        
        slideSfx = null;
        
        if (obj == true)
        {
            bounceAnim.Stop("Bounce01");
            bounceAnim.Stop("Bounce02");
            rollAnim.Stop("RollL");
            rollAnim.Stop("RollR");
            
            bounceAnimTrans.localPosition = new Vector3(0, -0.033f, -0.023f);
            rollAnimTrans.rotation = Quaternion.Euler(35, 0, 0);
        }
    }
}

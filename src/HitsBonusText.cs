/*
 * Drives a pooled floating bonus-text label. On spawn it looks up the tagged GameLogic, claims the
 * first free of four slots in its hitBonus array and sets the text's alpha to 0.705. It then
 * despawns itself after 3.25 seconds, or sooner if it rises past a height limit. Text sets the
 * string and plays the animation, and Upward nudges the label up. Despawning frees the slot, so
 * later spawns can reuse it.
 */
using System;
using System.Collections;
using PathologicalGames;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[Serializable]
public class HitsBonusText : MonoBehaviour
{
    public GameObject textObj;
    private tk2dTextMesh text;
    private Animation textAnim;
    private Transform thisTrans;
    private GameLogic gl;

    public virtual void Awake()
    {
        text = (tk2dTextMesh)textObj.GetComponent(typeof(tk2dTextMesh));
        textAnim = (Animation)textObj.GetComponent(typeof(Animation));
        thisTrans = (Transform)GetComponent(typeof(Transform));
    }

    public virtual void Start()
    {}

    public virtual void Update()
    {
        // Any label risen above 3.87 goes back to the pool; the fade below starts lower, at 3.73,
        // so it has some time to run first.
        if (thisTrans.transform.position.y > 3.87f)
        {
            PoolManager.Pools["PublicPool"].Despawn(thisTrans);
        }

        if (thisTrans.transform.position.y > 3.73f)
        {
            // Alpha falls by one unit per second, so from the spawn alpha of 0.705 it reaches zero
            // in about 0.7 seconds.
            float a = text.color.a - Time.deltaTime * 1;
            Color c = text.color;
            c.a = a;
            text.color = c;
        }
    }

    public virtual IEnumerator OnSpawned()
    {
        // The reference is cleared on despawn, so each reuse from the pool looks GameLogic up
        // again.
        if (gl == null)
        {
            gl = (GameLogic)GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic));
        }

        ArrayAdd();
        float a = 0.705f;
        Color c = text.color;
        c.a = a;
        text.color = c;
        // Despawns after 3.25 seconds even if the label never reaches the height limit.
        yield return new WaitForSeconds(3.25f);
        PoolManager.Pools["PublicPool"].Despawn(thisTrans);
    }

    public virtual void OnDespawned()
    {
        // Must run before gl is cleared, because ArrayRemove reads gl.hitBonus.
        ArrayRemove();
        gl = null;
    }

    public virtual void OnDestroy()
    {
        gl = null;
    }

    public virtual void ArrayAdd()
    {
        // Fills the first empty slot of 0 to 3. If all four are taken, this label is not recorded
        // at all.
        if (gl.hitBonus[0] == null)
        {
            gl.hitBonus[0] = this;
        }
        else
        {
            if (gl.hitBonus[1] == null)
            {
                gl.hitBonus[1] = this;
            }
            else
            {
                if (gl.hitBonus[2] == null)
                {
                    gl.hitBonus[2] = this;
                }
                else
                {
                    if (gl.hitBonus[3] == null)
                    {
                        gl.hitBonus[3] = this;
                    }
                }
            }
        }
    }

    public virtual void ArrayRemove()
    {
        // Clears only the first slot holding this instance; a label that was never recorded
        // changes nothing.
        if (gl.hitBonus[0] == this)
        {
            gl.hitBonus[0] = null;
        }
        else
        {
            if (gl.hitBonus[1] == this)
            {
                gl.hitBonus[1] = null;
            }
            else
            {
                if (gl.hitBonus[2] == this)
                {
                    gl.hitBonus[2] = null;
                }
                else
                {
                    if (gl.hitBonus[3] == this)
                    {
                        gl.hitBonus[3] = null;
                    }
                }
            }
        }
    }

    public virtual void Upward()
    {
        // Each call raises the label by 0.14 world units, moving it toward the 3.73 fade and 3.87
        // despawn heights.
        float a = thisTrans.position.y + 0.14f;
        Vector3 v = thisTrans.position;
        v.y = a;
        thisTrans.position = v;
    }

    public virtual void Text(string bonusText)
    {
        text.text = bonusText;
        textAnim.Play("BonusText");
    }

    public virtual void Main()
    {}
}

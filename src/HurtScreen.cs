/*
 * Stretches a pooled hurt overlay to fit the screen's aspect ratio. On each spawn it looks up the
 * tagged GameLogic and sets only the x of its local scale from GameLogic's screenRatio string.
 * Wider ratios get larger values, from 1.578482 for "4/3" up to 2.552498 for "19.5/9". A ratio
 * string not listed leaves the scale as it was.
 */
using System;
using PathologicalGames;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[Serializable]
public class HurtScreen : MonoBehaviour
{
    private Transform thisTrans;
    private GameLogic gl;

    public virtual void Awake()
    {
        thisTrans = (Transform)GetComponent(typeof(Transform));
    }

    public virtual void Start()
    {}

    public virtual void Update()
    {}

    public virtual void OnSpawned()
    {
        if (gl == null)
        {
            // gl is nulled on despawn, so this lookup runs again each time the object is reused
            // from the pool.
            gl = (GameLogic)GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic));
        }

        // Matching uses exact string equality, so the ratio must be written exactly as "3/2",
        // "4/3", "16/9" or "19.5/9".
        if (gl.screenRatio == "3/2")
        {
            float a = 1.762638f;
            Vector3 v = thisTrans.localScale;
            v.x = a;
            thisTrans.localScale = v;
        }
        else
        {
            if (gl.screenRatio == "4/3")
            {
                float a = 1.578482f;
                Vector3 v = thisTrans.localScale;
                v.x = a;
                thisTrans.localScale = v;
            }
            else
            {
                if (gl.screenRatio == "16/9")
                {
                    float a = 2.104643f;
                    Vector3 v = thisTrans.localScale;
                    v.x = a;
                    thisTrans.localScale = v;
                }
                else
                {
                    if (gl.screenRatio == "19.5/9")
                    {
                        float a = 2.552498f;
                        Vector3 v = thisTrans.localScale;
                        v.x = a;
                        thisTrans.localScale = v;
                    }
                }
            }
        }
    }

    public virtual void OnDespawned()
    {
        gl = null;
    }

    public virtual void OnDestroy()
    {
        gl = null;
    }

    public virtual void Main()
    {}
}

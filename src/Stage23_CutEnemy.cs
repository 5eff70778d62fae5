/*
 * Drives a cutscene enemy's bone animations and sounds through public methods, each stopping the
 * current clip before playing the next, and mirrors the enemy horizontally through its X scale.
 */
using UnityEngine;
using SmoothMoves;

[System.Serializable]
public class Stage23_CutEnemy : MonoBehaviour
{
    public BoneAnimation enemyAnim;
    public Transform enemyTrans;
    public Stage23_CutEnemy() : base() { }

    public virtual void Awake()
    {
    }

    public virtual void Start()
    {
        // Set once at start, so every later RunAway plays at one and a half times normal speed.
        enemyAnim["RunAway"].speed = 1.5f;
    }

    public virtual void Update()
    {
    }

    public virtual void ScareCut()
    {
        enemyAnim.Stop();
        enemyAnim.Play("ScareCut");
        AudioController.Play("CutMarvel");
    }

    public virtual void ScareMoveCut()
    {
        enemyAnim.Stop();
        enemyAnim.Play("ScareMoveCut");
    }

    public virtual void RunAway()
    {
        enemyAnim.Stop();
        enemyAnim.Play("RunAway");
        AudioController.Play("CutCry");
    }

    public virtual void FlipL()
    {
        Vector3 scale = enemyTrans.localScale;
        // X is set to exactly -1 rather than negated, so repeated calls keep facing left.
        scale.x = -1;
        enemyTrans.localScale = scale;
    }

    public virtual void FlipR()
    {
        Vector3 scale = enemyTrans.localScale;
        scale.x = 1;
        enemyTrans.localScale = scale;
    }
}

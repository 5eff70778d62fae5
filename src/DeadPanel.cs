/*
 * Death panel whose Check calls the relive button's Check and then plays the animation that shows
 * the button; canTap is set true on wake but is not read here.
 */
using System;
using UnityEngine;

[Serializable]
public class DeadPanel : MonoBehaviour
{
    private Animation thisAnim;
    public bool canTap;
    public ReliveButton reliveButton;

    public virtual void OnDestroy()
    {
        thisAnim = null;
        reliveButton = null;
    }

    public virtual void Awake()
    {
        thisAnim = (Animation)GetComponent(typeof(Animation));
        canTap = true;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Check()
    {
        reliveButton.Check();
        thisAnim.Play("DeadPanel_ShowButton");
    }
}

/*
 * Starts the laser trap sound once the object tagged Player comes within sfxDist along the x axis,
 * and stops it when the player moves farther away. Awake caches this transform and Start finds the
 * player, and Update depends on both.
 */
using System;
[System.Serializable]
public class LaserTrapSfx : UnityEngine.MonoBehaviour
{
        private UnityEngine.Transform thisTrans;
        private UnityEngine.Transform playerTrans;
        /// <summary>
        /// Set while the sound counts as playing, so Play is not called again on every frame the
        /// player stays in range.
        /// </summary>
        private bool sfx;
        private AudioObject laserSfx;
        public float sfxDist;

        public virtual void Awake()
        {
                this.thisTrans = ((UnityEngine.Transform)(this.GetComponent(typeof(UnityEngine.Transform))));
        }
        public virtual void Start()
        {
                this.playerTrans = ((UnityEngine.Transform)(UnityEngine.GameObject.FindWithTag("Player").GetComponent(typeof(UnityEngine.Transform))));
        }
        public virtual void Update()
        {
                // Vertical distance is ignored, and the bound is inclusive: with sfxDist 3, a gap
                // of exactly 3 still counts as in range.
                if (UnityEngine.Mathf.Abs(this.thisTrans.position.x - this.playerTrans.position.x) <= this.sfxDist)
                {
                        if (!this.sfx)
                        {
                                if (this.laserSfx == null)
                                {
                                        this.laserSfx = AudioController.Play("LaserTrap");
                                }
                                this.sfx = true;
                        }
                }
                else
                {
                        if (this.sfx && this.laserSfx != null)
                        {
                                this.laserSfx.Stop();
                                this.laserSfx = null;
                                this.sfx = false;
                        }
                }
        }
        public virtual void Main()
        {
        }
}

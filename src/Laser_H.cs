/*
 * Moves a laser back and forth along its local x axis between two marker transforms, and damages
 * whatever its short downward sphere cast touches. Update reverses direction at each end and runs
 * the cast, then LateUpdate applies that frame's movement. Hits are reported by messages to the
 * struck object and to the object tagged GameLogic, both found in Start.
 */
using System;
[System.Serializable]
public class Laser_H : UnityEngine.MonoBehaviour
{
        public float dir;
        public float speed;
        public UnityEngine.Transform pointL;
        public UnityEngine.Transform pointR;
        private UnityEngine.Transform thisTrans;
        private UnityEngine.Transform targetTrans;
        /// <summary>
        /// Each flag allows one reversal at its end, and reaching the other end re-arms it, so the
        /// laser does not flip again on every frame it stays past a marker.
        /// </summary>
        private bool l = true;
        private bool r = true;
        private UnityEngine.GameObject gl;
        private UnityEngine.RaycastHit hit;
        /// <summary>
        /// -1 sets every bit, so by default the cast tests all layers.
        /// </summary>
        public UnityEngine.LayerMask hitMask = -1;

        public virtual void Start()
        {
                this.thisTrans = ((UnityEngine.Transform)(this.GetComponent(typeof(UnityEngine.Transform))));
                this.targetTrans = ((UnityEngine.Transform)(UnityEngine.GameObject.FindWithTag("Player").GetComponent(typeof(UnityEngine.Transform))));
                this.gl = UnityEngine.GameObject.FindWithTag("GameLogic");
        }
        public virtual void Update()
        {
                if (this.thisTrans.position.x >= this.pointR.position.x && this.r)
                {
                        this.dir = -this.dir;
                        this.r = false;
                        this.l = true;
                }
                if (this.thisTrans.position.x <= this.pointL.position.x && this.l)
                {
                        this.dir = -this.dir;
                        this.l = false;
                        this.r = true;
                }
                this.Cast();
        }
        public virtual void LateUpdate()
        {
                // dir gives the sign and the step per unit of speed: with dir 1, speed 2 and a
                // 0.02 s frame, the laser moves 0.04 units.
                this.thisTrans.Translate(new UnityEngine.Vector3(this.dir, 0, 0) * UnityEngine.Time.deltaTime * this.speed, UnityEngine.Space.Self);
        }
        public virtual void Cast()
        {
                UnityEngine.Vector3 rayDir = this.thisTrans.TransformDirection(-UnityEngine.Vector3.up);
                // The sphere has radius 0.05, starts 0.01 left of the laser and travels at most 1
                // unit along its local down direction.
                if (UnityEngine.Physics.SphereCast(this.thisTrans.position + new UnityEngine.Vector3(-0.01f, 0, 0), 0.05f, rayDir, out this.hit, 1, this.hitMask.value))
                {
                        // No damage is dealt while the player is above the laser.
                        if (!(this.targetTrans.position.y > this.thisTrans.position.y))
                        {
                                this.hit.collider.gameObject.SendMessage("BarrierModeFalse", UnityEngine.SendMessageOptions.DontRequireReceiver);
                                // The side message depends on where the hit point lies relative to
                                // the struck object's origin. Random.Range with ints excludes the
                                // upper bound, so the damage is 3, 4 or 5.
                                if (this.hit.point.x >= this.hit.transform.position.x)
                                {
                                        this.hit.collider.gameObject.SendMessage("ProcessHpHardR", UnityEngine.Random.Range(3, 6), UnityEngine.SendMessageOptions.DontRequireReceiver);
                                        this.gl.SendMessage("LaserTrophyFalse", UnityEngine.SendMessageOptions.DontRequireReceiver);
                                }
                                else
                                {
                                        if (this.hit.point.x < this.hit.transform.position.x)
                                        {
                                                this.hit.collider.gameObject.SendMessage("ProcessHpHardL", UnityEngine.Random.Range(3, 6), UnityEngine.SendMessageOptions.DontRequireReceiver);
                                                this.gl.SendMessage("LaserTrophyFalse", UnityEngine.SendMessageOptions.DontRequireReceiver);
                                        }
                                }
                        }
                }
        }
        public virtual void Main()
        {
        }
}

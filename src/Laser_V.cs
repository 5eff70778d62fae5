/*
 * Moves a laser up and down between two marker transforms, tilting it as it goes, and damages what
 * its short downward sphere cast touches. Update reverses direction at each end and runs the cast.
 * LateUpdate then moves the laser, sets its y rotation from its height and draws a debug line.
 * Hits send one point of damage to the struck object and notify the object tagged GameLogic.
 */
using System;
[System.Serializable]
public class Laser_V : UnityEngine.MonoBehaviour
{
        public float dir;
        public float speed;
        public UnityEngine.Transform pointUp;
        public UnityEngine.Transform pointDown;
        private UnityEngine.Transform thisTrans;
        private UnityEngine.Transform targetTrans;
        /// <summary>
        /// As in the horizontal laser, each flag allows one reversal per end, so the direction does
        /// not flip on every frame the laser stays past a marker.
        /// </summary>
        private bool up = true;
        private bool down = true;
        private UnityEngine.GameObject gl;
        private UnityEngine.RaycastHit hit;
        public UnityEngine.LayerMask hitMask = -1;

        public virtual void Start()
        {
                this.thisTrans = ((UnityEngine.Transform)(this.GetComponent(typeof(UnityEngine.Transform))));
                this.targetTrans = ((UnityEngine.Transform)(UnityEngine.GameObject.FindWithTag("Player").GetComponent(typeof(UnityEngine.Transform))));
                this.gl = UnityEngine.GameObject.FindWithTag("GameLogic");
        }
        public virtual void Update()
        {
                if (this.thisTrans.position.y >= this.pointUp.position.y && this.up)
                {
                        this.dir = -this.dir;
                        this.up = false;
                        this.down = true;
                }
                if (this.thisTrans.position.y <= this.pointDown.position.y && this.down)
                {
                        this.dir = -this.dir;
                        this.down = false;
                        this.up = true;
                }
                this.Cast();
        }
        public virtual void LateUpdate()
        {
                // Movement is along local y, scaled by dir, speed and the frame time.
                this.thisTrans.Translate(new UnityEngine.Vector3(0, this.dir, 0) * UnityEngine.Time.deltaTime * this.speed, UnityEngine.Space.Self);
                // The y angle is linear in height: 60 degrees at pointUp and 55 at pointDown. For
                // example, with pointUp at 2 and pointDown at 0, the slope is 2.5, and at height 1
                // the angle is 2.5 + (60 - 5) = 57.5.
                float slope = 5 / (this.pointUp.position.y - this.pointDown.position.y);
                float angleY = slope * this.thisTrans.position.y + (60 - slope * this.pointUp.position.y);
                UnityEngine.Vector3 euler = this.thisTrans.localEulerAngles;
                euler.y = angleY;
                this.thisTrans.localEulerAngles = euler;
                // The red line runs from the laser to a point 0.32 to the right and 1 toward
                // negative z, and is kept for 0.01 s.
                UnityEngine.Vector3 lineEnd = this.thisTrans.position + new UnityEngine.Vector3(0.32f, 0, -1);
                UnityEngine.Debug.DrawLine(this.thisTrans.position, lineEnd, UnityEngine.Color.red, 0.01f);
        }
        public virtual void Cast()
        {
                UnityEngine.Vector3 rayDir = this.thisTrans.TransformDirection(-UnityEngine.Vector3.up);
                // The cast matches the horizontal laser: radius 0.05, starting 0.01 to the left,
                // at most 1 unit along local down.
                if (UnityEngine.Physics.SphereCast(this.thisTrans.position + new UnityEngine.Vector3(-0.01f, 0, 0), 0.05f, rayDir, out this.hit, 1, this.hitMask.value))
                {
                        if (!(this.targetTrans.position.y > this.thisTrans.position.y))
                        {
                                // Together with the check above, damage applies only when the
                                // player's y is between 0.14 below the laser and the laser's own
                                // height. For a laser at y 1, that range is 0.86 to 1 inclusive.
                                if (!(this.targetTrans.position.y < this.thisTrans.position.y - 0.14f))
                                {
                                        this.hit.collider.gameObject.SendMessage("BarrierModeFalse", UnityEngine.SendMessageOptions.DontRequireReceiver);
                                        // The side is chosen from the hit point against the struck
                                        // object's origin, and the damage is a fixed 1 rather than
                                        // a random amount.
                                        if (this.hit.point.x >= this.hit.transform.position.x)
                                        {
                                                this.hit.collider.gameObject.SendMessage("ProcessHpOnceR", 1, UnityEngine.SendMessageOptions.DontRequireReceiver);
                                                this.gl.SendMessage("LaserTrophyFalse", UnityEngine.SendMessageOptions.DontRequireReceiver);
                                        }
                                        else
                                        {
                                                if (this.hit.point.x < this.hit.transform.position.x)
                                                {
                                                        this.hit.collider.gameObject.SendMessage("ProcessHpOnceL", 1, UnityEngine.SendMessageOptions.DontRequireReceiver);
                                                        this.gl.SendMessage("LaserTrophyFalse", UnityEngine.SendMessageOptions.DontRequireReceiver);
                                                }
                                        }
                                }
                        }
                }
        }
        public virtual void Main()
        {
        }
}

/*
 * MagicRushG hands out an enumerator of WaitForSeconds values tied to one PlayerCtrl_Touch
 * component. The method wraps the component in a generator, and the generator gives the same
 * component to every enumerator it creates. Each enumerator holds thirty-two numbered pairs of an
 * int counter and a Vector3 position, plus its own reference to the component. Because these
 * values are fields rather than locals, they persist from one step of the enumeration to the next.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class PlayerCtrl_Touch : MonoBehaviour
{
    /// <summary>
    /// Each call builds a new generator, so separate calls get enumerators that share no counters
    /// or positions.
    /// </summary>
    public virtual IEnumerator MagicRushG()
    {
        return new MagicRushGGenerator(this).GetEnumerator();
    }

    [Serializable]
    internal sealed partial class MagicRushGGenerator : GenericGenerator<WaitForSeconds>
    {
        /// <summary>
        /// The component captured at construction and passed to every enumerator this generator
        /// creates.
        /// </summary>
        internal PlayerCtrl_Touch owner;

        public MagicRushGGenerator(PlayerCtrl_Touch self_)
        {
            owner = self_;
        }

        /// <summary>
        /// A new enumerator is returned on every call, so enumerating the same generator twice
        /// gives two objects with separate fields.
        /// </summary>
        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new MagicRushGEnumerator(owner);
        }

        [Serializable]
        internal sealed partial class MagicRushGEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            /// <summary>
            /// The first of thirty-two counter and position pairs. Each counter starts at 0 and
            /// each position at Vector3.zero until assigned.
            /// </summary>
            internal int counter1;

            internal Vector3 position1;

            internal int counter2;

            internal Vector3 position2;

            internal int counter3;

            internal Vector3 position3;

            internal int counter4;

            internal Vector3 position4;

            internal int counter5;

            internal Vector3 position5;

            internal int counter6;

            internal Vector3 position6;

            internal int counter7;

            internal Vector3 position7;

            internal int counter8;

            internal Vector3 position8;

            internal int counter9;

            internal Vector3 position9;

            internal int counter10;

            internal Vector3 position10;

            internal int counter11;

            internal Vector3 position11;

            internal int counter12;

            internal Vector3 position12;

            internal int counter13;

            internal Vector3 position13;

            internal int counter14;

            internal Vector3 position14;

            internal int counter15;

            internal Vector3 position15;

            internal int counter16;

            internal Vector3 position16;

            internal int counter17;

            internal Vector3 position17;

            internal int counter18;

            internal Vector3 position18;

            internal int counter19;

            internal Vector3 position19;

            internal int counter20;

            internal Vector3 position20;

            internal int counter21;

            internal Vector3 position21;

            internal int counter22;

            internal Vector3 position22;

            internal int counter23;

            internal Vector3 position23;

            internal int counter24;

            internal Vector3 position24;

            internal int counter25;

            internal Vector3 position25;

            internal int counter26;

            internal Vector3 position26;

            internal int counter27;

            internal Vector3 position27;

            internal int counter28;

            internal Vector3 position28;

            internal int counter29;

            internal Vector3 position29;

            internal int counter30;

            internal Vector3 position30;

            internal int counter31;

            internal Vector3 position31;

            internal int counter32;

            internal Vector3 position32;

            /// <summary>
            /// The component this enumerator acts for, the same instance as the generator's owner.
            /// </summary>
            internal PlayerCtrl_Touch idg;

            /// <summary>
            /// Only the component is set here, so all thirty-two pairs keep their default values.
            /// </summary>
            public MagicRushGEnumerator(PlayerCtrl_Touch self_)
            {
                idg = self_;
            }
        }
    }
}

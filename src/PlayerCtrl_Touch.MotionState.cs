public partial class PlayerCtrl_Touch : UnityEngine.MonoBehaviour
{
    [System.Serializable]
    internal sealed partial class MotionGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        /// <summary>
        /// The controller handed to every enumerator. Because it is internal and read only when
        /// GetEnumerator runs, changing it affects only enumerators created afterwards.
        /// </summary>
        internal PlayerCtrl_Touch self;
        /// <summary>
        /// Stores the controller as given; nothing here checks it for null.
        /// </summary>
        public MotionGenerator(PlayerCtrl_Touch self_) => self = self_;
        /// <summary>
        /// Each call builds a new enumerator, so every enumeration starts with its own
        /// default-valued fields, and the generator itself holds nothing but the controller.
        /// </summary>
        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() =>
            new MotionEnumerator(self);
        [System.Serializable]
        internal sealed partial class MotionEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            /// <summary>
            /// Twenty-four paired int and Vector3 fields follow. They belong to this enumerator
            /// instance, so two enumerations from one generator never share them. Vector3 is a
            /// struct, so each field holds its own value rather than a reference.
            /// </summary>
            internal int index01;
            internal UnityEngine.Vector3 vector01;
            internal int index02;
            internal UnityEngine.Vector3 vector02;
            internal int index03;
            internal UnityEngine.Vector3 vector03;
            internal int index04;
            internal UnityEngine.Vector3 vector04;
            internal int index05;
            internal UnityEngine.Vector3 vector05;
            internal int index06;
            internal UnityEngine.Vector3 vector06;
            internal int index07;
            internal UnityEngine.Vector3 vector07;
            internal int index08;
            internal UnityEngine.Vector3 vector08;
            internal int index09;
            internal UnityEngine.Vector3 vector09;
            internal int index10;
            internal UnityEngine.Vector3 vector10;
            internal int index11;
            internal UnityEngine.Vector3 vector11;
            internal int index12;
            internal UnityEngine.Vector3 vector12;
            internal int index13;
            internal UnityEngine.Vector3 vector13;
            internal int index14;
            internal UnityEngine.Vector3 vector14;
            internal int index15;
            internal UnityEngine.Vector3 vector15;
            internal int index16;
            internal UnityEngine.Vector3 vector16;
            internal int index17;
            internal UnityEngine.Vector3 vector17;
            internal int index18;
            internal UnityEngine.Vector3 vector18;
            internal int index19;
            internal UnityEngine.Vector3 vector19;
            internal int index20;
            internal UnityEngine.Vector3 vector20;
            internal int index21;
            internal UnityEngine.Vector3 vector21;
            internal int index22;
            internal UnityEngine.Vector3 vector22;
            internal int index23;
            internal UnityEngine.Vector3 vector23;
            internal int index24;
            internal UnityEngine.Vector3 vector24;
            /// <summary>
            /// A copy of the generator's controller reference, taken at construction. Reassigning
            /// the generator's field later does not change an enumerator that already exists.
            /// </summary>
            internal PlayerCtrl_Touch self;
            /// <summary>
            /// Only the controller is set here; every index and vector field starts at zero.
            /// </summary>
            public MotionEnumerator(PlayerCtrl_Touch self_) => self = self_;
        }
    }
}

using UnityEngine;

namespace Scripts.Common.Triggerables
{
    public abstract class Triggerable : MonoBehaviour, ITriggerable
    {
        public abstract void Trigger();

        /// <summary>
        /// False once the object is destroyed.
        /// </summary>
        public bool IsValid()
        {
            return this != null;
        }
    }
}

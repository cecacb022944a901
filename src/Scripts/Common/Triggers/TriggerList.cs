using Scripts.Common.Triggerables;
using UnityEngine;

namespace Scripts.Common.Triggers
{
    /// <summary>
    /// The Triggerables an object sets off; empty or invalid entries are skipped.
    /// </summary>
    [System.Serializable]
    public class TriggerList
    {
        public Triggerable[] triggers;

        /// <summary>
        /// Logs an error naming the owner for each empty or invalid entry.
        /// </summary>
        public void Initialize(string ownerName)
        {
            foreach (Triggerable triggerable in triggers)
            {
                if (triggerable == null || !triggerable.IsValid())
                {
                    Debug.LogError(ownerName + ": the trigger list has an empty or invalid entry.");
                }
            }
        }

        public void ExecuteAllTriggers()
        {
            foreach (Triggerable triggerable in triggers)
            {
                if (triggerable != null && triggerable.IsValid())
                {
                    triggerable.Trigger();
                }
            }
        }
    }
}

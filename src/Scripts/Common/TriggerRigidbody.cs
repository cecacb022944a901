/*
 * Toggle trigger that activates this game object when started and deactivates it when stopped.
 */
using Scripts.Common.Triggerables;
using UnityEngine;
using UnityEngine.UI;

namespace Scripts.Common
{
    public class TriggerRigidbody : ToggleTriggerable
    {
        public override void StartTrigger()
        {
            gameObject.SetActive(true);
        }

        public override void StopTrigger()
        {
            gameObject.SetActive(false);
        }
    }
}

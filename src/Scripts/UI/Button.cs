/*
 * Abstract base for menu buttons, holding an activated flag behind a getter and setter and a no-op
 * OnClick that subclasses override.
 */
using UnityEngine;
using Scripts.Common.UI;

namespace Scripts.UI
{
    public abstract class Button : MonoBehaviour
    {
        private bool  activated;
        public virtual void OnClick() { }
        public bool IsActivated()
        {
            return activated;
        }
        public void SetActivated(bool activated)
        {
            this.activated = activated;
        }
    }
}

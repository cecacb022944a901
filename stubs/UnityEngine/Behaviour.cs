// Stand-in for the Unity engine: a component that can be enabled and disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        private bool enabledSelf = true;
        internal bool onEnableSent;

        public bool enabled
        {
            get { return enabledSelf; }
            set
            {
                if (value == enabledSelf) return;
                enabledSelf = value;
                if (awoken && gameObject.activeInHierarchy) Engine.SetEnabledState(this, value);
            }
        }

        public bool isActiveAndEnabled { get { return enabledSelf && gameObject.activeInHierarchy; } }

        // Called at the same moments as the OnEnable / OnDisable messages.
        internal virtual void EngineOnEnable() { }
        internal virtual void EngineOnDisable() { }
    }
}

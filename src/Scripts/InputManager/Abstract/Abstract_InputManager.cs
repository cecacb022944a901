/*
 * Base for input managers that answer button and axis queries for an InputAction, which subclasses
 * implement. One instance is published through the static accessor, and switching to another
 * disables the previous one.
 */
using UnityEngine;

namespace Scripts.InputManager.Abstract {
    public abstract class Abstract_InputManager : MonoBehaviour, I_InputManager {
        private static Abstract_InputManager _instance;

        public static I_InputManager instance { get { return _instance; } }

        public static void SetInstance(Abstract_InputManager instance) {
            // Re-setting the current instance returns early so it stays enabled. Passing null
            // disables the current one and clears the slot.
            if (_instance == instance) {
                return;
            }
            if (_instance != null) {
                _instance.enabled = false;
            }
            _instance = instance;
        }

        public bool dontDestroyOnLoad = true;

        /// <summary>
        /// Overrides should call base to keep the scene-persistence behaviour.
        /// </summary>
        protected virtual void Awake() {
            if (dontDestroyOnLoad) {
                DontDestroyOnLoad(transform.gameObject);
            }
        }

        public abstract bool GetButton(InputAction action);

        public abstract bool GetButtonDown(InputAction action);

        public abstract bool GetButtonUp(InputAction action);

        public abstract float GetAxis(InputAction action);

        public abstract float GetAxisRaw(InputAction action);

        public virtual bool isEnabled {
            // This is false when the GameObject is inactive, even if the component itself is
            // enabled.
            get { return this.isActiveAndEnabled; }
            set { this.enabled = value; }
        }
    }
}

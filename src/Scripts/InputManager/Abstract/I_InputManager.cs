/*
 * The input queries game code makes through Abstract_InputManager.instance, keyed by InputAction:
 * a button held, pressed or released, two axis readings, and an enabled switch.
 */
namespace Scripts.InputManager.Abstract {
    public interface I_InputManager {
        bool GetButton(InputAction action);

        bool GetButtonDown(InputAction action);

        bool GetButtonUp(InputAction action);

        float GetAxis(InputAction action);

        float GetAxisRaw(InputAction action);

        bool isEnabled { get; set; }
    }
}

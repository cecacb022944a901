/*
 * The named inputs game code asks for. AbilityUISelect maps Ability1 to Ability3 to its choices,
 * Boulder reacts to Interact, and MovementBehaviour reads Vertical, Horizontal and Jump.
 */
namespace Scripts.InputManager.Abstract {
    public enum InputAction {
        Horizontal,
        Vertical,
        LeftMouseButton,
        RightMouseButton,
        MouseScrollWheel,
        Jump,
        Interact,
        Run,
        Menu,
        Climb,
        MouseX,
        MouseY,
        Ability1,
        Ability2,
        Ability3,
        Ability4,
        DPadHorizontal,
        DPadVertical,
        AbilitySwitch
    }
}

/*
 * Whether the player is alive or disabled; while Disabled, MovementBehaviour ignores movement
 * input.
 */
namespace Scripts.Game.Enums
{
    public enum PlayerState
    {
        Alive,
        Disabled
    }
}

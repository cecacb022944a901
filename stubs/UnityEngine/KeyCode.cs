// Stand-in for the Unity engine: keyboard keys (only those the game names).
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape
    }
}

// Stand-in for the Unity engine: a coroutine wait until after the next FixedUpdate.
namespace UnityEngine
{
    public sealed class WaitForFixedUpdate
    {
    }
}

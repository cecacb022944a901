// Stand-in for the Unity engine: the progress of a scene loading in the background.
namespace UnityEngine
{
    public class AsyncOperation
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}

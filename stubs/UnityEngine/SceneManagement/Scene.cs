// Stand-in for the Unity engine: a scene of the build.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string path { get; internal set; }
    }
}

// Stand-in for the Unity engine: the running player.
namespace UnityEngine
{
    public static class Application
    {
        // Asks the host to end its run.
        public static void Quit() { Engine.quitRequested = true; }
    }
}

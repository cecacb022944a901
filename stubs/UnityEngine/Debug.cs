// Stand-in for the Unity engine: the console log; lines go to Engine.Report, debug lines draw nothing.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Engine.Report(message + ""); }
        public static void LogError(object message) { Engine.Report("Error: " + message); }
        public static void DrawRay(Vector3 start, Vector3 direction, Color color, float duration) { }
    }
}

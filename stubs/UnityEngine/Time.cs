// Stand-in for the Unity engine: the game clock, advanced by Engine.Step.
namespace UnityEngine
{
    public static class Time
    {
        internal static double exactTime;

        public static float time { get { return (float)exactTime; } }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float smoothDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;

        internal static void Advance(float realDeltaTime)
        {
            unscaledDeltaTime = realDeltaTime;
            deltaTime = realDeltaTime * timeScale;
            // The clock is steady, so the smoothed frame time is the frame time itself.
            smoothDeltaTime = deltaTime;
            exactTime += deltaTime;
        }

        internal static void Reset()
        {
            exactTime = 0;
            deltaTime = unscaledDeltaTime = smoothDeltaTime = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }
}

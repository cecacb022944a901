// Stand-in for the Unity engine: input read by the game, fed by the host between frames.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static readonly HashSet<string> held = new HashSet<string>();
        private static Dictionary<string, float> frameAxes = new Dictionary<string, float>();
        private static HashSet<string> now = new HashSet<string>(), last = new HashSet<string>();

        public static void SetButton(string name, bool isHeld) { if (isHeld) held.Add("button " + name); else held.Remove("button " + name); }
        public static void SetAxis(string name, float value) { axes[name] = value; }
        public static void SetKey(string key, bool isHeld) { if (isHeld) held.Add("key " + key); else held.Remove("key " + key); }

        // Takes this frame's state; the Down/Up edges compare it with the last frame's.
        internal static void BeginFrame()
        {
            last = now;
            now = new HashSet<string>(held.Concat(axes.Where(a => a.Value != 0).Select(a => "button " + a.Key)));
            frameAxes = new Dictionary<string, float>(axes);
        }

        internal static void Reset()
        {
            axes.Clear();
            held.Clear();
            frameAxes.Clear();
            now.Clear();
            last.Clear();
        }

        public static bool GetButton(string buttonName) { return now.Contains("button " + buttonName); }
        public static bool GetButtonDown(string buttonName) { return now.Contains("button " + buttonName) && !last.Contains("button " + buttonName); }
        public static bool GetButtonUp(string buttonName) { return !now.Contains("button " + buttonName) && last.Contains("button " + buttonName); }

        /// <summary>
        /// An axis with no value falls back to a held button of that name, giving 1 or 0, while
        /// Unity throws for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            if (frameAxes.TryGetValue(axisName, out float value) && value != 0) return value;
            return GetButton(axisName) ? 1f : 0f;
        }

        /// <summary>
        /// Gives the same value as GetAxis, while Unity smooths only GetAxis.
        /// </summary>
        public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }

        public static bool GetKey(string name) { return now.Contains("key " + name); }
        public static bool GetKeyDown(string name) { return now.Contains("key " + name) && !last.Contains("key " + name); }
        public static bool GetKeyDown(KeyCode key) { return GetKeyDown(key.ToString().ToLowerInvariant()); }

        public static bool anyKeyDown { get { return now.Any(k => !last.Contains(k)); } }
    }
}

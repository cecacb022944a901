// Stand-in for the Unity engine: an animator that keeps its parameters and sends the host's clip events.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // Lists (not dictionaries), so that Instantiate gives a clone lists of its own.
        private readonly List<(string name, float value)> parameters = new List<(string, float)>();
        private readonly List<(string key, float time, string method, bool repeat, float elapsed)> clipEvents = new List<(string, float, string, bool, float)>();

        public void SetBool(string name, bool value) => Set(name, value ? 1f : 0f, false);
        public void SetFloat(string name, float value) => Set(name, value, false);
        public void SetTrigger(string name) => Set(name, 1f, true);
        public bool GetBool(string name) => GetFloat(name) != 0f;
        public float GetFloat(string name) => parameters.Find(p => p.name == name).value;

        // Stand-in only: in place of a clip's animation event, `method` is sent to this object `time` scaled
        // seconds after `parameter` is set (trigger, true, nonzero); with `repeat` every `time` while it stays so.
        public void AddClipEvent(string parameter, float time, string method, bool repeat = false)
        {
            clipEvents.Add((parameter, time, method, repeat, -1f));
        }

        private void Set(string name, float value, bool trigger)
        {
            bool wasSet = GetFloat(name) != 0f;
            parameters.RemoveAll(p => p.name == name);
            parameters.Add((name, value));
            if (value != 0f && (trigger || !wasSet)) Begin(name);
        }

        private void Begin(string key)
        {
            for (int i = 0; i < clipEvents.Count; i++)
                if (clipEvents[i].key == key) clipEvents[i] = clipEvents[i] with { elapsed = 0f };
        }

        internal override void EngineUpdate()
        {
            for (int i = 0; i < clipEvents.Count; i++)
            {
                var clipEvent = clipEvents[i];
                if (clipEvent.elapsed < 0f) continue;
                clipEvent.elapsed += Time.deltaTime;
                bool still = GetFloat(clipEvent.key) != 0f;
                bool fire = clipEvent.elapsed >= clipEvent.time && (still || !clipEvent.repeat);
                if (fire) clipEvent.elapsed = clipEvent.repeat ? clipEvent.elapsed - clipEvent.time : -1f;
                if (clipEvent.repeat && !still) clipEvent.elapsed = -1f;
                clipEvents[i] = clipEvent;
                if (fire) gameObject.SendMessage(clipEvent.method, null);
            }
        }
    }
}

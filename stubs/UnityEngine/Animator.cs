// Stand-in for the Unity engine: an animator that keeps its parameters and, in place of clips'
// animation events, sends the methods the host tells it about some time after a parameter or state.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // Lists (not dictionaries), so that Instantiate gives a clone lists of its own.
        private readonly List<(string name, float value)> parameters = new List<(string, float)>();
        private readonly List<(string key, float time, string method, bool repeat, float elapsed)> clipEvents = new List<(string, float, string, bool, float)>();
        private string state;

        public void SetBool(string name, bool value) => Set(name, value ? 1f : 0f, false);
        public void SetFloat(string name, float value) => Set(name, value, false);
        public void SetTrigger(string name) => Set(name, 1f, true);
        public bool GetBool(string name) => GetFloat(name) != 0f;
        public float GetFloat(string name) => parameters.Find(p => p.name == name).value;

        public void Play(string stateName)
        {
            state = stateName;
            Begin(stateName);
        }

        // Stand-in only: `method` is sent to this object `time` scaled seconds after `parameterOrState`
        // is set (trigger, true, nonzero) or played; with `repeat` every `time` while it stays so.
        public void AddClipEvent(string parameterOrState, float time, string method, bool repeat = false)
        {
            clipEvents.Add((parameterOrState, time, method, repeat, -1f));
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
                bool still = clipEvent.key == state || GetFloat(clipEvent.key) != 0f;
                bool fire = clipEvent.elapsed >= clipEvent.time && (still || !clipEvent.repeat);
                if (fire) clipEvent.elapsed = clipEvent.repeat ? clipEvent.elapsed - clipEvent.time : -1f;
                if (clipEvent.repeat && !still) clipEvent.elapsed = -1f;
                clipEvents[i] = clipEvent;
                if (fire) gameObject.SendMessage(clipEvent.method, null, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}

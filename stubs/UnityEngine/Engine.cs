// Stand-in for the Unity engine: the player loop, as the host and the tests drive it (not a Unity API).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal struct Invocation { public MonoBehaviour target; public string method; public double time; }

        internal const int AfterUpdate = 0, FixedStep = 1, EndOfFrame = 2;
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static int frameCount, fixedStepCount;
        internal static bool endOfFrame;
        private static int building;
        private static double fixedTimeLeft;

        public static event Action<string> Output;
        public static bool quitRequested;

        public static void Report(string line)
        {
            if (Output != null) Output(line);
        }

        public static void Run(float seconds, float frameTime = 1f / 60f)
        {
            for (int i = (int)Math.Round(seconds / frameTime); i > 0; i--) Step(frameTime);
        }

        public static void Step(float realDeltaTime)
        {
            frameCount++;
            Input.BeginFrame();
            Time.Advance(realDeltaTime);
            fixedTimeLeft += Time.deltaTime;
            float frameDelta = Time.deltaTime;
            while (Time.fixedDeltaTime > 0 && fixedTimeLeft >= Time.fixedDeltaTime - 1e-6)
            {
                fixedTimeLeft -= Time.fixedDeltaTime;
                fixedStepCount++;
                Time.deltaTime = Time.fixedDeltaTime;
                StartPending();
                Call("FixedUpdate");
                // WaitForFixedUpdate coroutines resume here, ahead of Physics.Step, whereas in
                // Unity they resume after the physics update and its trigger and collision
                // messages.
                Resume(FixedStep);
                Physics.Step();
            }
            Time.deltaTime = frameDelta;
            StartPending();
            Call("Update");
            foreach (Invocation i in invokes.Where(i => i.time <= Time.exactTime).ToArray())
            {
                invokes.Remove(i);
                if (i.target) Messages.Send(i.target, i.method);
            }
            Resume(AfterUpdate);
            Call("LateUpdate");
            foreach (Component c in GameObject.All.Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToArray()))
                if (c && (!(c is Behaviour b) || b.enabled)) c.EngineUpdate();
            endOfFrame = true;
            Resume(EndOfFrame);
            endOfFrame = false;
            // Queued destroys happen only after the EngineUpdate pass and the WaitForEndOfFrame
            // resumes, so objects destroyed this frame still exist for both; Unity finishes such
            // destroys before rendering, and WaitForEndOfFrame comes after rendering.
            while (destroyQueue.Count > 0)
            {
                Object[] queue = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in queue) DestroyNow(o);
            }
            SceneManager.Advance();
        }

        public static void Reset()
        {
            GameObject.ClearAll();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            frameCount = fixedStepCount = building = 0;
            fixedTimeLeft = 0;
            quitRequested = false;
            Time.Reset();
            Input.Reset();
            SceneManager.Reset();
            Physics.ResetState();
            EventSystems.EventSystem.ResetStatic();
        }

        // Between these, Awake/OnEnable of new components wait until EndSceneBuild, as in a scene load.
        public static void BeginSceneBuild() { building++; }

        public static void EndSceneBuild()
        {
            if (--building > 0) return;
            foreach (GameObject g in GameObject.All) Activate(g, false);
        }

        // The end of an Instantiate: the clone wakes at once, unless a scene is being built.
        internal static void EndClone(GameObject clone)
        {
            if (--building == 0 && clone.activeInHierarchy) Activate(clone, true);
        }

        private static IEnumerable<MonoBehaviour> Scripts()
        {
            return GameObject.All.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
        }

        private static void StartPending()
        {
            foreach (MonoBehaviour m in Scripts())
                if (m && m.awoken && !m.started && m.isActiveAndEnabled)
                {
                    m.started = true;
                    Messages.Send(m, "Start");
                }
        }

        private static void Call(string message)
        {
            foreach (MonoBehaviour m in Scripts())
                if (m && m.started && m.isActiveAndEnabled) Messages.Send(m, message);
        }

        private static void Resume(int phase)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.Ready(phase)) c.Advance();
            coroutines.RemoveAll(c => c.done);
        }

        // A component added to an active object: Awake, then OnEnable (deferred while a scene is built).
        internal static void Wake(Component c)
        {
            if (building > 0) return;
            c.awoken = true;
            if (c is MonoBehaviour) Messages.Send(c, "Awake");
            if (c is Behaviour b && b.enabled && c && c.gameObject.activeInHierarchy) SetEnabledState(b, true);
        }

        internal static void SetEnabledState(Behaviour b, bool on)
        {
            if (b.onEnableSent == on) return;
            b.onEnableSent = on;
            if (!on) b.EngineOnDisable();
            if (b is MonoBehaviour) Messages.Send(b, on ? "OnEnable" : "OnDisable");
            if (on) b.EngineOnEnable();
        }

        internal static void HierarchyChanged(GameObject g, bool wasActive)
        {
            if (g.activeInHierarchy == wasActive) return;
            if (wasActive) Deactivate(g);
            else Activate(g, true);
        }

        // Wakes or re-enables the components of an object that is now active, then its active children.
        private static void Activate(GameObject g, bool children)
        {
            foreach (Component c in g.components.ToArray())
            {
                if (!g.activeInHierarchy) return;
                if (!c.awoken) Wake(c);
                else if (c is Behaviour b && b.enabled && c) SetEnabledState(b, true);
            }
            if (children)
                foreach (Transform t in g.transform.children.ToArray())
                    if (t.gameObject.activeSelf) Activate(t.gameObject, true);
        }

        private static void Deactivate(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
            {
                if (c is Behaviour b) SetEnabledState(b, false);
                if (c is MonoBehaviour m) StopCoroutines(m);
            }
            foreach (Transform t in g.transform.children.ToArray())
                if (t.gameObject.activeSelf) Deactivate(t.gameObject);
        }

        private static void StopCoroutines(MonoBehaviour m)
        {
            foreach (Coroutine c in coroutines.Where(x => x.owner == (object)m)) c.Stop();
        }

        // Destroys at once, with OnDisable and OnDestroy (the end of frame, and scene unloading).
        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject g)
            {
                if (g.activeInHierarchy) Deactivate(g);
                if (g.transform.parent) g.transform.parent.children.Remove(g.transform);
                Forget(g);
            }
            else if (o is Component c)
            {
                if (c is Behaviour b) SetEnabledState(b, false);
                if (c is MonoBehaviour m) StopCoroutines(m);
                if (c is MonoBehaviour && c.awoken) Messages.Send(c, "OnDestroy");
                c.gameObject.components.Remove(c);
            }
            o.destroyed = true;
        }

        private static void Forget(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
            {
                if (c is MonoBehaviour m) StopCoroutines(m);
                if (c is MonoBehaviour && c.awoken) Messages.Send(c, "OnDestroy");
                c.destroyed = true;
            }
            foreach (Transform t in g.transform.children.ToArray()) Forget(t.gameObject);
            g.destroyed = true;
            GameObject.Forget(g);
        }
    }
}

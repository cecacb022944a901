// Stand-in for the Unity engine: a running coroutine and what it waits for.
using System;
using System.Collections;
using System.Linq;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        internal bool done;
        private object waitFor;
        private int frame;
        private double until;
        private int fixedStep;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal void Stop() { done = true; }

        // Runs the routine to its next yield and notes what it waits for.
        internal void Advance()
        {
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Messages.ReportException(e); more = false; }
            if (!more)
            {
                done = true;
                foreach (Coroutine parent in Engine.coroutines.Where(c => !c.done && c.owner && c.waitFor == this).ToArray()) parent.Advance();
                return;
            }
            waitFor = routine.Current;
            frame = Engine.frameCount + 1;
            if (waitFor is WaitForSeconds w) until = Time.exactTime + w.seconds;
            else if (waitFor is WaitForFixedUpdate) fixedStep = Engine.fixedStepCount;
            else if (waitFor is WaitForEndOfFrame && !Engine.endOfFrame) frame = Engine.frameCount;
            else if (waitFor is IEnumerator nested) waitFor = owner.StartCoroutine(nested);
        }

        // Phase: Engine.AfterUpdate, Engine.FixedStep or Engine.EndOfFrame.
        internal bool Ready(int phase)
        {
            if (done || !owner) return false;
            if (waitFor is WaitForFixedUpdate) return phase == Engine.FixedStep && Engine.fixedStepCount > fixedStep;
            if (Engine.frameCount < frame) return false;
            if (waitFor is WaitForEndOfFrame) return phase == Engine.EndOfFrame;
            if (phase != Engine.AfterUpdate) return false;
            if (waitFor is WaitForSeconds) return Time.exactTime >= until;
            if (waitFor is Coroutine c) return c.done;
            // Any other yielded value, an AsyncOperation included, resumes on the next frame here,
            // while Unity holds a coroutine that yields an AsyncOperation until that operation is
            // done.
            return true;
        }
    }
}

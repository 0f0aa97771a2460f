// Stand-in for Unity's coroutines: Coroutine, YieldInstruction and WaitForSeconds (scaled time).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        float waitUntil = float.MinValue;
        int minFrame;
        Coroutine waitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }
        internal void Stop() { done = true; owner.coroutines.Remove(this); }

        // Resumes in a later frame, once its wait is over.
        internal bool Ready
        {
            get { return Time.frameCount >= minFrame && Time.time >= waitUntil && (waitFor == null || waitFor.done); }
        }

        // Runs the routine up to its next yield that waits.
        internal void Advance()
        {
            waitUntil = float.MinValue; waitFor = null;
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { EngineHost.ReportException(e); Stop(); return; }
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Stop(); return; }
                    continue;
                }
                object y = top.Current;
                minFrame = Time.frameCount + 1;
                if (y is WaitForSeconds) waitUntil = Time.time + ((WaitForSeconds)y).seconds;
                else if (y is Coroutine) waitFor = (Coroutine)y;
                else if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
                return;
            }
        }
    }
}

// Stand-in for Unity's coroutines: Coroutine, YieldInstruction and the Wait* instructions.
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
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;
        public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting { get { return Time.realtimeSinceStartup < until; } }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return predicate(); } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        readonly IEnumerator first;
        internal string methodName;
        internal bool done, endOfFrame;
        float waitUntil = float.MinValue;
        int minFrame;
        Coroutine waitFor;
        AsyncOperation waitOp;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; first = routine; stack.Push(routine); }
        internal bool Runs(IEnumerator e) { return first == e || stack.Contains(e); }
        internal void Stop() { done = true; owner.coroutines.Remove(this); }

        internal bool Ready
        {
            get
            {
                if (Time.frameCount < minFrame || Time.time < waitUntil) return false;
                if (waitFor != null && !waitFor.done) return false;
                return waitOp == null || waitOp.isDone;
            }
        }

        // Runs the routine up to its next yield that waits.
        internal void Advance()
        {
            waitUntil = float.MinValue; waitFor = null; waitOp = null; endOfFrame = false;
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
                else if (y is WaitForEndOfFrame) endOfFrame = true;
                else if (y is Coroutine) waitFor = (Coroutine)y;
                else if (y is AsyncOperation) waitOp = (AsyncOperation)y;
                else if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
                return;
            }
        }
    }
}

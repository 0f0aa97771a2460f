// Stand-in for Unity's MonoBehaviour: coroutines and Invoke timers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<InvokeTimer> invokes = new List<InvokeTimer>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.Live)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine);
            coroutines.Add(c);
            c.Advance();
            return c;
        }
        public void StopAllCoroutines() { foreach (Coroutine c in coroutines.ToArray()) c.Stop(); }

        public void Invoke(string methodName, float time) { invokes.Add(new InvokeTimer(methodName, Time.time + time, -1)); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new InvokeTimer(methodName, Time.time + time, repeatRate));
        }
        public void CancelInvoke() { invokes.Clear(); }
        public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }

        internal void RunTimers()
        {
            foreach (InvokeTimer i in invokes.ToArray())
            {
                if (destroyed || !invokes.Contains(i) || Time.time < i.due) continue;
                if (i.repeat > 0) i.due += i.repeat; else invokes.Remove(i);
                Engine.Call(this, i.method, null);
            }
        }
    }

    internal class InvokeTimer
    {
        public string method; public float due, repeat;
        public InvokeTimer(string m, float d, float r) { method = m; due = d; repeat = r; }
    }
}

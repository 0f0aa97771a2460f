// Stand-in for Unity's UnityEngine.Events: UnityAction delegates and UnityEvent listener lists.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    // Listeners live in a serialized list so Instantiate copies them and rebinds them to the copy.
    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] protected List<Delegate> m_Calls = new List<Delegate>();

        // A listener that throws is logged and the others still run.
        protected void Run<D>(Action<D> call) where D : Delegate
        {
            foreach (D d in m_Calls.ToArray())
            {
                try { call(d); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { m_Calls.Add(call); }
        public void Invoke() { Run<UnityAction>(a => a()); }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { m_Calls.Add(call); }
        public void Invoke(T0 arg0) { Run<UnityAction<T0>>(a => a(arg0)); }
    }
}

// Stand-in for Unity's player loop: the lifecycle, messages by name, the frame and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<string> sceneOrder = new List<string>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
        internal static bool inStep;
        internal static string pendingLoad;
        internal static bool pendingAdditive;
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> methodCache = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();

        internal static List<Object> FindAll(Type type)
        {
            List<Object> l = new List<Object>();
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.Live) continue;
                if (type.IsInstanceOfType(go)) l.Add(go);
                foreach (Component c in go.components) if (type.IsInstanceOfType(c) && !c.destroyed) l.Add(c);
            }
            return l;
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> l = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                if (go.Live) foreach (Component c in go.components) if (c is MonoBehaviour) l.Add((MonoBehaviour)c);
            return l;
        }

        // ---- lifecycle ----
        internal static void Activate(Component c)
        {
            if (c.destroyed || !c.gameObject.Live) return;
            if (!c.awoken) { c.awoken = true; Message(c, "Awake", null); }
            Behaviour b = c as Behaviour;
            if (b != null && b.m_Enabled && !b.enabledCalled && !c.destroyed && c.gameObject.Live) SetEnabledState(b, true);
        }

        internal static void SetEnabledState(Behaviour b, bool on)
        {
            if (b.enabledCalled == on) return;
            b.enabledCalled = on;
            Message(b, on ? "OnEnable" : "OnDisable", null);
        }

        // The object's hierarchy became active (nowLive) or inactive.
        internal static void ActivityChanged(GameObject go, bool nowLive)
        {
            if (go.activeSelf == false && nowLive) return;
            foreach (Component c in go.components.ToArray())
            {
                if (nowLive) Activate(c);
                else if (c is Behaviour)
                {
                    SetEnabledState((Behaviour)c, false);
                    if (c is MonoBehaviour) ((MonoBehaviour)c).StopAllCoroutines();
                }
                if (nowLive && !go.Live) return;
            }
            foreach (Transform ch in go.transform.children.ToArray())
                if (ch.gameObject.activeSelf) ActivityChanged(ch.gameObject, nowLive);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                if (go.Live) ActivityChanged(go, false);
                DestroyTree(go);
                Transform p = go.transform.parent;
                if (p != null) p.children.Remove(go.transform);
                return;
            }
            Component c = obj as Component;
            if (c is Transform) { Debug.LogError("Destroying the Transform of a GameObject is not allowed."); return; }
            if (c != null)
            {
                if (c is Behaviour) SetEnabledState((Behaviour)c, false);
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
                return;
            }
            obj.destroyed = true;
        }
        static void DestroyTree(GameObject go)
        {
            foreach (Transform ch in go.transform.children.ToArray()) DestroyTree(ch.gameObject);
            foreach (Component c in go.components.ToArray()) DestroyComponent(c);
            go.destroyed = true;
            objects.Remove(go);
        }
        static void DestroyComponent(Component c)
        {
            MonoBehaviour m = c as MonoBehaviour;
            if (m != null) { m.StopAllCoroutines(); m.CancelInvoke(); }
            if (c.awoken && !c.destroyed && m != null) Message(c, "OnDestroy", null);
            c.destroyed = true;
        }

        // ---- messages by name ----
        static MethodInfo[] Methods(Type type, string name)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
            MethodInfo[] found;
            if (methodCache.TryGetValue(key, out found)) return found;
            List<MethodInfo> l = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition
                        && !l.Exists(o => o.GetBaseDefinition() == mi.GetBaseDefinition()))
                        l.Add(mi);
            return methodCache[key] = l.ToArray();
        }

        static MethodInfo Pick(MethodInfo[] ms, object value)
        {
            MethodInfo none = null, one = null;
            foreach (MethodInfo mi in ms)
            {
                ParameterInfo[] ps = mi.GetParameters();
                if (ps.Length == 0) { if (none == null) none = mi; }
                else if (one == null && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) one = mi;
            }
            return value != null ? one ?? none : none ?? one;
        }

        // Calls the named method on one script; an IEnumerator result of Start runs as a coroutine.
        internal static object Call(MonoBehaviour m, string name, object value)
        {
            MethodInfo mi = Pick(Methods(m.GetType(), name), value);
            if (mi == null) return null;
            object r = null;
            try { r = mi.Invoke(m, mi.GetParameters().Length == 0 ? null : new object[] { value }); }
            catch (TargetInvocationException e) { EngineHost.ReportException(e.InnerException ?? e); }
            return r;
        }

        static void Message(Component c, string name, object value)
        {
            MonoBehaviour m = c as MonoBehaviour;
            if (m == null) return;
            object r = Call(m, name, value);
            if (name == "Start" && r is IEnumerator && !m.destroyed) m.StartCoroutine((IEnumerator)r);
        }

        internal static bool Send(GameObject go, string name, object value, bool onlyActive)
        {
            if (go.destroyed || (onlyActive && !go.activeInHierarchy)) return false;
            bool got = false;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour m = c as MonoBehaviour;
                if (m == null || m.destroyed || Pick(Methods(m.GetType(), name), value) == null) continue;
                got = true;
                Call(m, name, value);
            }
            return got;
        }

        // ---- the frame ----
        internal static void Step(float dt)
        {
            inStep = true;
            try
            {
                Time.Advance(dt);
                Input.BeginFrame();
                // No FixedUpdate message is sent here, while Unity calls FixedUpdate on scripts
                // before Update.
                Physics.Step();
                List<MonoBehaviour> ms = Behaviours();
                foreach (MonoBehaviour m in ms)
                    if (!m.started && m.isActiveAndEnabled) { m.started = true; Message(m, "Start", null); }
                foreach (MonoBehaviour m in ms) if (m.started && m.isActiveAndEnabled) Message(m, "Update", null);
                foreach (MonoBehaviour m in ms) if (m.started && m.isActiveAndEnabled) Message(m, "LateUpdate", null);
                // Coroutines resume here only after every LateUpdate, while Unity resumes yield
                // null and WaitForSeconds after Update and before LateUpdate.
                foreach (MonoBehaviour m in Behaviours())
                    foreach (Coroutine c in m.coroutines.ToArray())
                        if (!c.done && c.Ready && m.gameObject.Live) c.Advance();
                foreach (GameObject go in objects.ToArray())
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour && ((MonoBehaviour)c).invokes.Count > 0) ((MonoBehaviour)c).RunTimers();
                EngineHost.Tick(Time.deltaTime, Time.unscaledDeltaTime);
                foreach (KeyValuePair<Object, float> d in pendingDestroy.ToArray())
                    if (d.Value <= Time.time) { pendingDestroy.Remove(d); DestroyNow(d.Key); }
            }
            finally { inStep = false; }
            if (pendingLoad != null) { string s = pendingLoad; pendingLoad = null; LoadNow(s, pendingAdditive); }
        }

        // ---- scenes ----
        internal static void Load(string name, bool additive)
        {
            if (inStep) { pendingLoad = name; pendingAdditive = additive; }
            else LoadNow(name, additive);
        }
        static void LoadNow(string name, bool additive)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build)) { Debug.LogError("Scene '" + name + "' couldn't be loaded."); return; }
            if (!additive)
            {
                foreach (GameObject go in objects.ToArray())
                    if (!go.destroyed && go.transform.parent == null && !go.dontDestroyOnLoad) DestroyNow(go);
                pendingDestroy.RemoveAll(d => !d.Key);
                Application.loadedLevelName = name;
                Application.loadedLevel = sceneOrder.IndexOf(name);
            }
            EngineHost.RunGuarded(build);
            if (!additive)
                foreach (MonoBehaviour m in Behaviours()) Message(m, "OnLevelWasLoaded", Application.loadedLevel);
        }

        internal static void Clear()
        {
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component c in go.components) c.destroyed = true;
                go.destroyed = true;
            }
            objects.Clear();
            pendingDestroy.Clear();
            pendingLoad = null;
            inStep = false;
            Physics.Reset();
        }
    }
}

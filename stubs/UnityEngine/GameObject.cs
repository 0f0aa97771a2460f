// Stand-in for Unity's GameObject: components, activity, tags, layers, Find and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true, isAsset, dontDestroyOnLoad;
        Transform m_Transform;
        /// <summary>
        /// Any string is accepted as a tag here, while Unity rejects a tag that is not defined in
        /// the project.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// Any integer is stored as the layer here, while Unity only accepts a layer from 0 to 31.
        /// </summary>
        public int layer;
        public bool isStatic;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, typeof(Transform), true) { }
        internal GameObject(string name, Type transformType, bool live)
        {
            this.name = name;
            m_Transform = (Transform)Activator.CreateInstance(transformType, true);
            Attach(m_Transform);
            if (live) Engine.objects.Add(this);
        }
        void Attach(Component c) { c.m_GameObject = this; components.Add(c); }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfFlag; } }
        public bool activeInHierarchy
        {
            get { return activeSelfFlag && (m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy); }
        }
        internal bool Live { get { return !destroyed && !isAsset && activeInHierarchy; } }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool was = Live;
            activeSelfFlag = value;
            if (was != Live) Engine.ActivityChanged(this, !was);
        }
        public bool CompareTag(string t) { return tag == t; }

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                // A RectTransform or the like replaces the Transform, keeping hierarchy and pose.
                if (type.IsInstanceOfType(m_Transform)) return m_Transform;
                Transform nt = (Transform)Activator.CreateInstance(type, true);
                nt.m_GameObject = this;
                nt.CopyFrom(m_Transform);
                components[components.IndexOf(m_Transform)] = nt;
                m_Transform = nt;
                return nt;
            }
            // Only the first type named by each RequireComponent is added here, while Unity also
            // adds the second and third.
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (Live) Engine.Activate(c);
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        internal Component AddComponentQuiet(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return AddComponent(type);
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(string type)
        {
            foreach (Component c in components) if (c.GetType().Name == type && !c.destroyed) return c;
            return null;
        }
        public T[] GetComponents<T>() { return Collect(typeof(T), false, false, true).ConvertAll(c => (T)(object)c).ToArray(); }

        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            List<Component> l = Collect(type, true, includeInactive, false);
            return l.Count > 0 ? l[0] : null;
        }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Collect(typeof(T), true, includeInactive, true).ConvertAll(c => (T)(object)c).ToArray();
        }

        public Component GetComponentInParent(Type type)
        {
            for (Transform t = m_Transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                Component c = t.gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }
        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        List<Component> Collect(Type type, bool children, bool includeInactive, bool all)
        {
            List<Component> l = new List<Component>();
            CollectInto(l, type, children, includeInactive, all);
            return l;
        }
        void CollectInto(List<Component> l, Type type, bool children, bool includeInactive, bool all)
        {
            if (children && !includeInactive && !activeInHierarchy) return;
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) { l.Add(c); if (!all) return; }
            if (!children) return;
            foreach (Transform ch in m_Transform.children)
            {
                ch.gameObject.CollectInto(l, type, true, includeInactive, all);
                if (!all && l.Count > 0) return;
            }
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!Engine.Send(this, methodName, value, true) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool got = false;
            for (Transform t = m_Transform; t != null; t = t.parent) got |= Engine.Send(t.gameObject, methodName, value, true);
            if (!got && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// The whole name is compared here, so a path such as "Parent/Child" finds nothing, while
        /// Unity walks that path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.Find(go => go.name == name && go.activeInHierarchy && !go.destroyed);
        }
        /// <summary>
        /// A tag that no object carries gives an empty array here, while Unity throws for a tag
        /// that is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.FindAll(go => go.tag == tag && go.activeInHierarchy && !go.destroyed).ToArray();
        }
    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}

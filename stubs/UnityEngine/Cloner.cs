// Stand-in for Unity's Instantiate: copies a GameObject hierarchy and remaps references into the copy.
#pragma warning disable SYSLIB0050
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static Object Clone(Object original, Transform parent, Pose? pose)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (srcGo == null) return CloneAsset(original);

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyTree(srcGo, map);
            root.name = srcGo.name + "(Clone)";
            foreach (KeyValuePair<object, object> p in new List<KeyValuePair<object, object>>(map))
                if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, map);
            Transform t = root.transform;
            // Unity's Instantiate takes this position and rotation in world space; here they
            // become the local values, which differs once the parent has any position, rotation or
            // scale.
            if (pose.HasValue) { t.m_LocalPosition = pose.Value.position; t.m_LocalRotation = pose.Value.rotation; }
            if (parent != null) { t.m_Parent = parent; parent.children.Add(t); }
            Register(root);
            if (root.Live) Engine.ActivityChanged(root, true);
            object copy;
            map.TryGetValue(original, out copy);
            return (Object)copy;
        }

        static void Register(GameObject go)
        {
            go.isAsset = false;
            Engine.objects.Add(go);
            foreach (Transform c in go.transform.children) Register(c.gameObject);
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(src.name, src.transform.GetType(), false);
            go.tag = src.tag; go.layer = src.layer; go.isStatic = src.isStatic; go.activeSelfFlag = src.activeSelfFlag;
            map[src] = go;
            Transform st = src.transform, t = go.transform;
            map[st] = t;
            t.m_LocalPosition = st.m_LocalPosition; t.m_LocalRotation = st.m_LocalRotation; t.m_LocalScale = st.m_LocalScale;
            CopyFields(st, t, map);
            foreach (Component c in src.components)
                if (!(c is Transform) && !c.destroyed) map[c] = go.AddComponentQuiet(c.GetType());
            foreach (Transform ch in st.children)
            {
                GameObject cg = CopyTree(ch.gameObject, map);
                cg.transform.m_Parent = t;
                t.children.Add(cg.transform);
            }
            return go;
        }

        static Object CloneAsset(Object original)
        {
            Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            map[original] = copy;
            CopyFields(original, copy, map);
            copy.name = original.name + "(Clone)";
            return copy;
        }

        // Public and [SerializeField] fields declared below the engine's own base classes.
        static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] fs;
            if (fieldCache.TryGetValue(type, out fs)) return fs;
            List<FieldInfo> l = new List<FieldInfo>();
            // Unity skips readonly fields when it copies; this loop copies them too.
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && Copyable(f.FieldType))
                        l.Add(f);
            return fieldCache[type] = l.ToArray();
        }

        static bool Copyable(Type t)
        {
            // Unity does not copy delegate fields or structs without [Serializable]; both are
            // copied here, a delegate with its target remapped into the copy.
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t)) return true;
            // Unity serializes no nested containers such as a list of lists; these recursive
            // checks accept them.
            if (t.IsArray) return Copyable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Copyable(t.GetGenericArguments()[0]);
            return t.IsSerializable && !(t.Namespace ?? "").StartsWith("System");
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in Fields(src.GetType())) f.SetValue(dst, Copy(f.GetValue(src), map));
        }

        static object Copy(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
            object done;
            if (map.TryGetValue(v, out done)) return done;
            if (v is Object) return v;
            Type t = v.GetType();
            Delegate d = v as Delegate;
            if (d != null)
            {
                Delegate result = null;
                foreach (Delegate one in d.GetInvocationList())
                {
                    object target;
                    Delegate nd = one.Target != null && map.TryGetValue(one.Target, out target)
                        ? Delegate.CreateDelegate(one.GetType(), target, one.Method) : one;
                    result = Delegate.Combine(result, nd);
                }
                return result;
            }
            if (t.IsValueType)
            {
                if (Fields(t).Length == 0) return v;
                object box = v;
                CopyFields(v, box, map);
                return box;
            }
            if (t.IsArray)
            {
                Array a = (Array)v, na = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = na;
                for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), map), i);
                return na;
            }
            IList list = v as IList;
            object n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
            // Unity copies plain serializable objects inline, so two fields sharing one object get
            // separate copies; this map keeps them shared.
            map[v] = n;
            if (list != null) { foreach (object o in list) ((IList)n).Add(Copy(o, map)); }
            else CopyFields(v, n, map);
            return n;
        }
    }
}

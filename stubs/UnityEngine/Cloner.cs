// Stand-in for the Unity engine: Instantiate's copy of an object with its children and
// components. As Unity copies what it serializes, it copies public and [SerializeField] fields of
// the game's scripts (private state starts fresh) and the state of the engine's own components;
// references that point inside the copied tree point at the copies, others stay.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static T Clone<T>(T original, Transform parent) where T : Object
        {
            GameObject root = original is GameObject g ? g : ((Component)(Object)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            Host.loading++;
            GameObject copy;
            try
            {
                copy = CopyTree(root, parent, map, pairs);
                copy.name = root.name + "(Clone)";
                foreach (var (src, dst) in pairs) CopyFields(src, dst, map);
            }
            finally { Host.loading--; }
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var dst = new GameObject(src.name) { tag = src.tag, activeSelfFlag = src.activeSelfFlag };
            map[src] = dst;
            foreach (Component c in src.components)
            {
                if (c.destroyed) continue;
                Component d;
                if (c is Transform)
                {
                    if (c is RectTransform) dst.ReplaceTransform(new RectTransform());
                    d = dst.transform;
                }
                else
                {
                    d = (Component)Activator.CreateInstance(c.GetType(), true);
                    dst.Attach(d);
                }
                map[c] = d;
                pairs.Add((c, d));
            }
            dst.transform.SetParent(parent, false);
            foreach (Transform child in src.transform.children) CopyTree(child.gameObject, dst.transform, map, pairs);
            return dst;
        }

        static readonly Assembly engine = typeof(Object).Assembly;

        static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.GetCustomAttribute<NonSerializedAttribute>() != null || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null && t.Assembly != engine) continue;
                    f.SetValue(dst, Map(f.GetValue(src), map));
                }
        }

        static object Map(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out object m) ? m : o;
                case Events.UnityEventBase e: return e.Copy(v => Map(v, map));
                case Array a:
                    {
                        Array copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++) copy.SetValue(Map(copy.GetValue(i), map), i);
                        return copy;
                    }
                case IList list when value.GetType().IsGenericType:
                    {
                        var copy = (IList)Activator.CreateInstance(value.GetType());
                        foreach (object item in list) copy.Add(Map(item, map));
                        return copy;
                    }
                // Any other reference, such as an instance of a [Serializable] class or a public
                // Dictionary, is shared by the copy in this stub; Unity gives the copy its own
                // instance of a serializable class and leaves a Dictionary field to its
                // initializer.
                default: return value;
            }
        }
    }
}

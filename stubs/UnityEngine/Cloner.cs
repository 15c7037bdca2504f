// Stand-in for the Unity engine (a host program, not rebuilt): Instantiate's copy of a hierarchy and its serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, object unused)
        {
            var sourceRoot = original is GameObject g ? g : ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            PlayerLoop.suspended = true;
            GameObject copyRoot;
            try { copyRoot = CopyObjects(sourceRoot, map); }
            finally { PlayerLoop.suspended = false; }
            copyRoot.name = sourceRoot.name + "(Clone)";
            foreach (var pair in new List<KeyValuePair<object, object>>(map))
                if (pair.Key is Component source && !(source is Transform)) CopyFields(source, pair.Value, source.GetType(), map);
            copyRoot.transform.SetParent(parent, false);
            PlayerLoop.Wake(copyRoot);
            return (Object)map[original];
        }

        static GameObject CopyObjects(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, isActive = source.isActive };
            map[source] = copy;
            map[source.transform] = copy.transform;
            var st = source.transform;
            var ct = copy.transform;
            ct.localPosition = st.localPosition; ct.localRotation = st.localRotation; ct.localScale = st.localScale;
            // Only sizeDelta is copied from a RectTransform; Unity's Instantiate also copies its
            // anchors and pivot, so a clone here can sit differently from one made by Unity.
            if (st is RectTransform sr && ct is RectTransform cr) cr.sizeDelta = sr.sizeDelta;
            foreach (var c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(cc);
                PlayerLoop.Added(cc);
                map[c] = cc;
            }
            foreach (var child in st.children)
                CopyObjects(child.gameObject, map).transform.SetParent(ct, false);
            return copy;
        }

        static void CopyFields(object source, object copy, Type type, Dictionary<object, object> map)
        {
            for (var t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsSerialized(f)) f.SetValue(copy, CopyValue(f.GetValue(source), map));
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsNotSerialized || f.IsInitOnly) return false;
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
            return IsSerializable(f.FieldType);
        }

        static bool IsSerializable(Type t)
        {
            // Any struct counts here; Unity serializes only built-in value types and structs
            // marked Serializable, so other struct fields keep their values on this clone but not
            // on Unity's.
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType) return true;
            if (typeof(Object).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t)) return true;
            // A nested array or list passes here; Unity serializes no array of arrays or list of
            // lists and skips such fields.
            if (t.IsArray) return IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            return t.IsClass && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System");
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (value is UnityEventBase e) return e.Copy(target => target != null && map.TryGetValue(target, out var m) ? m : target);
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            var instance = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(value.GetType());
            CopyFields(value, instance, value.GetType(), map);
            return instance;
        }
    }
}

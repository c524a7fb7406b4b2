// Stand-in for Unity's serialization as Object.Instantiate uses it: which fields are serialized, deep copies with references remapped.
#pragma warning disable SYSLIB0050 // Unity's own rules read the [Serializable]/[NonSerialized] flags
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Assembly s_Stubs = typeof(Object).Assembly;
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        // Game types: public or [SerializeField] fields of a serializable type. Stub types: every field not [NonSerialized].
        internal static FieldInfo[] SerializedFields(Type type)
        {
            if (s_Fields.TryGetValue(type, out FieldInfo[] fields))
                return fields;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || typeof(Delegate).IsAssignableFrom(f.FieldType))
                        continue;
                    if (t.Assembly == s_Stubs || IsUnitySerialized(f))
                        list.Add(f);
                }
            }
            return s_Fields[type] = list.ToArray();
        }

        internal static bool IsUnitySerialized(FieldInfo f)
        {
            return (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsInitOnly && IsSerializable(f.FieldType, true);
        }

        static bool IsSerializable(Type t, bool collections)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
                return true;
            if (t.IsArray)
                return collections && t.GetArrayRank() == 1 && IsSerializable(t.GetElementType(), false);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return collections && IsSerializable(t.GetGenericArguments()[0], false);
            return IsPlainSerializable(t);
        }

        static bool IsPlainSerializable(Type t)
        {
            if (t.Assembly == s_Stubs)
                return t.IsValueType || Flagged(t);
            return Flagged(t) && !t.IsAbstract && !t.IsInterface && !(t.Namespace ?? "").StartsWith("System");
        }

        static bool Flagged(Type t) { return (t.Attributes & TypeAttributes.Serializable) != 0; }

        internal static object Create(Type t)
        {
            if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(t, true);
            return RuntimeHelpers.GetUninitializedObject(t);
        }

        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
            {
                bool fill = f.DeclaringType.Assembly != s_Stubs;
                f.SetValue(dst, Copy(f.GetValue(src), f.FieldType, map, depth, fill));
            }
        }

        static object Copy(object v, Type declared, Dictionary<Object, Object> map, int depth, bool fill)
        {
            if (v == null)
                return fill ? DefaultFor(declared, depth) : null;
            if (v is Object o)
                return map != null && map.TryGetValue(o, out Object m) ? m : o;
            Type t = v.GetType();
            // Structs are copied bit for bit, so lists or Object references inside them stay
            // shared and are not remapped; Unity's serializer copies and remaps those too.
            if (t.IsValueType || v is string)
                return v;
            if (v is Array a)
            {
                Type et = t.GetElementType();
                var copy = Array.CreateInstance(et, a.Length);
                for (int i = 0; i < a.Length; i++)
                    copy.SetValue(Copy(a.GetValue(i), et, map, depth + 1, fill), i);
                return copy;
            }
            if (v is IList list && t.IsGenericType)
            {
                Type et = t.GetGenericArguments()[0];
                var copy = (IList)Activator.CreateInstance(t);
                foreach (object e in list)
                    copy.Add(Copy(e, et, map, depth + 1, fill));
                return copy;
            }
            if (v is IDictionary dict)
            {
                var copy = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in dict)
                    copy[e.Key] = Copy(e.Value, typeof(object), map, depth + 1, false);
                return copy;
            }
            if (depth < 10 && (t.Assembly == s_Stubs || IsPlainSerializable(t)))
            {
                object copy = Create(t);
                CopyFields(v, copy, map, depth + 1);
                return copy;
            }
            return v;
        }

        // What Unity's deserializer leaves in a null serialized field: "", empty collections, a new plain object.
        internal static object DefaultFor(Type t, int depth)
        {
            if (t == typeof(string))
                return "";
            if (t.IsArray)
                return Array.CreateInstance(t.GetElementType(), 0);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return Activator.CreateInstance(t);
            if (depth >= 7 || t.IsValueType || typeof(Object).IsAssignableFrom(t) || !IsPlainSerializable(t))
                return null;
            object o = Create(t);
            FillNulls(o, depth + 1);
            return o;
        }

        internal static void FillNulls(object target, int depth = 0)
        {
            foreach (FieldInfo f in SerializedFields(target.GetType()))
                if (f.DeclaringType.Assembly != s_Stubs && f.GetValue(target) == null)
                    f.SetValue(target, DefaultFor(f.FieldType, depth));
        }

        internal static Object Instantiate(Object original, Transform parent, bool worldStays)
        {
            if ((object)original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            if (srcRoot == null)
            {
                var copy = (Object)Create(original.GetType());
                CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Engine.BeginDefer();
            try
            {
                var pairs = new List<(Component, Component)>();
                GameObject root = CloneTree(srcRoot, null, map, pairs);
                root.name = srcRoot.name + "(Clone)";
                foreach (var (s, d) in pairs)
                    CopyFields(s, d, map);
                Transform st = srcRoot.m_Transform, dt = root.m_Transform;
                if (parent != null && !worldStays)
                {
                    dt.SetParent(parent, false);
                }
                else
                {
                    dt.m_LocalPosition = st.position;
                    dt.m_LocalRotation = st.rotation;
                    dt.m_LocalScale = st.lossyScale;
                    if (parent != null)
                        dt.SetParent(parent, true);
                }
            }
            finally
            {
                Engine.EndDefer();
            }
            return map[original];
        }

        static GameObject CloneTree(GameObject src, GameObject parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.m_Name, src.m_Transform is RectTransform, false);
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.tag = src.tag;
            go.layer = src.layer;
            map[src] = go;
            map[src.m_Transform] = go.m_Transform;
            pairs.Add((src.m_Transform, go.m_Transform));
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed)
                    continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                Engine.Attach(go, copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            if (parent != null)
            {
                go.m_Transform.m_Parent = parent.m_Transform;
                parent.m_Transform.m_Children.Add(go.m_Transform);
            }
            foreach (Transform child in src.m_Transform.m_Children)
                CloneTree(child.gameObject, go, map, pairs);
            return go;
        }
    }
}

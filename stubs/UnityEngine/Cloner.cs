// Stand-in for the Unity engine: Instantiate. A GameObject is copied with its whole hierarchy and
// components; serialized fields (public or [SerializeField], of types Unity serializes) are copied,
// and references to objects inside the original hierarchy point at their copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    static class Cloner
    {
        static readonly Assembly s_Engine = typeof(Object).Assembly;

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (source == null)
            {
                // An asset (sprite, texture, material ...): a plain copy.
                var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.m_Destroyed = false;
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject root;
            EngineHost.CreatingAssets = true;
            try { root = CopyObjects(source, map); }
            finally { EngineHost.CreatingAssets = false; }
            foreach (var pair in map.ToArray())
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            root.name = source.name + "(Clone)";
            if (parent != null)
            {
                root.transform.m_Parent = parent;
                parent.m_Children.Add(root.transform);
                // Only the world position is carried over, whereas Unity also keeps world rotation
                // and scale when worldPositionStays is true.
                if (worldPositionStays) root.transform.position = source.transform.position;
            }
            EngineHost.EnterScene(root);
            return map[original];
        }

        static GameObject CopyObjects(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name);
            go.m_ActiveSelf = source.m_ActiveSelf;
            go.tag = source.tag;
            go.layer = source.layer;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType());
                copy.m_GameObject = go;
                go.m_Components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.m_Children)
            {
                if (child.gameObject.m_Destroyed) continue;
                GameObject childCopy = CopyObjects(child.gameObject, map);
                childCopy.m_IsAssetRoot = false;
                childCopy.transform.m_Parent = go.transform;
                go.transform.m_Children.Add(childCopy.transform);
            }
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                bool engineType = t.Assembly == s_Engine;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral) continue;
                    if (t == typeof(Component) || t == typeof(MonoBehaviour)) continue;
                    if (!engineType && !((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Serializable(f.FieldType))) continue;
                    object value = CopyValue(f.GetValue(from), map);
                    // As Unity's serializer, a copy's serialized array is never null.
                    if (value == null && !engineType && f.FieldType.IsArray) value = Array.CreateInstance(f.FieldType.GetElementType(), 0);
                    f.SetValue(to, value);
                }
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Serializable(t.GetElementType());
            // Through this recursion a list or array of lists or arrays counts as serializable,
            // though Unity's serializer skips such nested collections.
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.Assembly == s_Engine) return !typeof(Delegate).IsAssignableFrom(t) && !t.IsInterface;
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsInterface && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            var obj = value as Object;
            if (obj != null)
            {
                Object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || value is Delegate) return value;
            var array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            var ev = value as UnityEventBase;
            if (ev != null) return ev.CloneWith(o => (Object)CopyValue(o, map));
            if (value is IList && t.IsGenericType)
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value) list.Add(CopyValue(item, map));
                return list;
            }
            if (t.IsValueType && t.Assembly == s_Engine) return value;
            if (!t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != s_Engine) return value;
            object clone = Activator.CreateInstance(t, true);
            CopyFields(value, clone, map);
            return clone;
        }
    }
}

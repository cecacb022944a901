// Stand-in for the Unity engine: what its serializer does to scripts' fields (fill-in and cloning).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serializer
    {
        // The fields the engine keeps: public or [SerializeField], not static or readonly.
        private static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly) yield return f;
        }

        private static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly
                && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null;
        }

        // As the inspector does: null arrays, lists and [Serializable] class fields get empty ones.
        internal static void FillIn(object target, int depth)
        {
            if (depth > 7) return;
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                if (f.GetValue(target) != null) continue;
                Type t = f.FieldType;
                if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(t));
                else if (IsSerializableClass(t))
                {
                    object value = Activator.CreateInstance(t);
                    FillIn(value, depth + 1);
                    f.SetValue(target, value);
                }
            }
        }

        internal static T Instantiate<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            Engine.BeginSceneBuild();
            GameObject clone = CloneObjects(source, map);
            clone.name = source.name + "(Clone)";
            clone.transform.SetParent(parent, false);
            if (parent == null && source.transform.parent)
            {
                clone.transform.position = source.transform.position;
                clone.transform.rotation = source.transform.rotation;
            }
            if (position.HasValue) clone.transform.position = position.Value;
            if (rotation.HasValue) clone.transform.rotation = rotation.Value;
            foreach (KeyValuePair<object, object> pair in map.ToArray())
                if (pair.Key is Component c && (object)c.transform != c)
                {
                    if (c is Behaviour b) ((Behaviour)pair.Value).enabled = b.enabled;
                    // Copies every instance field of the script, private and unmarked ones too,
                    // not just serialized ones as Unity does. So a field Unity would not serialize
                    // gets the original's value here, and a Dictionary or other non-[Serializable]
                    // object is even the same instance. In Unity, the clone keeps the value its
                    // own construction gave that field.
                    for (Type t = c.GetType(); t != typeof(Transform) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(pair.Value, Copy(f.GetValue(c), map));
                }
            Engine.EndClone(clone);
            return (T)map[original];
        }

        // Makes the objects and components of the hierarchy (no messages yet).
        private static GameObject CloneObjects(GameObject source, Dictionary<object, object> map)
        {
            var clone = new GameObject(source.name) { tag = source.tag };
            clone.SetActive(source.activeSelf);
            map[source] = clone;
            map[source.transform] = clone.transform;
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localRotation = source.transform.localRotation;
            clone.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(x => x != source.transform)) map[c] = clone.Attach(c.GetType());
            foreach (Transform child in source.transform.children)
                CloneObjects(child.gameObject, map).transform.SetParent(clone.transform, false);
            return clone;
        }

        // The engine copies serialized values: objects of the cloned hierarchy map to their clones,
        // arrays, lists and [Serializable] classes are copied, other objects are shared.
        private static object Copy(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Copy(array.GetValue(i), map), i);
                return copy;
            }
            if (value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value) list.Add(Copy(item, map));
                return list;
            }
            if (!IsSerializableClass(value.GetType())) return value;
            object made = Activator.CreateInstance(value.GetType());
            foreach (FieldInfo f in SerializedFields(value.GetType())) f.SetValue(made, Copy(f.GetValue(value), map));
            return made;
        }
    }
}

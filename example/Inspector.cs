/*
 * Writes a GameObject to the console as text: one line with its active state, tag and transform, a
 * line naming its children, then one line per component with its member values. Members walks a
 * type and its base types, stopping at the engine base classes, and yields pairs of name and
 * getter. Format turns each value into text and recurses into lists and plain serializable types.
 * Values reuses Members to flatten an object graph so it can be searched.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

// Prints a GameObject as the inspector shows it: its state, then each component's public and serialized
// fields (an engine component's public fields and properties), the values inside serializable ones
// too. Unity objects print as their name.
public static class Inspector
{
    /// <summary>
    /// DeclaredOnly makes each step of the base-type walk in Members list only that class's own
    /// members, so no inherited member is reported twice.
    /// </summary>
    const BindingFlags Declared = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;

    public static void Show(GameObject gameObject)
    {
        Transform transform = gameObject.transform;
        // The parent note appears only when the object is active itself but inactive in the
        // hierarchy.
        Console.WriteLine($"{gameObject.name}: {(gameObject.activeSelf ? "active" : "inactive")}{(gameObject.activeInHierarchy || !gameObject.activeSelf ? "" : " (parent inactive)")}, tag {gameObject.tag}, position {transform.position}, rotation {transform.rotation.eulerAngles}");
        if (transform.childCount > 0)
            Console.WriteLine("  children: " + string.Join(", ", Enumerable.Range(0, transform.childCount).Select(i => transform.GetChild(i).name)));
        foreach (Component component in gameObject.GetComponents<Component>())
        {
            string state = component is Behaviour behaviour && !behaviour.enabled ? " (disabled)" : "";
            Console.WriteLine($"  {component.GetType().Name}{state}" + string.Concat(Members(component.GetType()).Select((m, i) => (i == 0 ? ": " : ", ") + m.name + " = " + Format(m.get(component), 0))));
        }
    }

    // The value, then every value inside it (its members, its elements), for finding assets by name.
    public static IEnumerable<object> Values(object value, int depth)
    {
        yield return value;
        // Expansion stops past depth 3, at null, at strings (which are otherwise IEnumerable of
        // chars) and at nested Unity objects, so those are yielded but not walked into; the root
        // may still be a Unity object.
        if (depth > 3 || value == null || value is string || depth > 0 && value is Object)
            yield break;
        // Any enumerable is walked element by element instead of member by member.
        IEnumerable<object> inner = value is IEnumerable list ? list.Cast<object>() : Members(value.GetType()).Select(m => m.get(value));
        foreach (object item in inner)
            foreach (object found in Values(item, depth + 1))
                yield return found;
    }

    static IEnumerable<(string name, Func<object, object> get)> Members(Type type)
    {
        for (Type t = type; t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform) && t != typeof(Object) && t != typeof(ValueType) && t != typeof(object); t = t.BaseType)
        {
            // Engine types show public fields plus public, readable, non-indexed properties; other
            // types show fields that are public or marked SerializeField, excluding readonly and
            // NonSerialized ones.
            bool engine = t.Assembly == typeof(Object).Assembly;
            foreach (FieldInfo field in t.GetFields(Declared))
                if (!field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute)) && (field.IsPublic || !engine && field.IsDefined(typeof(SerializeField))))
                    yield return (field.Name, field.GetValue);
            if (engine)
                foreach (PropertyInfo property in t.GetProperties(Declared))
                    if (property.GetMethod != null && property.GetMethod.IsPublic && property.GetIndexParameters().Length == 0)
                        yield return (property.Name, Safe(property));
        }
    }

    static Func<object, object> Safe(PropertyInfo property)
    {
        // A getter that throws yields the inner exception's type name as its value, so one failing
        // property does not stop the dump.
        return target =>
        {
            try { return property.GetValue(target); }
            catch (TargetInvocationException exception) { return exception.InnerException.GetType().Name; }
        };
    }

    static string Format(object value, int depth)
    {
        // This check comes before the null check: Unity's bool conversion treats a destroyed
        // object as false, and such an object prints as None.
        if (value is Object unityObject)
            return unityObject ? unityObject.name : "None";
        if (value == null)
            return "null";
        Type type = value.GetType();
        if (value is string || type.IsPrimitive || type.IsEnum)
            return value is float number ? number.ToString("0.###") : value.ToString();
        if (value is IEnumerable list)
            return "[" + string.Join(", ", list.Cast<object>().Select(item => Format(item, depth + 1))) + "]";
        // Serializable types from outside the engine, and structs that do not override ToString,
        // are expanded into braces; other types, and anything past depth 3, use their own
        // ToString.
        bool plain = type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(Object).Assembly
            || type.IsValueType && type.GetMethod("ToString", Type.EmptyTypes).DeclaringType == typeof(ValueType);
        if (!plain || depth > 3)
            return value.ToString();
        return "{" + string.Join(", ", Members(type).Select(m => m.name + ": " + Format(m.get(value), depth + 1))) + "}";
    }
}

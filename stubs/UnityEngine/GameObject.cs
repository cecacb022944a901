// Stand-in for the Unity engine: a scene object holding components, with tags and active state.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        private static readonly List<GameObject> all = new List<GameObject>();
        internal static IEnumerable<GameObject> All { get { return all.ToArray(); } }
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        private bool active = true;

        public Transform transform { get; private set; }
        public string tag { get; set; } = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            transform = (Transform)Attach(typeof(Transform));
        }

        internal static void ClearAll()
        {
            foreach (GameObject g in all) { g.destroyed = true; g.components.ForEach(c => c.destroyed = true); }
            all.Clear();
        }

        internal static void Forget(GameObject g) { all.Remove(g); }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (value == active) return;
            bool before = activeInHierarchy;
            active = value;
            Engine.HierarchyChanged(this, before);
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        /// <summary>
        /// A tag that is not defined gives an empty array here, while Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return All.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!r.requiredType.IsAbstract && GetComponent(r.requiredType) == null) AddComponent(r.requiredType);
            Component c = Attach(type);
            Serializer.FillIn(c, 0);
            if (activeInHierarchy) Engine.Wake(c);
            return c;
        }

        internal Component Attach(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public Component GetComponent(Type type) { return components.FirstOrDefault(c => c && type.IsInstanceOfType(c)); }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public T[] GetComponents<T>() { return components.Where(c => c && c is T).Cast<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        /// <summary>
        /// Ignores includeInactive and always searches inactive children, as Unity does only when
        /// it is true.
        /// </summary>
        public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentInChildren<T>(); }

        /// <summary>
        /// Collects components on inactive children too, while Unity's parameterless call skips
        /// them.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>(GetComponents<T>());
            foreach (Transform child in transform.children) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            return found.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                foreach (T c in t.gameObject.GetComponents<T>()) return c;
            return default(T);
        }

        // The stand-in's SendMessage, as animation events and trigger messages use it (no receiver needed).
        internal void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy) return;
            foreach (MonoBehaviour m in GetComponents<MonoBehaviour>()) Messages.Send(m, methodName, value);
        }
    }
}

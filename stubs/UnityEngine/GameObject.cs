// Stand-in for Unity's GameObject: components, activation, tags, layers, messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true, keptOnLoad, clonePending;
        Transform _transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, Type.EmptyTypes) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            _transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            _transform.gameObjectField = this;
            this.components.Add(_transform);
            World.gameObjects.Add(this);
            foreach (Type t in components) if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
        }

        public Transform transform => _transform;
        public GameObject gameObject => this;
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted as a tag, and FindGameObjectsWithTag simply gives an empty array
        /// for one that no object carries; Unity throws when a tag that is not defined in its tag
        /// list is set or searched for.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool CompareTag(string t) => tag == t;
        public bool activeSelf => activeSelfField;
        public bool activeInHierarchy => activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == activeSelfField) return;
            bool was = activeInHierarchy;
            activeSelfField = value;
            if (was != activeInHierarchy) Activate(value, true);
        }

        // Runs Awake/OnEnable (or OnDisable, stopping coroutines) over the subtree whose activeInHierarchy changed.
        internal void Activate(bool on, bool changed)
        {
            if (clonePending || !activeSelfField) return;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    if (on) mb.Wake();
                    else { if (mb.enabledField && mb.awoken) World.Call(mb, "OnDisable"); World.StopCoroutines(mb); }
                }
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Activate(on, changed);
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        public T[] GetComponents<T>() => components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            // Only m_Type0 and m_Type1 are read, whereas Unity's RequireComponent can name a third
            // type, which Unity also adds.
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type req in new[] { r.m_Type0, r.m_Type1 })
                    if (req != null && GetComponent(req) == null) AddComponent(req);
            if (type == typeof(RectTransform)) return ReplaceTransform();
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObjectField = this;
            components.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy) mb.Wake();
            return c;
        }

        RectTransform ReplaceTransform()
        {
            if (_transform is RectTransform rt0) return rt0;
            var rt = new RectTransform { gameObjectField = this };
            rt.CopyFrom(_transform);
            components[components.IndexOf(_transform)] = rt;
            _transform = rt;
            return rt;
        }

        // Calls the method named on every script of this object, private too, with or without its parameter.
        internal void SendMessageInternal(string method, object arg)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) World.Call(mb, method, arg);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            World.GameObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
    }
}

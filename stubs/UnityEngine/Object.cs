// Stand-in for Unity's UnityEngine.Object: names, Instantiate (with its remapping), Destroy, lookups.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name = "";
        static int nextId;
        int id = ++nextId;

        public virtual string name { get => _name; set => _name = value; }
        public int GetInstanceID() => id;
        public override string ToString() => name;
        public override int GetHashCode() => id;
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, position, rotation);

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            World.pendingDestroys.Add((obj, Time.time + t));
        }
        public static void DestroyImmediate(Object obj) => World.DestroyNow(obj);

        /// <summary>
        /// Unity expects a root object, or a component on one, and warns when given a child; this
        /// stub instead marks the root of the child's hierarchy.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keptOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject go in World.GameObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (go is T t) found.Add(t);
                foreach (Component c in go.components) if (c is T tc) found.Add(tc);
            }
            return found.ToArray();
        }

        // Clones the whole hierarchy of the original; references into it are remapped to the clones.
        static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject root = original as GameObject ?? (original as Component)?.gameObject;
            // Cloning an Object that is neither a GameObject nor a Component copies every instance
            // field (private and unserialized ones too, since all is true), while Unity's
            // Instantiate carries over only serialized fields.
            if (root == null) return (Object)CopyValue(original, new Dictionary<object, object>(ReferenceEqualityComparer.Instance), true, true);
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pending = new List<(Component, Component)>();
            GameObject copy = CloneTree(root, map, pending);
            copy.name = root.name + "(Clone)";
            foreach (var (from, to) in pending) CopyFields(from, to, map);
            Transform t = copy.transform;
            if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
            else { t.position = root.transform.position; t.rotation = root.transform.rotation; }
            if (copy.activeInHierarchy) copy.Activate(true, false);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pending)
        {
            var go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            go.clonePending = true;
            go.layer = src.layer; go.tag = src.tag; go.activeSelfField = src.activeSelf;
            map[src] = go;
            Transform st = src.transform, t = go.transform;
            map[st] = t;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            if (st is RectTransform sr) ((RectTransform)t).sizeDelta = sr.sizeDelta;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.gameObjectField = go;
                go.components.Add(nc);
                map[c] = nc;
                pending.Add((c, nc));
            }
            foreach (Transform child in st) CloneTree(child.gameObject, map, pending).transform.SetParent(t, false);
            go.clonePending = false;
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            bool script = from is MonoBehaviour;
            for (Type ty = from.GetType(); ty != typeof(Component) && ty != typeof(Behaviour) && ty != typeof(MonoBehaviour); ty = ty.BaseType)
                foreach (FieldInfo f in ty.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (script && !Serialized(f)) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map, !script, false));
                }
            if (from is Behaviour b) ((Behaviour)to).enabledField = b.enabled;
        }

        static bool Serialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) return false;
            return SerializableType(f.FieldType);
        }

        static bool SerializableType(Type t)
        {
            if (t.IsArray) return SerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsValueType && t.Namespace == "UnityEngine") || t.IsDefined(typeof(SerializableAttribute), false);
        }

        // Copies a value as Unity's serialization would: Objects remapped, arrays, lists and plain classes copied.
        static object CopyValue(object v, Dictionary<object, object> map, bool all, bool top)
        {
            switch (v)
            {
                // A null field stays null in the clone, whereas Unity's serializer gives a null
                // field of a [Serializable] plain class a fresh instance.
                case null: return null;
                case string _: return v;
                case Object o when !top: return map.TryGetValue(o, out object m) ? m : o;
                case Array a:
                    var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, all, false), i);
                    return na;
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object e in l) nl.Add(CopyValue(e, map, all, false));
                    return nl;
                case Delegate d:
                    if (d.Target is Object to && map.TryGetValue(to, out object mt)) return Delegate.CreateDelegate(d.GetType(), mt, d.Method);
                    return d;
            }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || !(top || all || t.IsDefined(typeof(SerializableAttribute), false))) return v;
            if (t.IsValueType && t.Namespace == "UnityEngine") return v;
            // A plain object reached twice maps to a single copy, so two fields that shared one
            // object still share its copy; Unity's serializer copies each reference to a
            // [Serializable] class separately, leaving them unshared.
            if (map.TryGetValue(v, out object done)) return done;
            object copy = RuntimeHelpers.GetUninitializedObject(t);
            if (!t.IsValueType) map[v] = copy;
            for (Type ty = t; ty != null && ty != typeof(object); ty = ty.BaseType)
                foreach (FieldInfo f in ty.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (ty != typeof(Object)) f.SetValue(copy, CopyValue(f.GetValue(v), map, all, false));
            if (copy is Object oc) { oc.id = ++nextId; oc._name = ((Object)v)._name + "(Clone)"; }
            return copy;
        }
    }
}

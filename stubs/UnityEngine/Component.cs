// Stand-in for Unity's Component, Behaviour and MonoBehaviour: lifecycle, coroutines, Invoke.
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject gameObjectField;
        public GameObject gameObject => gameObjectField;
        public Transform transform => gameObjectField.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        // The T on this object, else on its nearest parent that has one.
        internal T InParents<T>() where T : Component
        {
            for (Transform t = transform; t != null; t = t.parent) { T c = t.GetComponent<T>(); if (c != null) return c; }
            return null;
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;
        public bool enabled
        {
            get => enabledField;
            set
            {
                if (value == enabledField) return;
                enabledField = value;
                if (this is MonoBehaviour mb && mb.awoken && gameObject.activeInHierarchy) World.Call(mb, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled => enabledField && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal void Wake()
        {
            if (!awoken) { awoken = true; World.behaviours.Add(this); World.Call(this, "Awake"); }
            if (enabledField && !destroyed && gameObject.activeInHierarchy) World.Call(this, "OnEnable");
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!"); return null; }
            var co = new Coroutine(this, routine);
            World.coroutines.Add(co);
            co.Advance();
            return co;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in World.coroutines.ToArray()) if (co.owner == this && co.routine == routine) co.Stop();
        }
        public void StopAllCoroutines() => World.StopCoroutines(this);

        public void Invoke(string methodName, float time)
        {
            World.invokes.Add((this, methodName, Time.time + time));
        }

        public static void print(object message) => Debug.Log(message);
    }
}

// Part of the engine stand-in: the one world of objects and the frame loop, as Unity runs it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class World
    {
        internal static readonly List<GameObject> gameObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour mb, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(Object obj, float time)> pendingDestroys = new List<(Object, float)>();
        internal static AsyncOperation sceneLoad;
        internal static bool inEndOfFrame;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static List<GameObject> GameObjects() => gameObjects.Where(g => !g.destroyed).ToList();

        // Calls a message on a script, private too, with its parameter or none; an IEnumerator result runs as a coroutine.
        internal static void Call(MonoBehaviour mb, string name, object arg = null)
        {
            // Found methods, and misses stored as null, are cached per type and name; the search
            // climbs base classes up to MonoBehaviour and takes the first declared method of that
            // name with at most one parameter.
            Type type = mb.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[(type, name)] = m;
            }
            if (m == null) return;
            try
            {
                object r = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
                // Any message that returns an IEnumerator starts a coroutine here, where Unity
                // allows this only for certain messages such as Start.
                if (r is IEnumerator e) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine co in coroutines) if (co.owner == mb) co.done = true;
        }

        static IEnumerable<MonoBehaviour> Live() => behaviours.ToArray().Where(b => !b.destroyed && b.started && b.isActiveAndEnabled);

        internal static void Frame()
        {
            Time.frameCount++;
            Time.timeDouble += Time.deltaTime;
            Time.unscaledDouble += Time.unscaledDeltaTime;
            Input.NewFrame();
            if (sceneLoad != null) LoadScene();
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.started && !b.destroyed && b.isActiveAndEnabled) { b.started = true; Call(b, "Start"); }
            // FixedUpdate and physics run exactly once per frame with the frame's scaled delta,
            // whereas Unity runs zero or more fixed steps per frame at its fixed timestep.
            foreach (MonoBehaviour b in Live()) Call(b, "FixedUpdate");
            EngineHooks.Physics(Time.deltaTime);
            foreach (MonoBehaviour b in Live()) Call(b, "Update");
            foreach (var inv in invokes.ToArray())
                if (Time.time >= inv.time - 1e-5f) { invokes.Remove(inv); if (!inv.mb.destroyed) Call(inv.mb, inv.method); }
            RunCoroutines(false);
            foreach (MonoBehaviour b in Live()) Call(b, "LateUpdate");
            Renderer.Visibility();
            inEndOfFrame = true;
            RunCoroutines(true);
            inEndOfFrame = false;
            foreach (var d in pendingDestroys.ToArray())
                if (Time.time >= d.time - 1e-5f) { pendingDestroys.Remove(d); DestroyNow(d.obj); }
            coroutines.RemoveAll(c => c.done);
            behaviours.RemoveAll(b => b.destroyed);
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (co.Ready(endOfFrame)) co.Advance();
        }

        static void LoadScene()
        {
            if (!sceneLoad.allowSceneActivation) { sceneLoad.progress = 0.9f; return; }
            foreach (GameObject g in GameObjects()) if (g.transform.parent == null && !g.keptOnLoad) DestroyNow(g);
            sceneLoad.progress = 1f;
            sceneLoad.isDone = true;
            sceneLoad = null;
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) if (!(c is Transform)) DestroyNow(c);
                go.transform._parent?.children.Remove(go.transform);
                go.transform._parent = null;
                go.transform.destroyed = true;
                go.destroyed = true;
                gameObjects.Remove(go);
                return;
            }
            if (obj is Transform t) { DestroyNow(t.gameObject); return; }
            if (obj is MonoBehaviour mb)
            {
                if (mb.awoken && mb.isActiveAndEnabled) Call(mb, "OnDisable");
                if (mb.awoken) Call(mb, "OnDestroy");
                StopCoroutines(mb);
            }
            obj.destroyed = true;
            if (obj is Component comp) comp.gameObject.components.Remove(comp);
        }

        internal static void Clear()
        {
            gameObjects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroys.Clear();
            sceneLoad = null; inEndOfFrame = false;
        }
    }
}

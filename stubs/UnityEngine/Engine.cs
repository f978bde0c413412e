// Stand-in for the Unity engine (Unity is not on this machine): the frame loop, scene loading,
// coroutines and prefab copies. The host program registers the scenes and drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float deltaTime = 0.02f;
        public static double time;
        public static string scene;
        public static readonly List<GameObject> roots = new List<GameObject>();
        internal static bool building;
        internal static string pending;
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static void AddScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Destroys the old scene's objects, builds the new one, then wakes it.</summary>
        public static void LoadScene(string name)
        {
            foreach (var go in roots.ToArray()) go.DestroyNow();
            coroutines.Clear();
            loads.Clear();
            pending = null;
            scene = name;
            building = true;
            try { scenes[name](); }
            finally { building = false; }
            foreach (var go in roots.ToArray()) Wake(go);
        }

        /// <summary>One frame: Start for new behaviours, Update, coroutines, then a pending scene switch.</summary>
        public static void Frame()
        {
            time += deltaTime;
            foreach (var op in loads.ToArray()) op.Step();
            var all = new List<MonoBehaviour>();
            foreach (var go in roots.ToArray()) Collect(go, all);
            foreach (var b in all)
                if (!b.started && b.isActiveAndEnabled) { b.started = true; Call(b, "Start"); }
            foreach (var b in all)
                if (b.started && b.isActiveAndEnabled) Call(b, "Update");
            foreach (var c in coroutines.ToArray())
                if (coroutines.Contains(c)) c.Step();
            Input.EndFrame();
            if (pending != null) LoadScene(pending);
        }

        static void Collect(GameObject go, List<MonoBehaviour> all)
        {
            if (!go.activeSelf) return;
            all.AddRange(go.components.OfType<MonoBehaviour>());
            foreach (var t in go.transform.children.ToArray()) Collect(t.gameObject, all);
        }

        /// <summary>Calls a script's message method if it has one; an exception is printed, as Unity logs it.</summary>
        internal static void Call(object target, string method, params object[] args)
        {
            var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null || m.GetParameters().Length != args.Length) return;
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
        }

        /// <summary>Awake for the behaviours of an active scene object and its children, once each.</summary>
        internal static void Wake(GameObject go)
        {
            if (building || !go.activeInHierarchy) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToArray())
                if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            foreach (var t in go.transform.children.ToArray()) Wake(t.gameObject);
        }

        /// <summary>Coroutines end when their object is destroyed or made inactive.</summary>
        internal static void StopInactive()
        {
            coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
        }

        /// <summary>A copy of a prefab: its objects and components, with references inside it pointed at the copy.</summary>
        internal static GameObject Clone(GameObject source)
        {
            var map = new Dictionary<object, object>();
            var copy = CopyTree(source, map);
            foreach (var c in map.Values.OfType<Component>().ToArray())
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var v = f.GetValue(c);
                        if (v != null && map.TryGetValue(v, out var mapped)) f.SetValue(c, mapped);
                        else if (v is Array a) f.SetValue(c, a.Clone());
                        else if (v is ICollection) f.SetValue(c, Activator.CreateInstance(f.FieldType, v));
                    }
            return copy;
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name);
            go.activeSelf = source.activeSelf;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var c in source.components)
            {
                if (c is Transform) continue;
                var k = c.Copy();
                k.gameObject = go;
                if (k is MonoBehaviour b) b.awoken = b.started = false;
                go.components.Add(k);
                map[c] = k;
            }
            foreach (var t in source.transform.children) CopyTree(t.gameObject, map).transform.parent = go.transform;
            return go;
        }
    }

    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal bool done;
        object wait;
        double until;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            Engine.coroutines.Add(this);
            Step();
        }

        /// <summary>Runs on to the next yield unless it still waits: a frame (null, true), seconds, another coroutine or a load.</summary>
        internal void Step()
        {
            if (wait is Coroutine c && !c.done) return;
            if (wait is AsyncOperation op && !op.isDone) return;
            if (wait is WaitForSeconds && Engine.time < until - 1e-6) return;
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Console.WriteLine(e); more = false; }
            if (!more)
            {
                done = true;
                Engine.coroutines.Remove(this);
                return;
            }
            wait = routine.Current;
            if (wait is WaitForSeconds w) until = Engine.time + w.seconds;
        }
    }
}

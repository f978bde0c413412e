// Stand-in for Unity's objects (Unity is not on this machine): GameObject, Transform and the
// component classes, with the members that the scripts and the host call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public bool activeSelf { get; internal set; } = true;
        internal bool destroyed;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        /// <summary>An object made while a scene is built is one of that scene's roots.</summary>
        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (Engine.building) Engine.roots.Add(this);
        }

        public bool activeInHierarchy => activeSelf && !destroyed
            && (transform.parent != null ? transform.parent.gameObject.activeInHierarchy : Engine.roots.Contains(this));

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (value) Engine.Wake(this);
            else Engine.StopInactive();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            Engine.Wake(this);
            return c;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() where T : class => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() where T : class => GetComponentsInChildren<T>().FirstOrDefault();

        /// <summary>This object's components and those of its active children, depth first.</summary>
        public T[] GetComponentsInChildren<T>() where T : class
        {
            var list = new List<T>(components.OfType<T>());
            foreach (var t in transform.children)
                if (t.gameObject.activeSelf) list.AddRange(t.gameObject.GetComponentsInChildren<T>());
            return list.ToArray();
        }

        /// <summary>
        /// With no method of that name nothing happens and nothing is logged, unlike Unity's
        /// default, which logs an error when no receiver is found.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToArray()) Engine.Call(b, methodName, value);
        }

        /// <summary>The first active scene object of that name.</summary>
        public static GameObject Find(string name)
        {
            // Only a plain name is matched, whereas Unity's Find also takes a path with slashes.
            foreach (var root in Engine.roots.ToArray())
            {
                var found = Find(root, name);
                if (found != null) return found;
            }
            return null;
        }

        static GameObject Find(GameObject go, string name)
        {
            if (!go.activeSelf) return null;
            if (go.name == name) return go;
            foreach (var t in go.transform.children)
            {
                var found = Find(t.gameObject, name);
                if (found != null) return found;
            }
            return null;
        }

        internal void DestroyNow()
        {
            if (destroyed) return;
            transform.parent = null;
            Engine.roots.Remove(this);
            var all = GetAll(new List<GameObject>());
            foreach (var go in all) go.destroyed = true;
            Engine.StopInactive();
            foreach (var go in all)
                foreach (var b in go.components.OfType<MonoBehaviour>().ToArray())
                    if (b.awoken) Engine.Call(b, "OnDestroy");
        }

        List<GameObject> GetAll(List<GameObject> list)
        {
            list.Add(this);
            foreach (var t in transform.children) t.gameObject.GetAll(list);
            return list;
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() where T : class => gameObject.GetComponents<T>();
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Runs the routine to its first yield now, then on the frames.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) => new Coroutine(this, routine);

        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance
                | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            return StartCoroutine((IEnumerator)m.Invoke(this, new[] { value }));
        }

        public void StopAllCoroutines() => Engine.coroutines.RemoveAll(c => c.owner == this);

        /// <summary>
        /// Destroys at once, OnDestroy calls included, whereas Unity's Destroy waits until the end
        /// of the current frame.
        /// </summary>
        public static void Destroy(GameObject obj) => obj.DestroyNow();
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform FindChild(string childName) => children.Find(c => c.name == childName);

        /// <summary>
        /// Setting the parent keeps localPosition, so the world position moves; Unity's parent
        /// setter keeps the world position instead.
        /// </summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                Engine.roots.Remove(gameObject);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        /// <summary>World position: the parents' positions and scales applied (rotation is not).</summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
            set
            {
                if (parent == null) { localPosition = value; return; }
                Vector3 s = parent.lossyScale, d = value - parent.position;
                localPosition = new Vector3(d.x / s.x, d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }
    }
}

// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Transform,
// MonoBehaviour): no Unity here. Objects, the hierarchy and the script messages behave as Unity's do in the
// parts that the game's scripts use; UnityHost runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => (T)UnityHost.Clone(original, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => (T)UnityHost.Clone(original, position);
        public static void Destroy(Object obj) => UnityHost.DestroyLater(obj, 0);
        public static void Destroy(Object obj, float t) => UnityHost.DestroyLater(obj, t);
        public static void DestroyImmediate(Object obj) => UnityHost.DestroyNow(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            // A component or a child object here marks its whole root object as kept, unlike
            // Unity, which keeps only root objects and warns when it is given a child.
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keep = true;
        }
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) =>
            UnityHost.SceneObjects(true).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep, isPrefab;
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            // Every game object in this stub gets a RectTransform, unlike Unity, where a new game
            // object gets a plain Transform.
            Attach(new RectTransform());
            UnityHost.AddRoot(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool inScene => !destroyed && !transform.root.gameObject.isPrefab;

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }
        public T AddComponent<T>() where T : Component, new()
        {
            var c = (T)Attach(new T());
            UnityHost.Added(c);
            return c;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponentInChildren<T>() => Descendants(true).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        internal IEnumerable<GameObject> Descendants(bool activeOnly)
        {
            if (activeOnly && !activeInHierarchy) yield break;
            yield return this;
            foreach (var child in transform.children.ToList())
                foreach (var g in child.gameObject.Descendants(activeOnly)) yield return g;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            UnityHost.ActiveChanged(this, was);
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
            => UnityHost.Send(new[] { this }, methodName, value, options);
        public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);
        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
            => UnityHost.Send(Descendants(true), methodName, parameter, options);
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            var chain = new List<GameObject>();
            for (var t = transform; t != null; t = t.parent) chain.Add(t.gameObject);
            UnityHost.Send(chain, methodName, value, options);
        }

        /// <summary>
        /// A name containing '/' is matched as a whole name in this stub, unlike Unity, which reads
        /// it as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => UnityHost.SceneObjects(true).FirstOrDefault(g => g.name == name);
        /// <summary>
        /// Any tag string is accepted in this stub, and a tag no object has gives null, unlike
        /// Unity, which throws for a tag that is not defined in its tag list.
        /// </summary>
        public static GameObject FindWithTag(string tag) => UnityHost.SceneObjects(true).FirstOrDefault(g => g.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => UnityHost.SceneObjects(true).Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
            => gameObject.BroadcastMessage(methodName, parameter, options);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get => _parent; set => SetParent(value, true); }
        public Transform root => _parent == null ? this : _parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Vector3 position
        {
            // World position in this stub is the plain sum of the local positions up the chain and
            // ignores the parents' rotation and scale, unlike Unity's Transform.
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            var go = gameObject;
            bool was = go.activeInHierarchy, wasInScene = go.inScene;
            var world = position;
            if (_parent != null) _parent.children.Remove(this); else UnityHost.RemoveRoot(go);
            _parent = p;
            if (p != null) p.children.Add(this); else UnityHost.AddRoot(go);
            if (worldPositionStays) position = world;
            if (wasInScene == go.inScene) UnityHost.ActiveChanged(go, was);
        }
        public void DetachChildren() { foreach (var child in children.ToList()) child.SetParent(null, true); }
    }

    /// <summary>
    /// Behaviour has no enabled flag in this stub, unlike Unity, so a script cannot be switched off
    /// on its own; only its game object's active state stops it.
    /// </summary>
    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, onEnabled, started;

        public static void print(object message) => Debug.Log(message);
        public Coroutine StartCoroutine(IEnumerator routine) => UnityHost.StartCoroutine(this, routine);
        public void Invoke(string methodName, float time) => UnityHost.Invoke(this, methodName, time);
        public bool IsInvoking(string methodName) => UnityHost.IsInvoking(this, methodName);
    }
}

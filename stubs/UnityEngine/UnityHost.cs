// The host side of the engine stand-in, not a Unity API: what the Unity player does around the scripts.
// A host program (the example, the tests) registers scenes, loads one, runs frames, sets input for a frame and
// sends pause and quit. The engine stand-in's classes call in here for lifecycle, messages, coroutines,
// delayed destroys and scene switches.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class UnityHost
    {
        public const float FrameTime = 1f / 30f;
        // Every line that Debug.Log, print, OpenURL and the plugin stand-ins write, in order.
        public static readonly List<string> Log = new List<string>();
        public static bool QuitRequested { get; private set; }
        public static int LoadedScene { get; private set; } = -1;

        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static readonly List<Component> madeWhileBuilding = new List<Component>();
        static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static int? pendingScene;
        static int frame, quiet;
        static bool building;

        public static void AddScene(int index, string name, Action build) => scenes[index] = (name, build);

        // Loads a scene at once, as the player does at launch.
        public static void LoadScene(int index) => Switch(index);

        // A game object outside the scene: no messages, not found by Find; Instantiate copies it in.
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name) { isPrefab = true };
            roots.Remove(go);
            return go;
        }

        public static IEnumerable<GameObject> Roots => roots.Where(r => !r.destroyed).ToList();

        public static void Collide(GameObject target, GameObject other) =>
            Send(new[] { target }, "OnCollisionEnter", new Collision(other), SendMessageOptions.DontRequireReceiver);

        public static void PressKey(KeyCode key) => Input.keysUp.Add(key);
        public static void SetTouches(params Touch[] touches) { Input.touches.Clear(); Input.touches.AddRange(touches); }

        public static void Pause(bool paused) => Send(SceneObjects(true), "OnApplicationPause", paused, SendMessageOptions.DontRequireReceiver);

        internal static void Quit()
        {
            Send(SceneObjects(true), "OnApplicationQuit", null, SendMessageOptions.DontRequireReceiver);
            QuitRequested = true;
        }

        // Runs frames for the given seconds of frame time (at least one frame).
        public static void Run(float seconds)
        {
            int n = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < n && !QuitRequested; i++) Frame();
        }

        public static void Frame()
        {
            frame++;
            DestroyDue();
            // Every frame in this stub lasts exactly FrameTime times timeScale, unlike Unity,
            // where deltaTime follows real elapsed time; so Run(1) is always 30 frames and 1 s of
            // Time.time at a timeScale of 1.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            var live = Behaviours().ToList();
            foreach (var b in live.Where(b => !b.started && Alive(b)))
            {
                b.started = true;
                if (Call(b, "Start") is IEnumerator routine) StartCoroutine(b, routine);
            }
            // Only Start and Update are called each frame in this stub; Unity also calls
            // FixedUpdate, LateUpdate and other per-frame messages, which scripts here never
            // receive.
            foreach (var b in live.Where(b => b.started && Alive(b))) Call(b, "Update");
            foreach (var c in coroutines.ToList())
            {
                if (!Alive(c.owner)) coroutines.Remove(c);
                else if (c.Ready(frame)) c.Step(frame);
            }
            foreach (var i in invokes.Where(i => i.due <= Time.time).ToList())
            {
                invokes.Remove(i);
                if (i.owner != null) Call(i.owner, i.method);
            }
            DestroyDue();
            foreach (var op in loads.ToList())
            {
                // Async loads in this stub advance a fixed 0.25 per frame and switch scenes on the
                // fourth frame after LoadAsync (0.25, 0.5, 0.75, 1), unlike Unity, where progress
                // follows the real loading.
                op.progress = Math.Min(1f, op.progress + 0.25f);
                if (op.progress >= 1f && !op.isDone) Switch(op.scene);
            }
            if (pendingScene is int s) { pendingScene = null; Switch(s); }
            Input.keysUp.Clear();
            Input.touches.Clear();
        }

        // Clears the whole engine state: scenes stay registered. For hosts that start over in one process.
        public static void Reset()
        {
            MarkDestroyed(roots.SelectMany(r => r.Descendants(false)).ToList());
            roots.Clear(); destroys.Clear(); invokes.Clear(); coroutines.Clear(); loads.Clear(); Log.Clear();
            pendingScene = null; QuitRequested = false; LoadedScene = -1;
            Time.time = Time.timeSinceLevelLoad = 0; Time.timeScale = 1;
            Input.keysUp.Clear(); Input.touches.Clear();
            PlayerPrefs.Reload();
            GooglePlayConnection.ResetState();
            GooglePlayManager.scores.Clear();
            AndroidNotificationManager.launchCleared = false;
            UnityEngine.Advertisements.Advertisement.result = UnityEngine.Advertisements.ShowResult.Failed;
            Heyzap.HZIncentivizedAd.listener = null;
        }

        internal static int SceneIndex(string name) => scenes.First(s => s.Value.name == name).Key;
        internal static void LoadAtEndOfFrame(int index) => pendingScene = index;
        internal static AsyncOperation LoadAsync(int index)
        {
            var op = new AsyncOperation { scene = index };
            loads.Add(op);
            return op;
        }

        static void Switch(int index)
        {
            foreach (var root in roots.ToList()) if (!root.keep) DestroyNow(root);
            LoadedScene = index;
            Time.timeSinceLevelLoad = 0;
            RenderSettings.skybox = null;
            foreach (var op in loads.Where(o => o.scene == index).ToList()) { op.progress = 1; op.isDone = true; loads.Remove(op); }
            building = true;
            madeWhileBuilding.Clear();
            try { scenes[index].build(); }
            finally { building = false; }
            foreach (var c in madeWhileBuilding.ToList())
                if (c is MonoBehaviour b && c.gameObject.inScene && c.gameObject.activeInHierarchy) Enable(b);
        }

        internal static IEnumerable<GameObject> SceneObjects(bool activeOnly) =>
            roots.ToList().Where(r => !r.destroyed).SelectMany(r => r.Descendants(activeOnly));

        static IEnumerable<MonoBehaviour> Behaviours() =>
            SceneObjects(true).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.awoken);

        static bool Alive(MonoBehaviour b) => b != null && b.gameObject.inScene && b.gameObject.activeInHierarchy;

        internal static void AddRoot(GameObject go) { if (!go.isPrefab) roots.Add(go); }
        internal static void RemoveRoot(GameObject go) => roots.Remove(go);

        internal static void Added(Component c)
        {
            if (building) madeWhileBuilding.Add(c);
            else if (quiet == 0 && c is MonoBehaviour b && c.gameObject.inScene && c.gameObject.activeInHierarchy) Enable(b);
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (building || quiet > 0 || !go.inScene) return;
            bool now = go.activeInHierarchy;
            if (now && !was) foreach (var g in go.Descendants(true).ToList()) foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) Enable(b);
            if (was && !now) Disable(go);
        }

        static void Enable(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (!b.onEnabled && Alive(b)) { b.onEnabled = true; Call(b, "OnEnable"); }
        }

        static void Disable(GameObject go)
        {
            foreach (var b in go.Descendants(false).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.onEnabled).ToList())
            {
                b.onEnabled = false;
                Call(b, "OnDisable");
            }
        }

        // Destroy without a delay takes effect after the current frame's scripts, and before the next frame's
        // Start, so an object destroyed in its Awake never starts.
        static void DestroyDue()
        {
            foreach (var d in destroys.Where(d => d.due <= Time.time).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
        }

        internal static void DestroyLater(Object obj, float t) => destroys.Add((obj, Time.time + t));

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            // Destroying a Transform in this stub destroys its whole game object, unlike Unity,
            // which refuses to destroy a Transform component and logs an error.
            if (obj is Component c && !(obj is Transform))
            {
                if (c is MonoBehaviour b && b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable"); }
                if (c is MonoBehaviour a && a.awoken) Call(a, "OnDestroy");
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            var go = obj as GameObject ?? ((Component)obj).gameObject;
            Disable(go);
            var all = go.Descendants(false).ToList();
            foreach (var b in all.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.awoken).ToList()) Call(b, "OnDestroy");
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            roots.Remove(go);
            MarkDestroyed(all);
        }

        static void MarkDestroyed(List<GameObject> objects)
        {
            foreach (var g in objects)
            {
                g.destroyed = true;
                foreach (var c in g.components) c.destroyed = true;
            }
        }

        internal static Object Clone(Object original, Vector3? position)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            quiet++;
            GameObject copy;
            try
            {
                copy = CopyTree(source, null, map);
                foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                    CopyFields(pair.Key, pair.Value, map);
            }
            finally { quiet--; }
            copy.name = source.name + "(Clone)";
            if (position is Vector3 p) copy.transform.position = p;
            if (building) madeWhileBuilding.AddRange(map.Values.OfType<Component>());
            else ActiveChanged(copy, false);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.activeSelf = source.activeSelf;
            if (parent != null) copy.transform.SetParent(parent, false);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            ((RectTransform)copy.transform).sizeDelta = ((RectTransform)source.transform).sizeDelta;
            foreach (var c in source.components.Skip(1))
                map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            foreach (var child in source.transform.children) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static readonly Type[] engineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

        /// <summary>
        /// Every instance field is copied in this stub, private and NonSerialized ones included,
        /// and an object of a non-serializable class or a dictionary is shared by reference;
        /// Unity's Instantiate copies only serialized fields and leaves the rest at their initial
        /// values.
        /// </summary>
        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != null && !engineBases.Contains(t) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
                    return arr;
                case IList list when v.GetType().IsGenericType:
                    var copy = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var item in list) copy.Add(CopyValue(item, map));
                    return copy;
            }
            var type = v.GetType();
            if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type))
            {
                var copy = Activator.CreateInstance(type, true);
                CopyFields(v, copy, map);
                return copy;
            }
            return v;
        }

        internal static void Send(IEnumerable<GameObject> targets, string method, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var b in targets.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
                if (Method(b.GetType(), method) != null) { received = true; Call(b, method, value); }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // Looked up once per type and name: Update is called this way for every script, every frame.
        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            MethodInfo m = null;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        // Calls a script's message method as Unity does: any visibility; an exception is logged and the frame goes on.
        internal static object Call(MonoBehaviour b, string name, object value = null)
        {
            var m = Method(b.GetType(), name);
            if (m == null) return null;
            var ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null
                : new[] { value is IConvertible && ps[0].ParameterType.IsPrimitive ? Convert.ChangeType(value, ps[0].ParameterType) : value };
            try { return m.Invoke(b, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + b.GetType().Name + "." + name + ")"); return null; }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            c.Step(frame);
            return c;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time) => invokes.Add((owner, method, Time.time + time));
        internal static bool IsInvoking(MonoBehaviour owner, string method) => invokes.Any(i => i.owner == owner && i.method == method);

        internal static void Finished(Coroutine c) => coroutines.Remove(c);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        object wait;
        int startedFrame;
        float until;

        internal bool Ready(int frame)
        {
            if (frame <= startedFrame) return false;
            switch (wait)
            {
                case WaitForSeconds _: return Time.time >= until;
                case AsyncOperation op: return op.isDone;
                case WWW www: return www.Wait();
                // Any other yielded value resumes on the next frame in this stub, a Coroutine
                // included, unlike Unity, where yielding a Coroutine waits until that coroutine
                // finishes.
                default: return true;
            }
        }

        internal void Step(int frame)
        {
            startedFrame = frame;
            try
            {
                if (routine.MoveNext())
                {
                    wait = routine.Current;
                    if (wait is WaitForSeconds w) until = Time.time + w.seconds;
                    return;
                }
            }
            catch (Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message + " (coroutine of " + owner.GetType().Name + ")"); }
            UnityHost.Finished(this);
        }
    }
}

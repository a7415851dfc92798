// Stand-in for the Unity engine's object model and frame loop (UnityEngine.Object, GameObject,
// Component, Transform, Behaviour, MonoBehaviour, Time, Debug, coroutines). Not Unity's code: a plain
// host that calls the game's scripts the way Unity does. The static Engine class is the stand-in's own
// API for the host (example/ and tests/): build a scene, Step frames, Reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        public virtual string name { get => objectName; set => objectName = value; }
        internal bool destroyed;

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().Name + ")";

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (!Alive(obj)) return;
            double due = Engine.time + t;
            if (!Engine.destroys.TryGetValue(obj, out double d) || due < d) Engine.destroys[obj] = due;
        }

        public static T Instantiate<T>(T original) where T : Object => Clone(original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Clone(original, position, rotation);

        static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            // Only a GameObject or a component can be copied here. Any other Object, such as an
            // AudioClip, fails this cast with InvalidCastException, where Unity's Instantiate
            // copies it.
            GameObject src = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = Cloner.Copy(src);
            if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation.Value; }
            Engine.Enter(copy);
            if (original is GameObject) return (T)(Object)copy;
            return (T)(Object)copy.components[src.components.IndexOf((Component)(Object)original)];
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool active = true, prefab;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform());
            components[0].gameObject = this;
            Engine.Enter(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool inScene => !destroyed && !transform.root.gameObject.prefab;

        public void SetActive(bool value)
        {
            if (active == value) return;
            var before = Engine.ActiveBehaviours(this);
            active = value;
            Engine.ActivationChanged(this, before);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            // Outside a frame, this script's Awake and OnEnable wait for the next Step; Unity
            // calls them inside AddComponent on an active object.
            Engine.Enter(this);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (!c.destroyed && c is T t) return t;
            return default;
        }
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (var child in transform.children)
                if (child.gameObject.activeInHierarchy && (found = child.gameObject.GetComponentInChildren<T>()) != null) return found;
            return default;
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        /// <summary>
        /// In both tag lookups any tag string is accepted, and an unknown one simply finds nothing;
        /// Unity throws a UnityException for a tag not defined in its tag list.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var go in Engine.objects) if (go.tag == tag && go.activeInHierarchy && go.inScene) return go;
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.FindAll(go => go.tag == tag && go.activeInHierarchy && go.inScene).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public bool CompareTag(string t) => gameObject.tag == t;
        // Engine state a copy takes over beside the public fields (Instantiate).
        internal virtual void CopyFrom(Component src) { }
    }

    public class Transform : Component
    {
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get => localPos; set { if (Valid(value)) localPos = value; } }
        public Quaternion localRotation { get => localRot; set { if (Valid(value)) localRot = value; } }
        public Vector3 position
        {
            // No scale is kept, so a child's world position ignores its parents' scale, which
            // Unity's position includes.
            get => parentT == null ? localPos : parentT.position + parentT.rotation * localPos;
            set { if (Valid(value)) localPos = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position); }
        }
        public Quaternion rotation
        {
            get => parentT == null ? localRot : parentT.rotation * localRot;
            set { if (Valid(value)) localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }
        public Transform parent
        {
            get => parentT;
            set
            {
                Vector3 p = position; Quaternion r = rotation;
                parentT?.children.Remove(this);
                parentT = value;
                parentT?.children.Add(this);
                position = p; rotation = r;
                Engine.Enter(gameObject);
            }
        }
        public Transform root => parentT == null ? this : parentT.root;
        internal void Attach(Transform p) { parentT = p; p.children.Add(this); }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        // Unity refuses NaN positions and rotations with an error and keeps the old value.
        bool Valid(Vector3 v) { if (v.IsNaN) Debug.LogError(name + ": position assign attempt is not valid " + v); return !v.IsNaN; }
        bool Valid(Quaternion q) { if (q.IsNaN) Debug.LogError(name + ": rotation assign attempt is not valid " + q); return !q.IsNaN; }

        internal override void CopyFrom(Component src)
        {
            var t = (Transform)src;
            localPos = t.localPos; localRot = t.localRot;
        }
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                bool was = Engine.IsLive(this);
                on = value;
                if (this is MonoBehaviour mb && mb.awoken && gameObject.activeInHierarchy && was != Engine.IsLive(this))
                    Engine.Call(mb, value ? "OnEnable" : "OnDisable");
            }
        }
        internal override void CopyFrom(Component src) => on = ((Behaviour)src).on;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Timer { owner = this, method = methodName, due = Engine.time + time });
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            if (repeatRate <= 0.00001f) { Debug.LogError("Invoke repeat rate has to be larger than 0.00001F"); return; }
            Engine.invokes.Add(new Engine.Timer { owner = this, method = methodName, due = Engine.time + time, repeat = repeatRate });
        }
        public void CancelInvoke() => Engine.invokes.RemoveAll(t => t.owner == (object)this);
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(t => t.owner == (object)this && t.method == methodName);

        public Coroutine StartCoroutine(string methodName)
        {
            var m = Engine.Find(GetType(), methodName, 0);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(co);
            Engine.Advance(co);
            return co;
        }
        public void StopAllCoroutines() => Engine.coroutines.RemoveAll(c => c.owner == this);
    }

    public class Coroutine { internal MonoBehaviour owner; internal IEnumerator routine; internal double resumeAt; internal int resumeFrame; }

    public class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }

    public static class Time
    {
        public static float deltaTime, time, timeSinceLevelLoad;
        public static float timeScale = 1f, fixedDeltaTime = 0.02f, maximumDeltaTime = 0.3333333f;
    }

    public static class Debug
    {
        // Stand-in: everything logged is kept here for the host to read.
        public static readonly List<string> log = new List<string>();
        public static void Log(object message) => log.Add("" + message);
        public static void LogError(object message) => log.Add("Error: " + message);
        public static void DrawRay(Vector3 start, Vector3 dir) => log.Add("DrawRay " + start + " " + dir);
    }

    /// <summary>Stand-in API: the host's hand on the frame loop.</summary>
    public static class Engine
    {
        internal class Timer { public MonoBehaviour owner; public string method; public double due; public float repeat; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Timer> invokes = new List<Timer>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<Object, double> destroys = new Dictionary<Object, double>();
        static readonly List<GameObject> waking = new List<GameObject>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static double time;
        static double fixedTime;
        static bool inFrame;
        static int frameCount;

        /// <summary>A GameObject kept out of the scene: no callbacks, not found by tag or physics.</summary>
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name) { prefab = true };
            objects.Remove(go);
            waking.Remove(go);
            return go;
        }

        /// <summary>Clears the scene, time, input, PlayerPrefs and the log, and seeds Random.</summary>
        public static void Reset(int seed = 0)
        {
            foreach (var go in objects) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
            objects.Clear(); invokes.Clear(); coroutines.Clear(); destroys.Clear(); waking.Clear();
            time = fixedTime = 0; frameCount = 0;
            Time.time = Time.timeSinceLevelLoad = Time.deltaTime = 0; Time.timeScale = 1; Time.fixedDeltaTime = 0.02f;
            Input.Clear(); PlayerPrefs.Clear(); Debug.log.Clear(); Physics.Clear();
            Random.rng = new System.Random(seed);
        }

        /// <summary>Runs frames of dt seconds until the given game time has passed.</summary>
        public static void Run(float seconds, float dt = 0.02f)
        {
            for (float t = 0; t < seconds - 1e-5f; t += dt) Step(dt);
        }

        /// <summary>One frame: Awake/OnEnable, Start, FixedUpdate with physics, Update, agents, Invoke timers,
        /// coroutines, LateUpdate, then destroys.</summary>
        public static void Step(float dt = 0.02f)
        {
            inFrame = true;
            frameCount++;
            Wake();
            foreach (var mb in Live()) if (!mb.started && IsLive(mb)) { mb.started = true; Call(mb, "Start"); }
            Time.deltaTime = Math.Min(dt, Time.maximumDeltaTime) * Time.timeScale;
            if (Time.timeScale > 0)
            {
                float frameDelta = Time.deltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                while (fixedTime + Time.fixedDeltaTime <= time + frameDelta + 1e-6)
                {
                    fixedTime += Time.fixedDeltaTime;
                    foreach (var mb in Live()) if (mb.started && IsLive(mb)) Call(mb, "FixedUpdate");
                    Physics.Simulate(Time.fixedDeltaTime);
                }
                Time.deltaTime = frameDelta;
            }
            time += Time.deltaTime;
            Time.time = Time.timeSinceLevelLoad = (float)time;
            foreach (var mb in Live()) if (mb.started && IsLive(mb)) Call(mb, "Update");
            UnityEngine.AI.NavMeshAgent.MoveAll(Time.deltaTime);
            foreach (var t in invokes.ToArray())
                while (invokes.Contains(t) && t.due <= time + 1e-6)
                {
                    if (t.owner.destroyed) { invokes.Remove(t); break; }
                    if (t.repeat > 0) t.due += t.repeat; else invokes.Remove(t);
                    Call(t.owner, t.method, true);
                }
            foreach (var co in coroutines.ToArray())
                if (coroutines.Contains(co) && co.resumeAt <= time + 1e-6 && co.resumeFrame < frameCount) Advance(co);
            foreach (var mb in Live()) if (mb.started && IsLive(mb)) Call(mb, "LateUpdate");
            foreach (var pair in new List<KeyValuePair<Object, double>>(destroys))
                if (pair.Value <= time + 1e-6) { destroys.Remove(pair.Key); DestroyNow(pair.Key); }
            inFrame = false;
        }

        internal static void Advance(Coroutine co)
        {
            if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); return; }
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); more = false; }
            if (!more) { coroutines.Remove(co); return; }
            co.resumeFrame = frameCount;
            // Any yield other than WaitForSeconds, including a Coroutine from StartCoroutine,
            // resumes on the next frame. Unity waits for a yielded coroutine to finish and honours
            // WaitForFixedUpdate and WaitForEndOfFrame.
            co.resumeAt = co.routine.Current is WaitForSeconds w ? time + w.seconds : 0;
        }

        internal static bool IsLive(Behaviour b) => b.enabled && !b.destroyed && b.gameObject.activeInHierarchy && b.gameObject.inScene;

        static IEnumerable<MonoBehaviour> Live()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in objects.ToArray())
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed && go.inScene) list.Add(mb);
            return list;
        }

        internal static MethodInfo Find(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out var m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length == args) { m = mi; break; }
            return methods[(type, name, args)] = m;
        }

        /// <summary>Calls a message on a behaviour by name, as Unity does; a throw is logged and the loop goes on.</summary>
        public static void Call(MonoBehaviour mb, string method, bool required = false, params object[] args)
        {
            var m = Find(mb.GetType(), method, args.Length);
            if (m == null) { if (required) Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + method + " couldn't be called."); return; }
            try { m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        /// <summary>Sends a message to every script on the object, as SendMessage does.</summary>
        public static void Send(GameObject go, string method, params object[] args)
        {
            // Unlike SendMessage, a method that no script has is skipped without an error. The
            // message is also sent while the object is inactive, which SendMessage does not do.
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Call(mb, method, false, args);
        }

        // A new or re-parented object: its scripts wake at once inside a frame, else when the next frame begins.
        internal static void Enter(GameObject go)
        {
            if (!go.inScene) { objects.Remove(go); return; }
            if (!objects.Contains(go)) objects.Add(go);
            foreach (var child in go.transform.children.ToArray()) Enter(child.gameObject);
            if (!waking.Contains(go)) waking.Add(go);
            if (inFrame) Wake();
        }

        static void Wake()
        {
            while (waking.Count > 0)
            {
                var go = waking[0];
                waking.RemoveAt(0);
                if (!go.inScene || !go.activeInHierarchy) continue;
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed)
                    {
                        mb.awoken = true;
                        Call(mb, "Awake");
                        if (IsLive(mb)) Call(mb, "OnEnable");
                    }
            }
        }

        internal static List<MonoBehaviour> ActiveBehaviours(GameObject go)
        {
            var list = new List<MonoBehaviour>();
            Collect(go, list);
            return list;
        }
        static void Collect(GameObject go, List<MonoBehaviour> list)
        {
            foreach (var c in go.components) if (c is MonoBehaviour mb && mb.awoken && IsLive(mb)) list.Add(mb);
            foreach (var child in go.transform.children) Collect(child.gameObject, list);
        }

        internal static void ActivationChanged(GameObject go, List<MonoBehaviour> before)
        {
            var after = ActiveBehaviours(go);
            foreach (var mb in before)
                if (!after.Contains(mb)) { coroutines.RemoveAll(c => c.owner == mb); Call(mb, "OnDisable"); }
            foreach (var mb in after) if (!before.Contains(mb)) Call(mb, "OnEnable");
            if (go.activeInHierarchy) Enter(go);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            // A Transform is not treated as a component here: destroying one removes its whole
            // GameObject, whereas Unity refuses to destroy a Transform and logs an error.
            if (obj is Component comp && !(obj is Transform))
            {
                if (comp is MonoBehaviour mb && mb.awoken)
                {
                    if (IsLive(mb)) Call(mb, "OnDisable");
                    Call(mb, "OnDestroy");
                }
                comp.destroyed = true;
                comp.gameObject.components.Remove(comp);
                return;
            }
            var go = obj as GameObject ?? ((Component)obj).gameObject;
            foreach (var mb in ActiveBehaviours(go)) Call(mb, "OnDisable");
            go.transform.parent?.children.Remove(go.transform);
            MarkDestroyed(go);
        }
        static void MarkDestroyed(GameObject go)
        {
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
            objects.Remove(go);
            foreach (var child in go.transform.children.ToArray()) MarkDestroyed(child.gameObject);
        }
    }

    // Instantiate's deep copy: the hierarchy, every component's public fields, references inside the
    // copied hierarchy re-pointed to the copies.
    static class Cloner
    {
        internal static GameObject Copy(GameObject src)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(src, null, map);
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform))
                {
                    CopyFields(c, (Component)pair.Value, map);
                    ((Component)pair.Value).CopyFrom(c); // after the fields: a renderer's material is its own
                }
            return copy;
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = Engine.Prefab(src.name + "(Clone)");
            go.prefab = false;
            go.tag = src.tag; go.layer = src.layer; go.active = src.active;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.CopyFrom(src.transform);
            if (parent != null) go.transform.Attach(parent);
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.gameObject = go;
                go.components.Add(nc);
                map[c] = nc;
            }
            foreach (var child in src.transform.children) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            // Only public instance fields are copied, so private fields marked SerializeField
            // start at their defaults, unlike in Unity. A public Dictionary, or any collection
            // that is not an array or generic list, is shared with the original; Unity's copy
            // would not take it over.
            for (Type t = src.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    f.SetValue(dst, Remap(f.GetValue(src), map));
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
            if (v is Array a)
            {
                var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(Remap(a.GetValue(i), map), i);
                return na;
            }
            if (v is IList l && v.GetType().IsGenericType)
            {
                var nl = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in l) nl.Add(Remap(e, map));
                return nl;
            }
            return v;
        }
    }
}

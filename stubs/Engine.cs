// Stand-in for the Unity engine's player loop: the scene, asset and level registries, the frame
// step (Start, Update, coroutines, LateUpdate, animation, OnGUI, destroys, level loads), messages,
// the physics contacts a host starts and ends, and the event lines a host prints. Not an engine:
// nothing moves or collides by itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> assets = new Dictionary<string, GameObject>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(Object target, double time)> destroys = new List<(Object, double)>();
        static readonly List<(GameObject a, GameObject b)> contacts = new List<(GameObject, GameObject)>();
        static readonly List<Component> wakeQueue = new List<Component>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int holdWake, buildingAsset;
        static string pendingLevel;

        public static int frame { get; private set; }
        internal static double time;
        /// <summary>Set by Application.Quit; the host stops when it sees it.</summary>
        public static bool quit { get; internal set; }
        /// <summary>Receives each event line, already prefixed with "frame N: ".</summary>
        public static Action<string> Output = Console.WriteLine;
        public static readonly List<string> Events = new List<string>();
        /// <summary>What the last frame's OnGUI calls drew.</summary>
        public static readonly List<(Texture texture, Rect rect, Color color)> Draws = new List<(Texture, Rect, Color)>();

        public static void Log(string text)
        {
            string line = "frame " + frame + ": " + text;
            Events.Add(line);
            Output?.Invoke(line);
        }

        /// <summary>Clears everything, registries included, back to frame 0 (a fresh start).</summary>
        public static void Reset()
        {
            foreach (var g in scene.ToList()) MarkDestroyed(g);
            levels.Clear(); prefabBuilders.Clear(); assets.Clear(); routines.Clear();
            destroys.Clear(); contacts.Clear(); wakeQueue.Clear(); Events.Clear(); Draws.Clear();
            holdWake = buildingAsset = 0; pendingLevel = null; frame = 0; time = 0; quit = false;
            Time.timeScale = 1; Time.deltaTime = 0; AudioListener.pause = false; GUI.color = Color.white;
            Input.Reset();
            Random.seed = 0;
        }

        public static void RegisterLevel(string name, Action build) => levels[name] = build;
        public static void RegisterPrefab(string path, Func<GameObject> build) => prefabBuilders[path] = build;

        internal static void Register(GameObject g)
        {
            if (buildingAsset > 0) g.isAsset = true;
            else scene.Add(g);
        }

        internal static void Added(Component c)
        {
            if (c.owner.isAsset) return;
            if (holdWake > 0) wakeQueue.Add(c);
            else Wake(c);
        }

        static void Wake(Component c)
        {
            if (c is MonoBehaviour b && !b.destroyed)
            {
                Call(b, "Awake", null);
                Call(b, "Main", null);
            }
        }

        static void FlushWakes()
        {
            var queue = wakeQueue.ToList();
            wakeQueue.Clear();
            foreach (var c in queue) Wake(c);
        }

        static bool Live(GameObject g) => !g.destroyed && !g.isAsset && g.active;

        internal static IEnumerable<GameObject> SceneObjects() => scene.Where(Live).ToList();

        static List<MonoBehaviour> LiveBehaviours() => scene.Where(Live).SelectMany(g => g.components.OfType<MonoBehaviour>())
            .Where(b => b.enabled).ToList();

        internal static Object Resource(string path)
        {
            if (assets.TryGetValue(path, out var found)) return found;
            buildingAsset++;
            try
            {
                // Unity's Resources.Load returns null for a path with no asset. This stub instead
                // builds a blank GameObject named after the last path segment and caches it, so
                // the same missing path gives the same object each time.
                var asset = prefabBuilders.TryGetValue(path, out var build) ? build() : new GameObject(path.Substring(path.LastIndexOf('/') + 1));
                assets[path] = asset;
                return asset;
            }
            finally { buildingAsset--; }
        }

        /// <summary>Loads a level at once: the host's start, and the deferred Application.LoadLevel.</summary>
        public static void LoadLevel(string name)
        {
            if (!levels.TryGetValue(name, out var build)) { Log("error: no level " + name); return; }
            foreach (var g in scene.ToList()) MarkDestroyed(g);
            routines.Clear(); destroys.Clear(); contacts.Clear();
            Log("load level " + name);
            holdWake++;
            try { build(); }
            finally { holdWake--; }
            FlushWakes();
        }

        internal static void RequestLevel(string name) => pendingLevel = name;

        /// <summary>Runs one frame.</summary>
        public static void Step()
        {
            frame++;
            // Each frame advances by a fixed 0.02 s times timeScale, so deltaTime is the same
            // every frame. In Unity it follows the real time the frame took.
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            time += Time.deltaTime;
            Input.NextFrame();
            foreach (var (a, b) in contacts.ToList())
            {
                if (!a || !b) { contacts.Remove((a, b)); continue; }
                Touch(a, b, "OnTriggerStay", false);
            }
            var live = LiveBehaviours();
            foreach (var b in live.Where(b => !b.started)) { b.started = true; Call(b, "Start", null); }
            foreach (var b in live.Where(b => b.started && Alive(b))) Call(b, "Update", null);
            foreach (var r in routines.ToList())
            {
                if (r.done || !Alive(r.owner)) { routines.Remove(r); continue; }
                // A coroutine whose GameObject is inactive is only paused here and carries on once
                // the object is active again. Unity stops a GameObject's coroutines when it is
                // deactivated.
                if (!r.owner.owner.active) continue;
                if (frame >= r.resumeFrame && time + 1e-5 >= r.resumeTime) Resume(r);
            }
            foreach (var b in LiveBehaviours().Where(b => b.started)) Call(b, "LateUpdate", null);
            foreach (var g in SceneObjects())
                foreach (var anim in g.components.OfType<Animation>().ToList()) anim.Advance(Time.deltaTime);
            Draws.Clear();
            GUI.color = Color.white;
            foreach (var b in LiveBehaviours().Where(b => b.started)) Call(b, "OnGUI", null);
            foreach (var d in destroys.ToList())
                if (d.time <= time + 1e-5) { destroys.Remove(d); DestroyNow(d.target); }
            if (pendingLevel != null)
            {
                var level = pendingLevel;
                pendingLevel = null;
                LoadLevel(level);
            }
        }

        public static void Step(int frames) { for (int i = 0; i < frames && !quit; i++) Step(); }

        static bool Alive(MonoBehaviour b) => !b.destroyed && !b.owner.destroyed;

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Coroutine { owner = owner, routine = routine };
            Resume(r);
            if (!r.done) routines.Add(r);
            return r;
        }

        static void Resume(Coroutine r)
        {
            bool more;
            try { more = r.routine.MoveNext(); }
            catch (Exception e) { Error(e); more = false; }
            if (!more) { r.done = true; return; }
            r.resumeFrame = frame + 1;
            // Only WaitForSeconds delays a coroutine here. Any other yielded value, a Coroutine
            // included, resumes it on the next frame. Unity instead holds a coroutine that yields
            // another Coroutine until that one finishes.
            r.resumeTime = r.routine.Current is WaitForSeconds w ? time + w.seconds : 0;
        }

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a script method by name; an IEnumerator result runs as a coroutine.</summary>
        internal static object Call(MonoBehaviour b, string name, object arg)
        {
            var m = Find(b.GetType(), name);
            if (m == null) return null;
            var ps = m.GetParameters();
            if (ps.Length == 1 && arg == null && ps[0].ParameterType.IsValueType) return null;
            try
            {
                var result = m.Invoke(b, ps.Length == 0 ? null : new[] { arg });
                return result is IEnumerator e ? StartCoroutine(b, e) : result;
            }
            catch (TargetInvocationException e) { Error(e.InnerException); return null; }
        }

        static void Error(Exception e) => Log("error " + e.GetType().Name + ": " + e.Message + " at " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());

        internal static void ScheduleDestroy(Object target, float delay) => destroys.Add((target, time + delay));

        static void DestroyNow(Object target)
        {
            if (!target) return;
            if (target is GameObject g)
            {
                Log("destroy " + g.name);
                g.transform.parent?.children.Remove(g.transform);
                MarkDestroyed(g);
            }
            else if (target is Component c)
            {
                c.destroyed = true;
                c.owner.components.Remove(c);
            }
            else target.destroyed = true;
        }

        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            foreach (var c in g.components) c.destroyed = true;
            foreach (var child in g.transform.children) MarkDestroyed(child.gameObject);
            scene.Remove(g);
        }

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component from, Component to)>();
            holdWake++;
            GameObject copy;
            try
            {
                copy = CopyTree(source, null, map, pairs);
                foreach (var (from, to) in pairs) CopyFields(from, to, map);
                copy.name = source.name + "(Clone)";
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
                Log("instantiate " + copy.name + " at " + copy.transform.position);
                wakeQueue.AddRange(pairs.Select(p => p.to));
            }
            finally { holdWake--; }
            if (holdWake == 0) FlushWakes();
            return original is GameObject ? copy : map[original];
        }

        static GameObject CopyTree(GameObject from, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var to = new GameObject(from.name) { tag = from.tag, active = from.active };
            map[from] = to;
            map[from.transform] = to.transform;
            to.transform.SetParentLocal(parent);
            to.transform.localPosition = from.transform.localPosition;
            to.transform.localRotation = from.transform.localRotation;
            to.transform.localScale = from.transform.localScale;
            foreach (var c in from.components.Where(c => !(c is Transform)))
            {
                var nc = (Component)Activator.CreateInstance(c.GetType());
                to.Attach(nc);
                map[c] = nc;
                pairs.Add((c, nc));
            }
            foreach (var child in from.transform.children.ToList()) CopyTree(child.gameObject, to.transform, map, pairs);
            return to;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            // Only public fields that are not readonly are copied to the clone. Unity's
            // Instantiate also copies private fields marked SerializeField.
            for (var t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly) f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case Array a:
                    var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                    return copy;
            }
            var type = v.GetType();
            if (type.IsClass && type != typeof(string) && type.IsDefined(typeof(SerializableAttribute), false) && type.GetConstructor(Type.EmptyTypes) != null)
            {
                var copy = Activator.CreateInstance(type);
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    f.SetValue(copy, CopyValue(f.GetValue(v), map));
                return copy;
            }
            return v;
        }

        /// <summary>Starts a trigger contact: OnTriggerEnter now, OnTriggerStay each frame until it ends.</summary>
        public static void TriggerEnter(GameObject a, GameObject b)
        {
            contacts.Add((a, b));
            Touch(a, b, "OnTriggerEnter", false);
        }

        public static void TriggerExit(GameObject a, GameObject b)
        {
            contacts.RemoveAll(c => (c.a == a && c.b == b) || (c.a == b && c.b == a));
            Touch(a, b, "OnTriggerExit", false);
        }

        /// <summary>A collision between two objects: OnCollisionEnter once on each side.</summary>
        public static void Collide(GameObject a, GameObject b) => Touch(a, b, "OnCollisionEnter", true);

        static void Touch(GameObject a, GameObject b, string message, bool collision)
        {
            foreach (var (self, other) in new[] { (a, b), (b, a) })
                if (self && other && self.active)
                    self.SendMessage(message, collision ? new Collision(other) : other.collider, SendMessageOptions.DontRequireReceiver);
        }

        internal static IEnumerable<Collider> Colliders() => SceneObjects().SelectMany(g => g.components.OfType<Collider>());
    }
}

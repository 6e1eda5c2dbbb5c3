// Engine stand-in, host side: the plain frame loop that takes Unity's place here. The host (a test
// or the example) builds a level's objects in BuildLevel, as the scene data would, then calls
// Step or Run. Not part of Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class PendingInvoke { public MonoBehaviour owner; public string method; public float time; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<PendingInvoke> invokes = new List<PendingInvoke>();
        internal static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        internal static List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static Dictionary<string, List<Object>> resources = new Dictionary<string, List<Object>>();
        internal static HashSet<string> guiClicks = new HashSet<string>(), guiClicked = new HashSet<string>();
        internal static HashSet<long> overlaps = new HashSet<long>();
        internal static bool inFrame;
        internal static int frameCount;
        internal static float time, realTime;
        internal static string pendingLevel;
        internal static bool mousePressed, mouseReleased, pressNext, releaseNext;

        /// <summary>The build list: scene names in build order, read from levels.txt.</summary>
        public static List<string> Levels = ReadLevels();
        /// <summary>Called with a level's name once the old level's objects are gone: the scene data.</summary>
        public static Action<string> BuildLevel;
        public static float FrameTime = 0.02f;
        public static readonly List<Exception> Errors = new List<Exception>();
        public static readonly List<string> Log = new List<string>();
        public static Vector3 PointerPosition;
        /// <summary>Every live object, active or not.</summary>
        public static IReadOnlyList<GameObject> Objects { get { return objects; } }
        public static List<Touch> Touches = new List<Touch>();

        static List<string> ReadLevels()
        {
            string file = Path.Combine(AppContext.BaseDirectory, "levels.txt");
            return File.Exists(file) ? File.ReadAllLines(file).Where(l => l.Trim() != "").ToList() : new List<string>();
        }

        /// <summary>Forgets every object, timer, preference and input: a fresh start for a test.</summary>
        public static void Reset()
        {
            foreach (var go in objects) go.destroyed = true;
            objects.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); loads.Clear();
            resources.Clear(); guiClicks.Clear(); guiClicked.Clear(); overlaps.Clear(); Errors.Clear(); Log.Clear(); Touches.Clear();
            inFrame = false; frameCount = 0; time = realTime = 0; pendingLevel = null; BuildLevel = null;
            mousePressed = mouseReleased = pressNext = releaseNext = false;
            PointerPosition = Vector3.zero;
            Time.timeScale = 1; FrameTime = 0.02f;
            Application.loadedLevelName = ""; Application.loadedLevel = -1;
            PlayerPrefs.Clear();
            StoreReset?.Invoke();
        }
        /// <summary>Set by other stand-ins that keep state (the store) to be cleared on Reset.</summary>
        public static Action StoreReset;

        /// <summary>Loads a level at once, as the player would start the game on it.</summary>
        public static void Load(string level)
        {
            pendingLevel = level;
            LoadPending();
        }

        public static void Press(Vector3 position) { PointerPosition = position; pressNext = true; }
        public static void Release() { releaseNext = true; }
        public static void ClickGUI(string label) { guiClicks.Add(label); }
        public static void Register(string path, params Object[] items)
        {
            if (!resources.ContainsKey(path)) resources[path] = new List<Object>();
            resources[path].AddRange(items);
        }

        /// <summary>Calls a method by name on every script of the object, as an animation event or an
        /// NGUI button does. Exceptions are printed and kept in Errors.</summary>
        public static void Send(GameObject go, string method, object arg = null)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList()) Call(b, method, arg);
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++) Step();
        }

        public static void Step()
        {
            inFrame = true;
            frameCount++;
            float dt = Time.deltaTime;
            time += dt;
            realTime += FrameTime;
            mousePressed = pressNext; mouseReleased = releaseNext; pressNext = releaseNext = false;
            guiClicked = guiClicks; guiClicks = new HashSet<string>();
            try
            {
                StartPending();
                if (Time.timeScale > 0)
                {
                    // FixedUpdate and the physics step run exactly once per Step, using the
                    // frame's delta. Unity instead runs them zero or more times per frame, on a
                    // fixed timestep.
                    ForEachBehaviour("FixedUpdate");
                    Physics2D.Step(dt);
                }
                ForEachBehaviour("Update");
                foreach (var co in coroutines.ToList()) if (!co.atEndOfFrame) Resume(co);
                foreach (var inv in invokes.Where(i => i.time <= time).ToList())
                {
                    invokes.Remove(inv);
                    if (inv.owner) Call(inv.owner, inv.method, null);
                }
                ForEachBehaviour("LateUpdate");
                ForEachBehaviour("OnGUI");
                foreach (var co in coroutines.ToList()) if (co.atEndOfFrame) Resume(co);
                // An async load gains a fixed 0.3 of progress per frame, up to 0.9, and then
                // switches level. In Unity the progress follows the actual loading work.
                foreach (var op in loads.ToList())
                    if (op.progress < 0.9f) op.progress = Math.Min(0.9f, op.progress + 0.3f);
                    else if (pendingLevel == null) { pendingLevel = op.level; }
                DestroyDue();
                if (pendingLevel != null) LoadPending();
            }
            finally { inFrame = false; mousePressed = mouseReleased = false; }
        }

        static void LoadPending()
        {
            string level = pendingLevel;
            pendingLevel = null;
            // Every object is dropped here, and nothing survives the load. Unity keeps objects
            // marked DontDestroyOnLoad across a level change.
            foreach (var go in objects) go.destroyed = true;
            objects.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); overlaps.Clear();
            Application.loadedLevelName = level;
            Application.loadedLevel = Levels.IndexOf(level);
            bool frame = inFrame;
            inFrame = false;
            BuildLevel?.Invoke(level);
            inFrame = frame;
            foreach (var op in loads.Where(o => o.level == level).ToList()) { op.progress = 1; op.isDone = true; loads.Remove(op); }
        }

        static IEnumerable<MonoBehaviour> LiveBehaviours()
        {
            return objects.ToList().SelectMany(go => go.components.OfType<MonoBehaviour>().ToList());
        }

        static void StartPending()
        {
            foreach (var b in LiveBehaviours().Where(b => !b.awoken && b.gameObject.activeInHierarchy).ToList()) Awake(b);
            foreach (var b in LiveBehaviours().ToList())
                if (b.awoken && !b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
        }

        static void Awake(MonoBehaviour b)
        {
            if (b.awoken || b.destroyed) return;
            b.awoken = true;
            Call(b, "Awake", null);
        }

        /// <summary>An object became active or got a component: during a frame its scripts wake at
        /// once, otherwise at the start of the next frame.</summary>
        internal static void Wake(GameObject go)
        {
            // Outside a frame nothing wakes here, so a host that adds components or activates
            // objects between Steps sees Awake only at the next Step. In Unity, AddComponent or
            // SetActive(true) on an active object calls Awake at once.
            if (!inFrame || !go.activeInHierarchy) return;
            foreach (var b in go.GetComponentsInChildren<MonoBehaviour>()) Awake(b);
        }

        static void ForEachBehaviour(string message)
        {
            foreach (var b in LiveBehaviours().ToList())
                if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, message, null);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static MethodInfo FindMethod(Type type, string name)
        {
            var key = (type, name);
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1)
                    .OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
            return methods[key] = m;
        }

        /// <summary>Calls a message by name; a coroutine result is started; an exception is printed
        /// and kept, and the frame goes on.</summary>
        internal static void Call(MonoBehaviour b, string name, object arg)
        {
            MethodInfo m = FindMethod(b.GetType(), name);
            if (m == null) return;
            try
            {
                object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
                object result = m.Invoke(b, args);
                var routine = result as IEnumerator;
                if (routine != null) b.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Fail(e.InnerException); }
        }

        internal static void Fail(Exception e)
        {
            Errors.Add(e);
            Console.WriteLine("Exception: " + e);
        }

        internal static void Resume(Coroutine co, bool first = false)
        {
            if (co.done) { coroutines.Remove(co); return; }
            if (!co.owner || !co.owner.gameObject.activeInHierarchy) { co.done = true; coroutines.Remove(co); return; }
            if (!first && (co.waitFor != null && !co.waitFor.done || time < co.resumeTime || co.yieldFrame == frameCount && !co.atEndOfFrame)) return;
            co.waitFor = null;
            co.atEndOfFrame = false;
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Fail(e); more = false; }
            if (!more) { co.done = true; coroutines.Remove(co); return; }
            co.yieldFrame = frameCount;
            object y = co.routine.Current;
            var wait = y as WaitForSeconds;
            co.resumeTime = wait != null ? time + wait.seconds : 0;
            co.atEndOfFrame = y is WaitForEndOfFrame && inFrame;
            co.waitFor = y as Coroutine;
            var nested = y as IEnumerator;
            if (nested != null) co.waitFor = co.owner.StartCoroutine(nested);
        }

        static void DestroyDue()
        {
            foreach (var entry in destroyQueue.Where(e => e.Value <= time).ToList())
            {
                destroyQueue.Remove(entry);
                DestroyNow(entry.Key);
            }
        }

        /// <summary>
        /// Objects and components are removed without sending OnDisable or OnDestroy. Unity calls
        /// both on destroyed scripts.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            var go = obj as GameObject;
            var c = obj as Component;
            if (go != null)
            {
                foreach (var g in go.transform.SelfAndDescendants().ToList())
                {
                    g.destroyed = true;
                    foreach (var comp in g.components) comp.destroyed = true;
                    objects.Remove(g);
                }
                ((Transform)go.components[0]).SetParentLocal(null);
            }
            else if (c is Transform) DestroyNow(c.gameObject);
            else if (c != null) { c.destroyed = true; c.gameObject.components.Remove(c); }
        }

        /// <summary>Instantiate: copies the whole hierarchy, with references into it pointing at the
        /// copies.</summary>
        internal static Object Copy(Object original, Action<Transform> place)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            bool frame = inFrame;
            inFrame = false;
            var root = CopyTree(source, null, map);
            foreach (var pair in map.ToList())
            {
                var from = pair.Key as Component;
                if (from == null || from is Transform) continue;
                // Every instance field is copied, private and unserialized ones too, and
                // non-Object reference values such as lists stay shared with the original. Unity's
                // Instantiate copies only serialized fields and gives the copy its own lists.
                for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(pair.Value, Remap(f.GetValue(from), map));
                var b = from as Behaviour;
                if (b != null) ((Behaviour)pair.Value).isEnabled = b.isEnabled;
            }
            root.name = source.name + "(Clone)";
            if (place != null) place(root.transform);
            inFrame = frame;
            Wake(root);
            return original is GameObject ? (Object)root : (Object)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, isActive = source.isActive };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.SetParentLocal(parent);
            copy.transform.localPosition = parent == null ? source.transform.position : source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.eulerAngles = source.transform.eulerAngles;
            foreach (var c in source.components.Skip(1))
            {
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.gameObject = copy;
                copy.components.Add(nc);
                map[c] = nc;
            }
            foreach (var child in source.transform.children.ToList()) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            object mapped;
            if (value == null) return null;
            if (value is Object && map.TryGetValue(value, out mapped)) return mapped;
            var array = value as Array;
            if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            return value;
        }
    }
}

// The host's driver of the engine stand-in (not an engine member): scenes, prefabs, the frame loop, lifecycle, triggers, reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static event Action Resetting;
        public static event Action<string, string, LogType> Logged;   // every Debug message: text, stack trace, type

        internal class InvokeTimer { internal MonoBehaviour owner; internal string method; internal double due; internal float repeat; }

        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeTimer> invokes = new List<InvokeTimer>();
        internal static readonly List<(Object obj, double at)> pendingDestroys = new List<(Object, double)>();
        internal static readonly List<(string name, AsyncOperation op)> pendingLoads = new List<(string, AsyncOperation)>();
        internal static int buildDepth;
        static readonly List<GameObject> objects = new List<GameObject>(), built = new List<GameObject>();
        static readonly HashSet<GameObject> builtSet = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly Dictionary<(int, int), (Collider a, Collider b)> touching = new Dictionary<(int, int), (Collider, Collider)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static double fixedAccum;

        // ---- the driver

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out var build)) throw new ArgumentException("No scene registered as '" + name + "'");
            foreach (var go in objects.ToArray())
                if (!go.engDestroyed && go.transform.parentT == null && !go.dontDestroy && !go.prefabRoot) DestroyNow(go, true);
            Compact();
            Application.loadedLevelName = name;
            Build(build);
        }

        public static GameObject CreatePrefab(string name) { return new GameObject(name) { prefabRoot = true }; }

        public static void RegisterAsset(string path, Object asset) { Resources.assets[path] = asset; }

        public static void Step(int frames = 1) { for (int i = 0; i < frames; i++) Frame(); }

        public static void StepSeconds(float seconds) { Step((int)Math.Ceiling(seconds / Time.Step - 1e-4)); }

        public static void PressKey(KeyCode key) { Input.pressed.Add(key); }

        public static void SetAxis(string name, float value) { Input.axes[name] = value; }

        public static void ApplicationPause(bool paused) { Broadcast("OnApplicationPause", paused); }

        // the engine writes PlayerPrefs to disk when the application quits
        public static void ApplicationQuit()
        {
            Broadcast("OnApplicationQuit", null);
            PlayerPrefs.Save();
        }

        public static IEnumerable<GameObject> AllObjects() { return objects.Where(g => g.Live).ToArray(); }

        public static void Reset()
        {
            foreach (var go in objects) { go.engDestroyed = true; foreach (var c in go.components) c.engDestroyed = true; }
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroys.Clear(); pendingLoads.Clear();
            built.Clear(); builtSet.Clear(); touching.Clear();
            buildDepth = 0; fixedAccum = 0;
            Time.Reset(); Input.Reset(); Application.Reset();
            Handheld.PlayedMovies.Clear();
            Resources.assets.Clear(); Resources.texts.Clear();
            Resetting?.Invoke();
        }

        // ---- object registry and lifecycle

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            if (buildDepth > 0 && builtSet.Add(go)) built.Add(go);
        }

        static void Build(Action build)
        {
            buildDepth++;
            try { build(); }
            finally { buildDepth--; }
            FlushBuild();
        }

        // objects made during a build get Awake/OnEnable once it is complete, in creation order
        internal static void FlushBuild()
        {
            if (buildDepth > 0) return;
            while (built.Count > 0)
            {
                var list = built.ToArray();
                built.Clear(); builtSet.Clear();
                foreach (var go in list) SyncNow(go, false);
                foreach (var go in list) SyncNow(go, true);
            }
        }

        // brings the components' Awake/OnEnable/OnDisable state in line with the object's activity
        internal static void Sync(GameObject go, bool recurse)
        {
            if (buildDepth > 0) { if (builtSet.Add(go)) built.Add(go); return; }
            SyncNow(go, recurse);
        }

        static void SyncNow(GameObject go, bool recurse)
        {
            if (go.engDestroyed) return;
            bool live = go.Live;
            foreach (var c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.engDestroyed) continue;
                if (!live) mb.StopAllCoroutines();
                if (live && !mb.engAwoken)
                {
                    mb.engAwoken = true;
                    behaviours.Add(mb);
                    Call(mb, "Awake");
                }
                bool want = mb.engAwoken && !mb.engDestroyed && mb.engEnabled && go.Live;
                if (want != mb.engOnEnabled)
                {
                    mb.engOnEnabled = want;
                    Call(mb, want ? "OnEnable" : "OnDisable");
                }
            }
            if (recurse) foreach (var child in go.transform.children.ToArray()) SyncNow(child.engGo, true);
        }

        internal static void DestroyNow(Object o, bool callbacks)
        {
            if (o.engDestroyed) return;
            if (o is GameObject g)
            {
                var all = new List<GameObject>();
                Collect(g, all);
                if (callbacks)
                {
                    foreach (var mb in all.SelectMany(x => x.components.OfType<MonoBehaviour>()).ToArray())
                        if (mb.engOnEnabled) { mb.engOnEnabled = false; Call(mb, "OnDisable"); }
                    foreach (var mb in all.SelectMany(x => x.components.OfType<MonoBehaviour>()).ToArray())
                        if (mb.engAwoken && !mb.engDestroyed) Call(mb, "OnDestroy");
                }
                foreach (var x in all) { x.engDestroyed = true; foreach (var c in x.components) Kill(c); }
                g.transform.parentT?.children.Remove(g.transform);
            }
            else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted; destroy the GameObject instead.");
            else if (o is Component c)
            {
                if (callbacks && c is MonoBehaviour mb)
                {
                    if (mb.engOnEnabled) { mb.engOnEnabled = false; Call(mb, "OnDisable"); }
                    if (mb.engAwoken) Call(mb, "OnDestroy");
                }
                c.engGo.components.Remove(c);
                Kill(c);
            }
            else o.engDestroyed = true;
        }

        static void Collect(GameObject g, List<GameObject> all)
        {
            all.Add(g);
            foreach (var t in g.transform.children) Collect(t.engGo, all);
        }

        static void Kill(Component c)
        {
            c.engDestroyed = true;
            if (c is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
                invokes.RemoveAll(i => ReferenceEquals(i.owner, mb));
            }
        }

        static void Compact()
        {
            objects.RemoveAll(g => g.engDestroyed);
            behaviours.RemoveAll(b => b.engDestroyed);
            coroutines.RemoveAll(c => c.done);
            pendingDestroys.RemoveAll(p => p.obj.engDestroyed);
        }

        // ---- the frame loop

        static void Frame()
        {
            Time.frameCount++;
            Time.delta = Time.Step * Time.timeScale;
            Time.t += Time.delta;
            Time.real += Time.Step;
            Input.NextFrame();
            foreach (var mb in behaviours.ToArray()) if (mb.engOnEnabled && !mb.engStarted && !mb.engDestroyed) DoStart(mb);

            float frameDelta = Time.delta;
            fixedAccum += frameDelta;
            while (fixedAccum >= Time.Step - 1e-6)
            {
                fixedAccum -= Time.Step;
                Time.delta = Time.Step;
                Each("FixedUpdate");
                Triggers();
            }
            Time.delta = frameDelta;

            Each("Update");
            RunInvokes();
            foreach (var c in coroutines.ToArray())
            {
                if (c.owner.engDestroyed) c.Stop();
                else if (c.Ready) c.Advance();
                if (c.done) c.owner.engRoutines.Remove(c);
            }
            Each("LateUpdate");

            foreach (var load in pendingLoads.ToArray())
            {
                pendingLoads.Remove(load);
                Build(scenes[load.name]);
                load.op.isDone = true;
            }
            var due = pendingDestroys.Where(p => p.at <= Time.t + 1e-6).ToArray();
            pendingDestroys.RemoveAll(p => p.at <= Time.t + 1e-6);
            foreach (var p in due) DestroyNow(p.obj, true);
            Compact();
        }

        static void DoStart(MonoBehaviour mb)
        {
            mb.engStarted = true;
            Call(mb, "Start");
        }

        static void Each(string message)
        {
            foreach (var mb in behaviours.ToArray())
            {
                if (!mb.engOnEnabled || mb.engDestroyed) continue;
                if (!mb.engStarted) { DoStart(mb); if (!mb.engOnEnabled || mb.engDestroyed) continue; }
                Call(mb, message);
            }
        }

        static void RunInvokes()
        {
            foreach (var inv in invokes.ToArray())
            {
                if (!invokes.Contains(inv) || Time.t < inv.due - 1e-6) continue;
                if (inv.repeat > 0f) inv.due += inv.repeat; else invokes.Remove(inv);
                var m = FindMethod(inv.owner.GetType(), inv.method, 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
                else Invoke(inv.owner, m, null);
            }
        }

        static void Broadcast(string message, object arg)
        {
            foreach (var mb in behaviours.ToArray())
            {
                if (mb.engDestroyed || !mb.engGo.Live) continue;
                var m = FindMethod(mb.GetType(), message, arg == null ? 0 : 1);
                if (m != null) Invoke(mb, m, arg == null ? null : new[] { arg });
            }
        }

        // ---- triggers: axis-aligned bounds, one trigger and one body (Rigidbody on itself or a parent) per pair

        struct Shape { public Collider c; public Rigidbody body; public Vector3 min, max; }

        static Rigidbody BodyOf(GameObject go)
        {
            for (var t = go.transform; t != null; t = t.parentT)
            {
                var rb = t.engGo.GetComponent<Rigidbody>();
                if (rb != null) return rb;
            }
            return null;
        }

        static bool Valid(Collider c) { return !c.engDestroyed && c.enabled && c.engGo.Live; }

        static void Triggers()
        {
            var shapes = new List<Shape>();
            foreach (var go in objects)
            {
                if (!go.Live) continue;
                foreach (var comp in go.components)
                    if (comp is Collider col && Valid(col))
                    {
                        var s = new Shape { c = col, body = BodyOf(go) };
                        col.Bounds(out s.min, out s.max);
                        shapes.Add(s);
                    }
            }
            var now = new HashSet<(int, int)>();
            var enters = new List<(Collider, Collider)>();
            for (int i = 0; i < shapes.Count; i++)
            {
                var a = shapes[i];
                if (a.body == null) continue;
                for (int j = 0; j < shapes.Count; j++)
                {
                    var b = shapes[j];
                    // Pairs with no trigger are skipped, so no OnCollision messages are ever sent,
                    // unlike Unity, which sends them between colliding bodies.
                    if (i == j || (b.body != null && j < i) || !(a.c.isTrigger || b.c.isTrigger) || ReferenceEquals(a.body, b.body)) continue;
                    if (!(a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z)) continue;
                    var key = a.c.engId < b.c.engId ? (a.c.engId, b.c.engId) : (b.c.engId, a.c.engId);
                    if (!now.Add(key) || touching.ContainsKey(key)) continue;
                    touching[key] = (a.c, b.c);
                    enters.Add((a.c, b.c));
                }
            }
            var exits = new List<(Collider, Collider)>();
            foreach (var pair in touching.Where(p => !now.Contains(p.Key)).ToArray())
            {
                touching.Remove(pair.Key);
                if (Valid(pair.Value.a) && Valid(pair.Value.b)) exits.Add(pair.Value);
            }
            // OnTriggerStay is never sent, unlike Unity, which sends it every physics step while a
            // pair keeps overlapping.
            foreach (var (a, b) in enters) { TriggerMessage(a, b, "OnTriggerEnter"); TriggerMessage(b, a, "OnTriggerEnter"); }
            foreach (var (a, b) in exits) { TriggerMessage(a, b, "OnTriggerExit"); TriggerMessage(b, a, "OnTriggerExit"); }
        }

        // to the collider's object and to its body's object (trigger messages reach disabled scripts too)
        static void TriggerMessage(Collider self, Collider other, string message)
        {
            if (self.engDestroyed || other.engDestroyed) return;
            var targets = new List<GameObject> { self.engGo };
            var body = BodyOf(self.engGo);
            if (body != null && !ReferenceEquals(body.engGo, self.engGo)) targets.Add(body.engGo);
            foreach (var go in targets)
            {
                if (!go.Live) continue;
                foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    // the engine calls the message with the other collider, or without it when the method takes none
                    var m = FindMethod(mb.GetType(), message, 1) ?? FindMethod(mb.GetType(), message, 0);
                    if (m != null && !mb.engDestroyed) Invoke(mb, m, m.GetParameters().Length == 1 ? new object[] { other } : null);
                }
            }
        }

        // ---- messages by name

        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            var key = (type, name, paramCount);
            if (methods.TryGetValue(key, out var found)) return found;
            for (var t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == paramCount);
            return methods[key] = found;
        }

        // in the editor without playing, only [ExecuteInEditMode] scripts get their lifecycle calls
        static void Call(MonoBehaviour mb, string message)
        {
            if (!Application.isPlaying && !mb.GetType().IsDefined(typeof(ExecuteInEditMode), false)) return;
            var m = FindMethod(mb.GetType(), message, 0);
            if (m != null) Invoke(mb, m, null);
        }

        // calls a script's method; an exception is logged and the frame goes on; an IEnumerator result runs as a coroutine
        static void Invoke(MonoBehaviour target, MethodInfo m, object[] args)
        {
            object result;
            try { result = m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return; }
            catch (ArgumentException e) { Debug.LogException(e); return; }
            if (result is IEnumerator routine && !target.engDestroyed && target.engGo.activeInHierarchy) target.StartCoroutine(routine);
        }

        internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
        {
            if (go.engDestroyed || !go.activeInHierarchy) return;
            bool received = false;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (mb.engDestroyed) continue;
                var t = mb.GetType();
                var m = hasValue ? FindMethod(t, name, 1) ?? FindMethod(t, name, 0) : FindMethod(t, name, 0) ?? FindMethod(t, name, 1);
                if (m == null) continue;
                received = true;
                var ps = m.GetParameters();
                Invoke(mb, m, ps.Length == 0 ? null : new[] { Convert(value, ps[0].ParameterType) });
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        static object Convert(object value, Type type)
        {
            if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value)) return value;
            if (value is IConvertible && (type.IsPrimitive || type.IsEnum))
                return type.IsEnum ? Enum.ToObject(type, value) : System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            return value;
        }

        internal static void RaiseLogged(string text, string stackTrace, LogType type) { Logged?.Invoke(text, stackTrace, type); }
    }
}

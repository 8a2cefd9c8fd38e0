// Stand-in for Unity's player loop and object world: the live objects, message dispatch by
// name (Awake, Start, Update, ...), the frame (Start, FixedUpdate steps, Update, Invoke,
// coroutines, LateUpdate, end-of-frame Destroy and scene load), Time, Debug, coroutines and
// yield instructions (YieldInstruction, Coroutine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static partial class Engine
    {
        internal static List<GameObject> Objects = new List<GameObject>();
        internal static List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> Coroutines = new List<Coroutine>();
        internal static List<PendingInvoke> Invokes = new List<PendingInvoke>();
        static List<Object> doomed = new List<Object>();
        static long seq;
        internal static double time, unscaledTime, fixedAcc;
        internal static float deltaTime, unscaledDeltaTime, timeScale = 1f, fixedDeltaTime = 0.02f;
        internal static int frameCount;
        internal static bool inFixed;

        internal class PendingInvoke { public MonoBehaviour mb; public string method; public double due; }

        internal static void Register(GameObject go) { go._seq = ++seq; Objects.Add(go); }
        internal static void Added(Component c) { if (c is MonoBehaviour mb) Behaviours.Add(mb); }

        internal static List<GameObject> Subtree(GameObject go)
        {
            var list = new List<GameObject>();
            void Walk(Transform t) { list.Add(t.gameObject); foreach (var c in t._children.ToArray()) Walk(c); }
            Walk(go.transform);
            return list;
        }

        // Brings every behaviour under go in line with its activity (Awake, OnEnable, OnDisable).
        internal static void Refresh(GameObject go)
        {
            foreach (var g in Subtree(go))
                foreach (var c in g._components.ToArray()) (c as MonoBehaviour)?.Sync();
        }

        internal static IEnumerable<Object> FindAll(Type type)
        {
            foreach (var go in Objects.ToArray())
            {
                if (go._dead || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (var c in go._components.ToArray())
                    if (type.IsInstanceOfType(c)) yield return c;
            }
        }

        // ---- messages ----
        static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        // The method of that name on the most-derived type that declares one, any access.
        static MethodInfo Find(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args && !x.IsGenericMethodDefinition);
            return methods[(type, name, args)] = m;
        }

        // Calls a message (exceptions are logged, as the engine does); returns its result.
        internal static object Call(MonoBehaviour mb, string name, object arg = null, bool withArg = false)
        {
            var m = withArg ? Find(mb.GetType(), name, 1) ?? Find(mb.GetType(), name, 0) : Find(mb.GetType(), name, 0);
            if (m == null) return null;
            try { return m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return null;
        }

        // SendMessage; also how the physics sends OnTriggerEnter2D / OnCollisionEnter2D.
        internal static void Message(GameObject go, string name, object arg)
        {
            // A message that no behaviour answers is dropped silently here, while Unity's
            // SendMessage by default (SendMessageOptions.RequireReceiver) logs an error.
            if (!Object.Alive(go) || !go.activeInHierarchy) return;
            foreach (var c in go._components.ToArray())
                if (c is MonoBehaviour mb && !mb._dead) Call(mb, name, arg, true);
        }

        static void EnsureStarted(MonoBehaviour mb)
        {
            if (mb._started || mb._dead || !mb._on) return;
            mb._started = true;
            if (Call(mb, "Start") is IEnumerator e) StartCoroutine(mb, e);
        }

        static void Each(string message)
        {
            foreach (var mb in Behaviours.ToArray())
            {
                if (mb._dead || !mb._on) continue;
                EnsureStarted(mb);
                if (!mb._dead && mb._on) Call(mb, message);
            }
        }

        // ---- the frame ----
        internal static void Frame(float frameTime)
        {
            Input.BeginFrame();
            frameCount++;
            unscaledDeltaTime = frameTime;
            deltaTime = frameTime * timeScale;
            time += deltaTime;
            unscaledTime += frameTime;
            foreach (var mb in Behaviours.ToArray()) EnsureStarted(mb);
            fixedAcc += deltaTime;
            // Fixed steps per frame have no cap here, while Unity limits the catch-up by
            // Time.maximumDeltaTime.
            while (fixedAcc >= fixedDeltaTime - 1e-6)
            {
                fixedAcc -= fixedDeltaTime;
                inFixed = true;
                Each("FixedUpdate");
                EngineHost.FixedStepDone(fixedDeltaTime);
                inFixed = false;
            }
            Each("Update");
            foreach (var inv in Invokes.Where(i => i.due <= time + 1e-5).OrderBy(i => i.due).ToList())
            {
                Invokes.Remove(inv);
                if (Object.Alive(inv.mb)) Call(inv.mb, inv.method);
            }
            foreach (var co in Coroutines.ToArray())
                if (!co.done && Ready(co)) Step(co);
            Coroutines.RemoveAll(c => c.done);
            Each("LateUpdate");
            EndOfFrame();
        }

        static void EndOfFrame()
        {
            for (int guard = 0; guard < 100; guard++)
            {
                if (doomed.Count == 0) break;
                var due = doomed.ToList();
                doomed.Clear();
                foreach (var d in due) DestroyNow(d);
            }
            ScenesEndOfFrame();
        }

        // ---- destroy ----
        internal static void ClearDestroys() => doomed.Clear();

        internal static void QueueDestroy(Object obj)
        {
            if (Object.Alive(obj)) doomed.Add(obj);
        }

        static HashSet<Object> dying = new HashSet<Object>();

        static void Farewell(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb._on) { mb._on = false; Call(mb, "OnDisable"); }
                if (mb._awoken) Call(mb, "OnDestroy");
            }
        }

        // Destroys now: OnDisable and OnDestroy of each behaviour (children too), then the objects die.
        internal static void DestroyNow(Object obj)
        {
            if (!Object.Alive(obj) || !dying.Add(obj)) return;
            try
            {
                if (obj is GameObject go)
                {
                    var all = Subtree(go);
                    foreach (var g in all) foreach (var c in g._components.ToArray()) Farewell(c);
                    go.transform._parent?._children.Remove(go.transform);
                    foreach (var g in all) { g._dead = true; foreach (var c in g._components) c._dead = true; }
                    Objects.RemoveAll(g => g._dead);
                    Behaviours.RemoveAll(b => b._dead);
                }
                else if (obj is Transform) Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
                else if (obj is Component c)
                {
                    Farewell(c);
                    c._go._components.Remove(c);
                    c._dead = true;
                    Behaviours.RemoveAll(b => b._dead);
                }
                else obj._dead = true;
            }
            finally { dying.Remove(obj); }
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = mb };
            co.stack.Push(routine);
            Coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (var co in Coroutines) if (co.owner == (object)mb) co.done = true;
        }

        // Runs the coroutine until it yields something to wait for (nested IEnumerators run inline).
        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                if (!Object.Alive(co.owner) || !co.owner.gameObject.activeInHierarchy) { co.done = true; return; }
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; return; }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count > 0) continue;
                    co.done = true;
                    // Coroutines waiting on this one go on in the same frame.
                    foreach (var p in Coroutines.ToArray())
                        if (!p.done && p.wait == co && frameCount > p.frame) Step(p);
                    return;
                }
                var y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wait = y;
                co.frame = frameCount;
                return;
            }
        }

        static bool Ready(Coroutine co)
        {
            if (!Object.Alive(co.owner) || !co.owner.gameObject.activeInHierarchy) { co.done = true; return false; }
            if (frameCount <= co.frame) return false;
            switch (co.wait)
            {
                case Coroutine c: return c.done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int frame;
        internal bool done;
    }

    public static class Time
    {
        /// <summary>
        /// During FixedUpdate this still gives the frame's time, while Unity returns Time.fixedTime
        /// there.
        /// </summary>
        public static float time => (float)Engine.time;
        public static float deltaTime => Engine.inFixed ? Engine.fixedDeltaTime : Engine.deltaTime;
        public static float unscaledDeltaTime => Engine.unscaledDeltaTime;
        /// <summary>
        /// This advances only by the host's frame lengths, not by wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup => (float)Engine.unscaledTime;
        public static float fixedDeltaTime { get => Engine.fixedDeltaTime; set => Engine.fixedDeltaTime = value; }
        public static float timeScale { get => Engine.timeScale; set => Engine.timeScale = Math.Max(0f, value); }
    }

    // Log output goes to standard error, so standard output stays the host's.
    public static class Debug
    {
        static void Write(string kind, object message) => Console.Error.WriteLine("[" + kind + "] " + (message ?? "Null"));
        public static void Log(object message) => Write("Log", message);
        public static void LogWarning(object message) => Write("Warning", message);
        public static void LogError(object message) => Write("Error", message);
        public static void LogException(Exception exception) => Write("Exception", exception);
    }
}

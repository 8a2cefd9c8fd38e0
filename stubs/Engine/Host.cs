// Not Unity API: the host's side of the engine stand-in. The host (example/) and the tests
// register scene builders, step frames, press keys, move/hold the pointer, click and drag.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class EngineHost
    {
        // Length of one frame in unscaled seconds.
        public static float FrameTime = 1f / 30f;

        // Invoked after each FixedUpdate pass with fixedDeltaTime (the physics hooks in here).
        internal static event Action<float> AfterFixedStep;
        internal static void FixedStepDone(float dt) => AfterFixedStep?.Invoke(dt);

        public static void RegisterScene(string name, Action builder) => Engine.Scenes[name] = builder;
        public static bool HasScene(string name) => Engine.Scenes.ContainsKey(name);

        // Loads at once: roots not kept by DontDestroyOnLoad are destroyed, then the builder runs.
        public static void LoadScene(string name)
        {
            if (!HasScene(name)) { Debug.LogError("EngineHost.LoadScene: unknown scene '" + name + "'"); return; }
            Engine.pendingScene = null;
            Engine.LoadNow(name);
        }

        public static string ActiveScene => SceneManager.GetActiveScene().name;

        public static void Frame() => Engine.Frame(FrameTime);

        // Runs frames until that many unscaled seconds have passed (at least one frame).
        public static void Wait(float seconds)
        {
            double end = Engine.unscaledTime + seconds - 1e-4;
            do Frame(); while (Engine.unscaledTime < end);
        }

        public static void KeyDown(KeyCode k) { Input.held.Add(k); Input.pressed.Add(k); }
        public static void KeyUp(KeyCode k) { Input.held.Remove(k); }
        public static void PointerMove(Vector2 screenPos) => Input.pointer = screenPos;
        public static void PointerDown() => KeyDown(KeyCode.Mouse0);
        public static void PointerUp() => KeyUp(KeyCode.Mouse0);

        static IEnumerable<T> Handlers<T>(GameObject go) =>
            go._components.ToArray().OfType<T>().Where(c => !(c is Behaviour b) || b.enabled);

        // Screen position: a UI object's world position is in pixels; a world object goes through Camera.main.
        static Vector2 ScreenPos(GameObject go)
        {
            if (go.transform is RectTransform || Camera.main == null) return go.transform.position;
            return Camera.main.WorldToScreenPoint(go.transform.position);
        }

        // A click on go: down, up, click to its pointer handlers (a Button among them runs onClick
        // when interactable). False when go is inactive or nothing took the click. Runs no frame.
        public static bool Click(GameObject go)
        {
            if (!go || !go.activeInHierarchy) return false;
            var e = new PointerEventData(EventSystem.current) { position = ScreenPos(go) };
            bool took = false;
            foreach (var h in Handlers<IPointerDownHandler>(go)) { h.OnPointerDown(e); took = true; }
            foreach (var h in Handlers<IPointerUpHandler>(go)) { h.OnPointerUp(e); took = true; }
            foreach (var h in Handlers<IPointerClickHandler>(go))
            {
                took |= !(h is Button b) || b.IsInteractable();
                h.OnPointerClick(e);
            }
            return took;
        }

        // Drags go onto target: OnBeginDrag, the pointer moves to target, OnDrag, OnDrop on target, OnEndDrag.
        public static void Drag(GameObject go, GameObject target)
        {
            var e = new PointerEventData(EventSystem.current) { position = Input.pointer };
            foreach (var h in Handlers<IBeginDragHandler>(go)) h.OnBeginDrag(e);
            if (target) { Input.pointer = ScreenPos(target); e.position = Input.pointer; }
            foreach (var h in Handlers<IDragHandler>(go)) h.OnDrag(e);
            if (target) foreach (var h in Handlers<IDropHandler>(target)) h.OnDrop(e);
            foreach (var h in Handlers<IEndDragHandler>(go)) h.OnEndDrag(e);
        }

        // Names from a root joined by '/', inactive objects included; null if none.
        public static GameObject Find(string path)
        {
            var parts = path.Split('/');
            GameObject Walk(Transform t, int i)
            {
                if (t.name != parts[i]) return null;
                if (i == parts.Length - 1) return t.gameObject;
                foreach (var c in t._children) { var r = Walk(c, i + 1); if (r != null) return r; }
                return null;
            }
            foreach (var root in GetRootObjects()) { var r = Walk(root.transform, 0); if (r != null) return r; }
            return null;
        }

        public static GameObject[] GetRootObjects() =>
            Engine.Objects.Where(g => !g._dead && g.transform._parent == null).OrderBy(g => g._seq).ToArray();

        // Where PlayerPrefs.Save writes and first use reads.
        public static string PrefsFile { get; set; } = "playerprefs.prefs";

        // For tests: every object dies at once WITHOUT OnDisable/OnDestroy messages; pending
        // destroys, invokes, coroutines and loads are dropped; Time, Input and the active scene
        // start over; in-memory PlayerPrefs are forgotten (reread from the file on next use).
        // Registered scenes are kept.
        public static void Reset()
        {
            foreach (var g in Engine.Objects) { g._dead = true; foreach (var c in g._components) c._dead = true; }
            Engine.Objects.Clear();
            Engine.Behaviours.Clear();
            Engine.Coroutines.Clear();
            Engine.Invokes.Clear();
            Engine.ClearDestroys();
            Engine.loads.Clear();
            Engine.pendingScene = null;
            Engine.activeScene = "";
            Engine.time = Engine.unscaledTime = Engine.fixedAcc = 0;
            Engine.deltaTime = Engine.unscaledDeltaTime = 0;
            Engine.timeScale = 1f;
            Engine.fixedDeltaTime = 0.02f;
            Engine.frameCount = 0;
            Input.Reset();
            PlayerPrefs.Forget();
        }
    }
}

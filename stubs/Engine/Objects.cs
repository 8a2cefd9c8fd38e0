// Stand-in for Unity's UnityEngine.Object, GameObject, Component, Behaviour and MonoBehaviour:
// objects live in the engine's world (Engine, Loop.cs); destroyed objects compare equal to null;
// components get their messages (Awake, OnEnable, ...) found by name through Engine.Call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool _dead;
        [NonSerialized] internal string _name = "";
        public virtual string name { get => _name; set => _name = value; }

        internal static bool Alive(Object o) => !(o is null) && !o._dead;
        public static bool operator ==(Object a, Object b) { bool an = !Alive(a), bn = !Alive(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object o) => o is Object u ? this == u : o is null && !Alive(this);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj) => Engine.QueueDestroy(obj);
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (!go) return;
            if (go.transform._parent != null) Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
            else go._keep = true;
        }
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => Engine.FindAll(type).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => Engine.FindAll(typeof(T)).Cast<T>().ToArray();

        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Engine.Clone(original, parent, false, default, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Engine.Clone(original, null, true, position, rotation);

        internal Object ShallowCopy() => (Object)MemberwiseClone();
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> _components = new List<Component>();
        [NonSerialized] internal Transform _transform;
        [NonSerialized] internal bool _activeSelf = true, _keep;
        [NonSerialized] internal long _seq;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool rect)
        {
            _name = name;
            _transform = rect ? new RectTransform() : new Transform();
            _transform._go = this;
            _components.Add(_transform);
            Engine.Register(this);
        }

        public Transform transform => _transform;
        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy => _activeSelf && (_transform._parent == null || _transform._parent.gameObject.activeInHierarchy);
        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            _activeSelf = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var req in new[] { rc.m_Type0, rc.m_Type1 })
                    if (req != null && !req.IsAbstract && GetComponent(req) == null) AddComponent(req);
            if (type == typeof(Transform)) return _transform;
            if (Engine.NeedsRect(type)) MakeRect();
            if (type == typeof(RectTransform)) return _transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c._go = this;
            _components.Add(c);
            Engine.FillEvents(c);
            Engine.Added(c);
            if (c is MonoBehaviour mb) mb.Sync();
            return c;
        }

        // Swaps the plain Transform for a RectTransform in place (same parent, children, pose).
        internal void MakeRect()
        {
            if (_transform is RectTransform) return;
            var old = _transform;
            var rt = new RectTransform { _go = this, _parent = old._parent, _children = old._children, _lp = old._lp, _lr = old._lr, _ls = old._ls };
            if (old._parent != null) old._parent._children[old._parent._children.IndexOf(old)] = rt;
            foreach (var ch in rt._children) ch._parent = rt;
            _components[_components.IndexOf(old)] = rt;
            _transform = rt;
            old._dead = true;
        }

        public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => _components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => _components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            foreach (var go in Engine.Subtree(this))
                if (includeInactive || go.activeInHierarchy) list.AddRange(go._components.OfType<T>());
            return list.ToArray();
        }
        // Calls the named method on every MonoBehaviour of an active object (the physics' messages too).
        public void SendMessage(string methodName, object value) => Engine.Message(this, methodName, value);
        public T GetComponentInParent<T>()
        {
            for (var t = _transform; t != null; t = t._parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null && t.gameObject.activeInHierarchy) return c;
            }
            return default;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject _go;
        public GameObject gameObject => _go;
        public Transform transform => _go?._transform;
        public override string name { get => _go.name; set => _go.name = value; }
        public string tag { get => _go.tag; set => _go.tag = value; }
        public T GetComponent<T>() => _go.GetComponent<T>();
        public T[] GetComponents<T>() => _go.GetComponents<T>();
        public T GetComponentInChildren<T>() => _go.GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => _go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => _go.GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => _go.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        bool _disabled;
        public bool enabled
        {
            get => !_disabled;
            set { if (_disabled != !value) { _disabled = !value; (this as MonoBehaviour)?.Sync(); } }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool _awoken, _on, _started;

        // Runs Awake/OnEnable/OnDisable as the component's activity now requires.
        internal void Sync()
        {
            if (_dead) return;
            if (gameObject.activeInHierarchy && !_awoken) { _awoken = true; Engine.Call(this, "Awake"); }
            if (_dead) return;
            bool want = gameObject.activeInHierarchy && enabled;
            if (want != _on) { _on = want; Engine.Call(this, want ? "OnEnable" : "OnDisable"); }
            if (!gameObject.activeInHierarchy) StopAllCoroutines();
        }

        public static void print(object message) => Debug.Log(message);
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopAllCoroutines() => Engine.StopCoroutines(this);
        public void Invoke(string methodName, float time) => Engine.Invokes.Add(new Engine.PendingInvoke { mb = this, method = methodName, due = Time.time + time });
    }
}

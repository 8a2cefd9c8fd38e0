// Stand-in for Unity's Object.Instantiate and the serializer's side effects: a hierarchy is
// copied with all components and their fields (public and private, base classes too, but not
// [NonSerialized] ones or delegates); references to objects inside the copied hierarchy point at
// the copies (also inside arrays and lists); UnityEvents are copied as new events with the same
// listeners; null UnityEvent fields are filled on AddComponent/Instantiate, as the serializer would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    internal static partial class Engine
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // UI components live on a RectTransform.
        internal static bool NeedsRect(Type t) =>
            t == typeof(RectTransform) || typeof(UIBehaviour).IsAssignableFrom(t) || typeof(CanvasGroup).IsAssignableFrom(t);

        /// <summary>
        /// Unity copies only public or [SerializeField] fields, but here private fields without
        /// [SerializeField] are copied too; static, readonly, [NonSerialized] and delegate fields
        /// are skipped.
        /// </summary>
        static IEnumerable<FieldInfo> AllFields(Type type)
        {
            for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                    if (!f.IsNotSerialized && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType)) yield return f;
        }

        internal static void FillEvents(Component c)
        {
            foreach (var f in AllFields(c.GetType()))
                if (typeof(UnityEventBase).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract
                    && f.FieldType.GetConstructor(Type.EmptyTypes) != null && f.GetValue(c) == null)
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
        }

        internal static Object Clone(Object original, Transform parent, bool place, Vector3 pos, Quaternion rot)
        {
            if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                var copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var comps = new List<Component>();
            GameObject Make(GameObject s, Transform p)
            {
                var g = new GameObject(s.name, s.transform is RectTransform) { tag = s.tag, layer = s.layer, _activeSelf = s._activeSelf };
                map[s] = g;
                map[s.transform] = g.transform;
                comps.Add(s.transform);
                if (p != null) { g.transform._parent = p; p._children.Add(g.transform); }
                foreach (var c in s._components)
                {
                    if (c is Transform) continue;
                    var n = (Component)Activator.CreateInstance(c.GetType(), true);
                    n._go = g;
                    g._components.Add(n);
                    map[c] = n;
                    comps.Add(c);
                }
                foreach (var ch in s.transform._children) Make(ch.gameObject, g.transform);
                return g;
            }
            var root = Make(srcGo, null);
            foreach (var c in comps)
                foreach (var f in AllFields(c.GetType())) f.SetValue(map[c], CopyValue(f.GetValue(c), map));
            root.name = srcGo.name + "(Clone)";
            if (parent != null) { root.transform._parent = parent; parent._children.Add(root.transform); }
            if (place) { root.transform.position = pos; root.transform.rotation = rot; }
            else if (parent == null) { root.transform.position = srcGo.transform.position; root.transform.rotation = srcGo.transform.rotation; }
            foreach (var c in comps)
            {
                if (c is Transform) continue;
                FillEvents((Component)map[c]);
                Added((Component)map[c]);
            }
            Refresh(root);
            return map[original];
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case UnityEventBase e: return e.Copy();
                case Array a:
                    var na = (Array)a.Clone();
                    if (!a.GetType().GetElementType().IsValueType)
                        for (int i = 0; i < na.Length; i++) na.SetValue(CopyValue(na.GetValue(i), map), i);
                    return na;
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) nl.Add(CopyValue(x, map));
                    return nl;
                // Any other reference, such as an instance of a [Serializable] class, is shared by
                // the original and the copy here, while Unity gives the copy its own serialized
                // instance.
                default: return v;
            }
        }
    }
}

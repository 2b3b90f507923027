// Stand-in for UnityEngine.Object (destroyed objects compare equal to null; Instantiate clones trees).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        int id = ++lastId;
        string _name = "";
        internal bool destroyed;
        public virtual string name { get => _name; set => _name = value; }
        public int GetInstanceID() => id;

        static bool Dead(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => o is null ? destroyed : ReferenceEquals(this, o);
        public override int GetHashCode() => id;
        public override string ToString() => $"{name} ({GetType().FullName})";

        public static void Destroy(Object o, float t = 0) { if (!Dead(o)) PlayerLoop.destroyQueue.Add((o, Time.time + t)); }
        /// <summary>
        /// allowDestroyingAssets is ignored here; Unity refuses to destroy an asset unless it is
        /// true.
        /// </summary>
        public static void DestroyImmediate(Object o, bool allowDestroyingAssets = false) { if (!Dead(o)) o.Kill(); }
        internal virtual void Kill() => destroyed = true;
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject g = o as GameObject ?? (o as Component)?.gameObject;
            if (g) g.transform.root.gameObject.keep = true;
        }

        public static Object Instantiate(Object o) => Clone(o, null, false);
        public static T Instantiate<T>(T o) where T : Object => (T)Clone(o, null, false);

        static Object Clone(Object o, Transform parent, bool worldStays)
        {
            if (Dead(o)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = o as GameObject ?? (o as Component)?.gameObject;
            if (src is null) { var c = (Object)o.MemberwiseClone(); c.id = ++lastId; c.name = o.name + "(Clone)"; return c; }
            var map = new Dictionary<Object, Object>();
            GameObject g = CloneTree(src, null, map);
            g.name = src.name + "(Clone)";
            foreach (var kv in map) if (kv.Key is Component sc && !(sc is Transform)) Cloning.CopyFields(sc, (Component)kv.Value, map);
            if (parent) g.transform.SetParent(parent, worldStays);
            g.building = false;
            g.Refresh();
            return map[o];
        }

        static GameObject CloneTree(GameObject s, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(s.name) { tag = s.tag, layer = s.layer };
            g.SetActive(s.activeSelf);
            if (parent is null) g.building = true; else g.transform.Attach(parent);
            map[s] = g;
            map[s.transform] = g.transform;
            g.transform.localPosition = s.transform.localPosition;
            g.transform.localRotation = s.transform.localRotation;
            g.transform.localScale = s.transform.localScale;
            foreach (var c in s.components.Skip(1)) map[c] = g.AddComponent(c.GetType());
            foreach (var ch in s.transform.children) CloneTree(ch.gameObject, g.transform, map);
            return g;
        }

        public static Object[] FindObjectsOfType(Type t) => PlayerLoop.Live().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components).Where(c => t.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)).ToArray();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
    }
}

// Stand-in for UnityEngine.GameObject (plain, keeps state: components, active flags, tag, layer).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new();
        internal bool building, keep;
        bool self = true;
        /// <summary>
        /// This stub accepts any string as a tag, unlike Unity, which throws when a tag is not
        /// defined in the project's tag list.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }
        public GameObject gameObject => this;
        public Rigidbody rigidbody => GetComponent<Rigidbody>();

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            PlayerLoop.objects.Add(this);
        }

        public bool activeSelf => self;
        public bool activeInHierarchy => self && !building && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) { if (self != value) { self = value; Refresh(); } }

        internal void Refresh()
        {
            foreach (var c in components.ToArray()) if (c is MonoBehaviour m) m.Refresh();
            foreach (var c in transform.children.ToArray()) c.gameObject.Refresh();
        }

        void Attach(Component c) { c.gameObject = this; components.Add(c); }
        public Component AddComponent(Type t)
        {
            Component.adding = this;
            var c = (Component)Activator.CreateInstance(t, true);
            Attach(c);
            if (c is MonoBehaviour m) { PlayerLoop.behaviours.Add(m); m.Refresh(); }
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        internal void Remove(Component c) => components.Remove(c);

        public Component GetComponent(Type t) => components.FirstOrDefault(t.IsInstanceOfType);
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        internal IEnumerable<GameObject> Tree(bool inactive)
        {
            if (!inactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (var c in transform.children.ToArray()) foreach (var g in c.gameObject.Tree(inactive)) yield return g;
        }
        public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) => Tree(includeInactive).SelectMany(g => g.components.Where(t.IsInstanceOfType)).ToArray();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Tree(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t; t = t.parent) if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent<T>() is T c && c != null) return c;
            return default;
        }

        /// <summary>
        /// The options argument is ignored, so a message that no component handles passes silently,
        /// while Unity logs an error under RequireReceiver.
        /// </summary>
        public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            foreach (var c in components.ToArray()) if (c is MonoBehaviour m) Messages.Send(m, method, value);
        }

        internal override void Kill()
        {
            transform.Detach();
            KillTree();
        }
        void KillTree()
        {
            foreach (var c in components.ToArray().Reverse()) c.Kill();
            foreach (var c in transform.children.ToArray()) c.gameObject.KillTree();
            destroyed = true;
            PlayerLoop.objects.Remove(this);
        }

        public static GameObject Find(string name)
        {
            string[] path = name.TrimStart('/').Split('/');
            foreach (var g in PlayerLoop.Live())
                if (g.activeInHierarchy && g.name == path[^1])
                {
                    var t = g.transform; int i = path.Length - 1;
                    while (i > 0 && t.parent && t.parent.name == path[i - 1]) { t = t.parent; i--; }
                    if (i == 0 && (!name.StartsWith("/") || t.parent is null)) return g;
                }
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag) => PlayerLoop.Live().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
    }
}

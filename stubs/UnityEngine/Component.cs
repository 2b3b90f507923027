// Stand-in for UnityEngine.Component (forwards to its GameObject).
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        [ThreadStatic] internal static GameObject adding;
        /// <summary>
        /// Takes the GameObject that AddComponent put in adding, so one made with plain new gets
        /// null, where Unity refuses new on components.
        /// </summary>
        public Component() { gameObject = adding; adding = null; }
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Collider collider => GetComponent<Collider>();
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        internal override void Kill() { gameObject.Remove(this); destroyed = true; }

        public Component GetComponent(Type t) => gameObject.GetComponent(t);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }
}

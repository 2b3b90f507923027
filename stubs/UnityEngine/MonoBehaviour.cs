// Stand-in for UnityEngine.MonoBehaviour (messages by reflection, coroutines run by PlayerLoop).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;
        internal readonly List<Coroutine> routines = new();

        internal void Refresh()
        {
            if (destroyed) return;
            bool active = gameObject.activeInHierarchy;
            if (active && !awoken) { awoken = true; Messages.Call(this, "Awake"); }
            bool on = !destroyed && enabled && gameObject.activeInHierarchy;
            if (on != live) { live = on; Messages.Call(this, on ? "OnEnable" : "OnDisable"); }
            if (!gameObject.activeInHierarchy) StopAllCoroutines();
        }

        internal override void Kill()
        {
            if (destroyed) return;
            if (live) { live = false; Messages.Call(this, "OnDisable"); }
            if (awoken) Messages.Call(this, "OnDestroy");
            StopAllCoroutines();
            PlayerLoop.behaviours.Remove(this);
            base.Kill();
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(routine);
            if (routine == null) return c;
            // The error is logged as Unity does, but Unity then returns null, while this stub
            // returns a Coroutine that is never stepped and never done, so anything yielding on it
            // waits forever.
            if (!gameObject.activeInHierarchy) { Debug.LogError($"Coroutine couldn't be started because the game object '{name}' is inactive!"); return c; }
            routines.Add(c);
            c.Step();
            return c;
        }
        public void StopAllCoroutines()
        {
            foreach (var c in routines) c.done = true;
            routines.Clear();
        }
    }
}

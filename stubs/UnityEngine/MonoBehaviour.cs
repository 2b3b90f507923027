// Stand-in for UnityEngine.MonoBehaviour (messages by reflection, coroutines and Invoke run by PlayerLoop).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;
        internal readonly List<Coroutine> routines = new();
        internal readonly List<(string method, float time, float repeat)> invokes = new();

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
            invokes.Clear();
            PlayerLoop.behaviours.Remove(this);
            base.Kill();
        }

        public Coroutine StartCoroutine(IEnumerator routine) => StartCoroutine(routine, null);
        public Coroutine StartCoroutine(string method) => StartCoroutine(method, null);
        public Coroutine StartCoroutine(string method, object value) => StartCoroutine(Messages.Send(this, method, value, false) as IEnumerator, method);
        Coroutine StartCoroutine(IEnumerator routine, string method)
        {
            var c = new Coroutine(routine, method);
            if (routine == null) return c;
            if (!gameObject.activeInHierarchy) { Debug.LogError($"Coroutine couldn't be started because the game object '{name}' is inactive!"); return c; }
            routines.Add(c);
            c.Step();
            return c;
        }
        public void StopCoroutine(IEnumerator routine) => Stop(c => c.root == routine);
        public void StopCoroutine(Coroutine routine) => Stop(c => c == routine);
        public void StopCoroutine(string method) => Stop(c => c.method == method);
        public void StopAllCoroutines() => Stop(c => true);
        void Stop(System.Func<Coroutine, bool> match)
        {
            foreach (var c in routines.Where(match).ToArray()) { c.done = true; routines.Remove(c); }
        }

        public void Invoke(string method, float time) => invokes.Add((method, Time.time + time, -1));
        public void InvokeRepeating(string method, float time, float repeatRate) => invokes.Add((method, Time.time + time, repeatRate));
        public void CancelInvoke() => invokes.Clear();
        public void CancelInvoke(string method) => invokes.RemoveAll(i => i.method == method);
        public bool IsInvoking() => invokes.Count > 0;
        public bool IsInvoking(string method) => invokes.Any(i => i.method == method);

        internal void RunInvokes()
        {
            for (int i = 0; i < invokes.Count; i++)
            {
                var v = invokes[i];
                if (v.time > Time.time) continue;
                if (v.repeat < 0) invokes.RemoveAt(i--);
                else invokes[i] = (v.method, v.time + System.Math.Max(v.repeat, 1e-4f), v.repeat);
                Messages.Call(this, v.method);
                if (destroyed) return;
            }
        }
    }
}

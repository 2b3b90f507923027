// Stand-in for Unity's player loop: the driver calls Step(dt) once a frame (Start, FixedUpdate, Update, contacts, coroutines, LateUpdate, deferred Destroy), lists Roots(), and stops once quitting (Application.Quit).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new();
        internal static readonly List<MonoBehaviour> behaviours = new();
        internal static readonly List<(Object obj, float time)> destroyQueue = new();
        internal static string pendingLevel;
        public static bool quitting { get; internal set; }

        internal static GameObject[] Live() => objects.Where(g => !g.destroyed).ToArray();
        public static GameObject[] Roots() => Live().Where(g => g.transform.parent is null && !g.building).ToArray();

        public static void Step(float dt)
        {
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.unscaledTime += dt;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            if (pendingLevel != null) { var l = pendingLevel; pendingLevel = null; Application.DoLoadLevel(l); }
            var bs = behaviours.ToArray();
            foreach (var b in bs) if (b.live && !b.started) { b.started = true; Messages.Call(b, "Start"); }
            // FixedUpdate runs exactly once a frame here, on that frame's step; Unity runs it as
            // many times as fixed timesteps fit into the frame, which can be zero.
            Run(bs, "FixedUpdate");
            Run(bs, "Update");
            Contacts.Step();
            foreach (var b in bs) foreach (var c in b.routines.ToArray()) { c.Step(); if (c.done) b.routines.Remove(c); }
            Run(bs, "LateUpdate");
            Input.keyUp = KeyCode.None;
            foreach (var d in destroyQueue.ToArray())
                if (d.time <= Time.time) { destroyQueue.Remove(d); Object.DestroyImmediate(d.obj); }
        }

        static void Run(MonoBehaviour[] bs, string message)
        {
            foreach (var b in bs) if (b.live && b.started && Messages.Find(b.GetType(), message) != null) Messages.Call(b, message);
        }
    }
}

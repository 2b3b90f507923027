// Stand-in for the engine's contact reports: after Update, enabled colliders on active objects (one of the two with a Rigidbody, the pair not ignored) whose world bounds overlap get OnTriggerEnter/OnCollisionEnter, and the matching Exit once apart.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    static class Contacts
    {
        internal static readonly HashSet<(Collider, Collider)> ignored = new();
        static Dictionary<(Collider a, Collider b), bool> touching = new();

        internal static void Step()
        {
            Collider[] cs = Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToArray();
            Bounds[] bs = cs.Select(c => c.bounds).ToArray();
            var now = new Dictionary<(Collider a, Collider b), bool>();
            for (int i = 0; i < cs.Length; i++)
                for (int j = i + 1; j < cs.Length; j++)
                {
                    Collider a = cs[i], b = cs[j];
                    if (a.gameObject == b.gameObject || !a.GetComponent<Rigidbody>() && !b.GetComponent<Rigidbody>() || ignored.Contains((a, b)) || !Overlap(bs[i], bs[j])) continue;
                    var key = a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
                    now[key] = touching.TryGetValue(key, out bool trigger) ? trigger : a.isTrigger || b.isTrigger;
                }
            var old = touching;
            touching = now;
            foreach (var p in now) if (!old.ContainsKey(p.Key)) Send(p.Key.a, p.Key.b, p.Value, "Enter");
            // a collider destroyed, disabled or deactivated while touching gets no Exit, as in the engine
            foreach (var p in old) if (!now.ContainsKey(p.Key) && Live(p.Key.a) && Live(p.Key.b)) Send(p.Key.a, p.Key.b, p.Value, "Exit");
        }

        static bool Live(Collider c) => c && c.enabled && c.gameObject.activeInHierarchy;
        static bool Overlap(Bounds a, Bounds b) => a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z;

        static void Send(Collider a, Collider b, bool trigger, string phase)
        {
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
            if (a && b) a.gameObject.SendMessage(message, trigger ? b : (object)new Collision { collider = b });
            if (a && b) b.gameObject.SendMessage(message, trigger ? a : (object)new Collision { collider = a });
        }
    }
}

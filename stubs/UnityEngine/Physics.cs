// Stand-in for UnityEngine.Physics (rays against the active colliders' world bounds, as axis-aligned boxes; pairs kept apart from contacts; no simulation).
using System;

namespace UnityEngine
{
    public static class Physics
    {
        // the nearest enabled, active collider whose layer is in layerMask and whose bounds the ray enters within maxDistance
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = default;
            float best = maxDistance;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Bounds b = c.bounds;
                float near = 0, far = best;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (Math.Abs(ray.direction[i]) < 1e-6f) { if (ray.origin[i] < b.min[i] || ray.origin[i] > b.max[i]) near = far + 1; continue; }
                    float t1 = (b.min[i] - ray.origin[i]) / ray.direction[i], t2 = (b.max[i] - ray.origin[i]) / ray.direction[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near > far || (hit.collider != null && near >= best)) continue;
                best = near;
                hit = new RaycastHit { collider = c, distance = near, point = ray.origin + ray.direction * near };
            }
            return hit.collider != null;
        }
        public static void IgnoreCollision(Collider a, Collider b, bool ignore = true)
        {
            if (ignore) { Contacts.ignored.Add((a, b)); Contacts.ignored.Add((b, a)); }
            else { Contacts.ignored.Remove((a, b)); Contacts.ignored.Remove((b, a)); }
        }
    }
}

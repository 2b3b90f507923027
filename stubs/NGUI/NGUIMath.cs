// Stand-in for NGUI NGUIMath (plain: bounds of the widgets under a transform, from their sizes and pivots).
using UnityEngine;

public static class NGUIMath
{
    public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
    {
        bool any = false;
        Vector3 min = Vector3.zero, max = Vector3.zero;
        foreach (var w in content.GetComponentsInChildren<UIWidget>())
        {
            Vector2 o = w.pivotOffset;
            var lo = new Vector3(-o.x * w.width, -o.y * w.height);
            foreach (var p in new[] { lo, lo + new Vector3(w.width, w.height) })
            {
                Vector3 v = relativeTo.InverseTransformPoint(w.transform.TransformPoint(p));
                min = any ? Vector3.Min(min, v) : v;
                max = any ? Vector3.Max(max, v) : v;
                any = true;
            }
        }
        return new Bounds((min + max) * 0.5f, max - min);
    }
}

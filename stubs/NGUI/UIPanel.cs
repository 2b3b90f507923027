// Stand-in for NGUI UIPanel (plain, keeps depth, alpha and clipping; nothing is drawn).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIPanel : UIRect
{
    public static bool forceStatic;
    public static bool silentMode;
    public static int mUpdateFrame = -1;

    public int depth { get; set; }
    public float alpha { get; set; } = 1f;
    public UIDrawCall.Clipping clipping { get; set; }
    public Vector2 clipOffset { get; set; }
    public Vector4 baseClipRegion { get; set; }
    public Vector4 finalClipRegion => new Vector4(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y, baseClipRegion.z, baseClipRegion.w);
    public Transform cachedTransform => transform;
    public List<UIWidget> widgets = new List<UIWidget>();

    public void SortWidgets()
    {
        widgets = GetComponentsInChildren<UIWidget>(true).Where(w => NGUITools.FindInParents<UIPanel>(w.gameObject) == this).OrderBy(w => w.depth).ToList();
    }

    /// <summary>
    /// Does nothing in this stub, unlike NGUI, where it invalidates the panel's widgets.
    /// </summary>
    public void Invalidate(bool includeChildren) { }

    public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
    {
        if (clipping == UIDrawCall.Clipping.None) return Vector3.zero;
        Vector4 cr = finalClipRegion;
        return new Vector3(Fit(min.x, max.x, cr.x - cr.z * 0.5f, cr.x + cr.z * 0.5f), Fit(min.y, max.y, cr.y - cr.w * 0.5f, cr.y + cr.w * 0.5f));
    }

    static float Fit(float min, float max, float lo, float hi) => min < lo ? lo - min : max > hi ? hi - max : 0f;
}

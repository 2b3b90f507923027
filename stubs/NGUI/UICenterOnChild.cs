// Stand-in for NGUI UICenterOnChild (plain: moves the scroll view above it so the target sits at the panel's centre).
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public void CenterOn(Transform target)
    {
        var sv = GetComponentInParent<UIScrollView>();
        if (sv == null || target == null) return;
        Vector4 cr = sv.panel != null ? sv.panel.finalClipRegion : Vector4.zero;
        Vector3 pos = sv.transform.InverseTransformPoint(target.position);
        sv.MoveRelative(new Vector3(cr.x - pos.x, cr.y - pos.y, 0f));
    }
}

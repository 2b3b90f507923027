// Stand-in for NGUI UIScrollView (plain: moves its content and the panel's clip offset; its scroll bar is by default a child one; nothing is drawn).
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    Vector3 mMoved;
    UIProgressBar mBar;

    public UIProgressBar verticalScrollBar => mBar != null ? mBar : mBar = GetComponentInChildren<UIProgressBar>(true);

    public UIPanel panel => GetComponent<UIPanel>();
    public Bounds bounds => NGUIMath.CalculateRelativeWidgetBounds(transform, transform);

    public void MoveRelative(Vector3 relative)
    {
        mMoved += relative;
        transform.localPosition += relative;
        var p = panel;
        if (p != null) p.clipOffset -= new Vector2(relative.x, relative.y);
    }

    public void ResetPosition() { MoveRelative(-mMoved); }
}

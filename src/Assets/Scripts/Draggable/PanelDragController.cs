/*
 * Turns a drag into a vertical swipe. Each drag event stores the latest mouse-axis movement, and
 * on left-button release Update calls callBack with 1 for upward or -1 for downward when that
 * movement's length exceeded dragDistance.
 */
using UnityEngine;
using Interface.Base;
using SObject = System.Object;

internal class PanelDragController : MonoBehaviour
{
    public delegate void Callback(int dir);
    public Callback callBack;
    public float dragDistance = 0.1f;
    float axisX;
    float axisY;
    bool dragging;
    float cXY;

    void OnClick()
    {
        HandleClick();
    }

    public void HandleClick()
    {
        axisX = axisY = 0;
    }

    void OnDrag(Vector2 delta)
    {
        HandleDrag();
    }

    public void HandleDrag()
    {
        dragging = true;
        axisX = -Input.GetAxis("Mouse X");
        axisY = Input.GetAxis("Mouse Y");
        // Only the last drag frame counts: axis (0.06, 0.08) gives 0.1, which does not exceed the
        // 0.1 default.
        cXY = Mathf.Sqrt(axisX * axisX + axisY * axisY);
    }

    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            if (dragging && System.Math.Abs(cXY) > dragDistance)
            {
                HandleCallBack();
            }
            dragging = false;
            cXY = 0;
        }
    }

    void HandleCallBack()
    {
        if (callBack != null && cXY != 0)
        {
            int dir = axisY > 0 ? 1 : -1;
            callBack(dir);
        }
    }
}

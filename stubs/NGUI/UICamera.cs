// Stand-in for NGUI UICamera (plain: Notify sends an NGUI event such as OnClick to a GameObject's scripts; hoveredObject is the widget that this frame's event went to, cleared after the frame).
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public enum EventType { World_3D, UI_3D }

    public static int currentTouchID = -1;
    public static RaycastHit lastHit;
    public static GameObject hoveredObject;

    public EventType eventType = EventType.UI_3D;
    public LayerMask eventReceiverMask = -1;

    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go == null || !go.activeInHierarchy) return;
        hoveredObject = go;
        var b = go.GetComponent<UIButton>();
        // Unlike NGUI's Notify, disabled buttons and colliders get nothing.
        if (b != null && !b.isEnabled) return;
        var col = go.GetComponent<Collider>();
        if (col != null && !col.enabled) return;
        go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }

    void LateUpdate() { hoveredObject = null; }
}

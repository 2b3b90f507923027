// Stand-in for NGUI UIRect (base of widgets and panels; knows its parent rect).
using UnityEngine;

public class UIRect : MonoBehaviour
{
    public UIRect parent => transform.parent != null ? NGUITools.FindInParents<UIRect>(transform.parent.gameObject) : null;
}

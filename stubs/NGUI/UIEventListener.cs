// Stand-in for NGUI UIEventListener (plain: NGUI messages sent to its GameObject call its delegates).
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void FloatDelegate(GameObject go, float delta);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);
    public delegate void ObjectDelegate(GameObject go, GameObject obj);
    public delegate void KeyCodeDelegate(GameObject go, KeyCode key);

    public VoidDelegate onClick, onDoubleClick, onSubmit;
    public BoolDelegate onPress, onHover, onSelect;
    public FloatDelegate onScroll;
    public VectorDelegate onDrag;
    public ObjectDelegate onDrop, onDragOver, onDragOut;
    public KeyCodeDelegate onKey;

    /// <summary>
    /// Only OnClick, OnPress and OnDrag reach their delegates in this stub, while NGUI's listener
    /// also forwards hover, select, scroll, drop, key and the other events.
    /// </summary>
    void OnClick() { onClick?.Invoke(gameObject); }
    void OnPress(bool isPressed) { onPress?.Invoke(gameObject, isPressed); }
    void OnDrag(Vector2 delta) { onDrag?.Invoke(gameObject, delta); }

    public static UIEventListener Get(GameObject go)
    {
        var l = go.GetComponent<UIEventListener>();
        return l != null ? l : go.AddComponent<UIEventListener>();
    }
}

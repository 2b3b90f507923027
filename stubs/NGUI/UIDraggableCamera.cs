// Stand-in for NGUI UIDraggableCamera (plain holder of its settings; nothing is dragged without input).
using UnityEngine;

public class UIDraggableCamera : MonoBehaviour
{
    public Transform rootForBounds;
    public Vector2 scale = Vector2.one;
    public float momentumAmount = 35f;
}

// Stand-in for NGUI UIDragCamera (plain holder of the camera it drags).
using UnityEngine;

public class UIDragCamera : MonoBehaviour
{
    public UIDraggableCamera draggableCamera;
}

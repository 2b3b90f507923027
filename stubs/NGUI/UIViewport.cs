// Stand-in for NGUI UIViewport (plain holder of its camera and corners; nothing is drawn).
using UnityEngine;

public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
}

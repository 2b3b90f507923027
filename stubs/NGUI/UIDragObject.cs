// Stand-in for NGUI UIDragObject (plain holder of its target and settings).
using UnityEngine;

public class UIDragObject : MonoBehaviour
{
    public Transform target;
    public Vector3 dragMovement = Vector3.one;
    public float momentumAmount = 35f;
}

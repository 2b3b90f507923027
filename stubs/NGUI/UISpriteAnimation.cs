// Stand-in for NGUI UISpriteAnimation (nothing is animated; only enabled is kept).
using UnityEngine;

/// <summary>
/// Empty, so no sprite frames change here, unlike NGUI, which cycles them.
/// </summary>
public class UISpriteAnimation : MonoBehaviour
{
}

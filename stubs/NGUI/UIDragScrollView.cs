// Stand-in for NGUI UIDragScrollView (plain holder of the scroll view it drags).
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

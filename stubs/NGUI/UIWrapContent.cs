// Stand-in for NGUI UIWrapContent (plain holder of its item size).
using UnityEngine;

public class UIWrapContent : MonoBehaviour
{
    public int itemSize = 100;
}

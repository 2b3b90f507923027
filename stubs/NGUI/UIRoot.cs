// Stand-in for NGUI UIRoot (root of the interface, fixed to the game's 640-pixel design height; nothing is drawn).
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public int activeHeight => 640;
}

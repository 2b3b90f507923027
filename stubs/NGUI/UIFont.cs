// Stand-in for NGUI UIFont (plain holder; nothing is drawn).
using UnityEngine;

public class UIFont : MonoBehaviour
{
    public UIAtlas atlas { get; set; }
}

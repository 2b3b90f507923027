// Stand-in for NGUI UIAtlas (plain holder of its material; nothing is drawn).
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    public Material spriteMaterial { get; set; }
}

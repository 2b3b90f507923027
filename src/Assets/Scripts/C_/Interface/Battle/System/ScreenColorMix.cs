/*
 * Component holding a shader and a tint color, white by default, with no behaviour.
 */
using UnityEngine;

namespace Battle
{
    public class ScreenColorMix : MonoBehaviour
    {
        public Shader shader;
        public Color color = Color.white;
    }
}

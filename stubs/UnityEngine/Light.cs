// Stand-in for UnityEngine.Light (keeps settings; nothing is lit).
namespace UnityEngine
{
    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1;
        public int cullingMask = -1;
    }
}

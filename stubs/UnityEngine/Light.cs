// Stand-in for UnityEngine.Light (keeps settings; nothing is lit).
namespace UnityEngine
{
    public class Light : Behaviour
    {
        public int cullingMask = -1;
    }
}

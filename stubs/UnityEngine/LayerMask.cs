// Stand-in for UnityEngine.LayerMask (an int mask; layer names are their numbers).
namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
    }
}

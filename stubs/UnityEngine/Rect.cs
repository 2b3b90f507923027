// Stand-in for UnityEngine.Rect (plain rectangle).
namespace UnityEngine
{
    public struct Rect
    {
        public float x, y, width, height;
        public override string ToString() => $"(x:{x:F2}, y:{y:F2}, width:{width:F2}, height:{height:F2})";
    }
}

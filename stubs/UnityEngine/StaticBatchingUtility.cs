// Stand-in for UnityEngine.StaticBatchingUtility (nothing is drawn, so nothing to combine).
namespace UnityEngine
{
    public static class StaticBatchingUtility
    {
        public static void Combine(GameObject root) { }
    }
}

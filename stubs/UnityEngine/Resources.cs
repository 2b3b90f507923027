// Stand-in for UnityEngine.Resources (no built-in resources; lists every live object of a type).
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        public static T[] FindObjectsOfTypeAll<T>() where T : Object =>
            PlayerLoop.Live().SelectMany(g => g.components).OfType<T>().Concat(PlayerLoop.Live().OfType<T>()).ToArray();
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
    }
}

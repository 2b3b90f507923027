// Stand-in for UnityEngine.Application (paths from the UNITY_ASSETS environment variable, default the current folder; persistentDataPath from UNITY_PERSISTENT, default <temp>/unity-persistent; LoadLevel swaps in the last loaded asset bundle named (or ending with) the level, or the bundle file at that path).
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        static string Root => Environment.GetEnvironmentVariable("UNITY_ASSETS") ?? Environment.CurrentDirectory;
        public static string dataPath => Root;
        public static string persistentDataPath => Environment.GetEnvironmentVariable("UNITY_PERSISTENT") ?? Path.Combine(Path.GetTempPath(), "unity-persistent");
        public static string streamingAssetsPath => Root;
        public static bool isPlaying => true;
        public static bool isLoadingLevel => PlayerLoop.pendingLevel != null;
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static void Quit()
        {
            if (PlayerLoop.quitting) return;
            PlayerLoop.quitting = true;
            foreach (var b in PlayerLoop.behaviours.ToArray()) Messages.Call(b, "OnApplicationQuit");
        }
        public static void LoadLevel(string name) => PlayerLoop.pendingLevel = name;

        internal static void DoLoadLevel(string name)
        {
            var b = AssetBundle.loaded.LastOrDefault(x => x.name == name) ?? AssetBundle.loaded.LastOrDefault(x => x.name.EndsWith(name))
                ?? (File.Exists(name) ? new WWW(name).assetBundle : null);
            foreach (var g in PlayerLoop.Live()) if (g.transform.parent is null && !g.keep && !g.building) Object.DestroyImmediate(g);
            if (b == null) { Debug.LogError($"Level '{name}' couldn't be loaded"); return; }
            foreach (var r in b.roots) Object.Instantiate(r).name = r.name;
        }
    }
}

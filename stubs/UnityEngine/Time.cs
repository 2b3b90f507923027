// Stand-in for UnityEngine.Time (advanced by PlayerLoop.Step).
namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// realtimeSinceStartup counts from when this class's static fields are first initialized,
        /// not from player start as in Unity.
        /// </summary>
        static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;
    }
}

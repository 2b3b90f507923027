// Stand-in for UnityEngine.RenderSettings (keeps settings; nothing is drawn).
namespace UnityEngine
{
    public static class RenderSettings
    {
        public static bool fog { get; set; }
    }
}

// Stand-in for UnityEngine.Input (no device: nothing is pressed; the driver may set mousePosition).
namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration => Vector3.zero;
        public static float GetAxis(string axisName) => 0;
        public static bool GetMouseButtonDown(int button) => false;
        public static bool GetMouseButtonUp(int button) => false;
        public static bool GetKeyUp(KeyCode key) => false;
    }
    public enum KeyCode { None = 0, Escape = 27 }
}

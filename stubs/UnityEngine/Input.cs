// Stand-in for UnityEngine.Input (no device: the driver may set mousePosition, acceleration, keyUp, a key released for one frame, and mouseDown/mouseUp, the left button pressed or released for one frame).
namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration { get; set; }
        public static KeyCode keyUp { get; set; }
        public static bool mouseDown { get; set; }
        public static bool mouseUp { get; set; }
        public static float GetAxis(string axisName) => 0;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        public static bool GetKeyUp(KeyCode key) => key == keyUp && key != KeyCode.None;
    }
    public enum KeyCode { None = 0, Escape = 27 }
}

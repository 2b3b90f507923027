// Stand-in for UnityEngine.Input (no device: the driver may set mousePosition, acceleration, keyUp, a key released for one frame, and mouseDown/mouseUp, the left button pressed or released for one frame; the "Mouse X"/"Mouse Y" axes give the pointer's last move, in pixels * 0.1, from the move until the next frame ends).
namespace UnityEngine
{
    public static class Input
    {
        static Vector3 position, from;
        static int movedFrame = -1;
        public static Vector3 mousePosition
        {
            get => position;
            set { if (movedFrame <= Time.frameCount) from = position; position = value; movedFrame = Time.frameCount + 1; }
        }
        public static Vector3 acceleration { get; set; }
        public static KeyCode keyUp { get; set; }
        public static bool mouseDown { get; set; }
        public static bool mouseUp { get; set; }
        public static float GetAxis(string axisName) =>
            Time.frameCount > movedFrame ? 0 : axisName == "Mouse X" ? (position.x - from.x) * 0.1f : axisName == "Mouse Y" ? (position.y - from.y) * 0.1f : 0;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        public static bool GetKeyUp(KeyCode key) => key == keyUp && key != KeyCode.None;
    }
    public enum KeyCode { None = 0, Escape = 27 }
}

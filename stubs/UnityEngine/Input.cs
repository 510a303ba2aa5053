// Stand-in for the UnityEngine game engine API (not available here): Input, the pointer (mouse button
// 0 is the finger), fed by the player's touch screen through SetMouse (an addition).
namespace UnityEngine
{
    public static class Input
    {
        static bool held;
        static bool previous;
        static Vector3 position;

        /// <summary>Screen position (pixels) last given to SetMouse.</summary>
        public static Vector3 mousePosition
        {
            get { return position; }
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && held;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && held && !previous;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && !held && previous;
        }

        /// <summary>The touch screen: whether the finger is down, and where (screen pixels).</summary>
        public static void SetMouse(bool held, Vector3 screenPosition)
        {
            Input.held = held;
            position = screenPosition;
        }

        // End of a frame: this frame's state becomes the previous one.
        internal static void EndFrame()
        {
            previous = held;
        }

        internal static void Release()
        {
            held = false;
            previous = false;
            position = Vector3.zero;
        }
    }
}

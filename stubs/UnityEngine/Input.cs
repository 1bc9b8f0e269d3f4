// Stand-in for the game engine (UnityEngine): the pointer, as the start's commands set it.
namespace UnityEngine
{
    public static class Input
    {
        internal static bool s_button;
        internal static bool s_buttonDown;
        internal static bool s_buttonUp;

        public static Vector3 mousePosition { get; internal set; }
        public static Vector2 mouseScrollDelta { get; internal set; }
        public static int touchCount { get { return s_button ? 1 : 0; } }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && s_button;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && s_buttonDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && s_buttonUp;
        }
    }
}

// Stand-in for the game engine (UnityEngine): the pointer. The start's scroll command turns the
// wheel; its tap is the toolkit's click, so no mouse button is ever held here.
namespace UnityEngine
{
    public static class Input
    {
        public static Vector2 mouseScrollDelta { get; internal set; }

        public static bool GetMouseButton(int button)
        {
            return false;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return false;
        }
    }
}

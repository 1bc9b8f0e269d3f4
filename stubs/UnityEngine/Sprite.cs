// Stand-in for the game engine (UnityEngine): a sprite asset. Art is not shipped, so every sprite
// is a blank placeholder named after its path.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}

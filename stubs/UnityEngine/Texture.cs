// Stand-in for the game engine (UnityEngine): a texture asset. Art is not shipped, so every
// texture is a blank placeholder named after its path.
namespace UnityEngine
{
    public class Texture : Object
    {
    }
}

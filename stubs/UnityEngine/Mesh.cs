// Stand-in for the game engine (UnityEngine): a mesh asset. Art is not shipped, so every mesh is a
// blank placeholder named after its path.
namespace UnityEngine
{
    public class Mesh : Object
    {
    }
}

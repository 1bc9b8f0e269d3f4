// Stand-in for the game engine (UnityEngine): the base of the shapes an object is touched by.
namespace UnityEngine
{
    public class Collider : Component
    {
    }
}

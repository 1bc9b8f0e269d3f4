// Stand-in for the game engine (UnityEngine): a box an object is touched by (a leader's Collider).
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
    }
}

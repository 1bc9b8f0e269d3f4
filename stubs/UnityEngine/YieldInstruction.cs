// Stand-in for the game engine (UnityEngine): the base of what a coroutine can wait on.
namespace UnityEngine
{
    public class YieldInstruction
    {
    }
}

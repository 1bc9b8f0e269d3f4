// Stand-in for the game engine (UnityEngine.Networking): the operation a coroutine waits on.
namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }
}

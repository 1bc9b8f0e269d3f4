// Stand-in for the game engine (UnityEngine): random numbers. The game names it only in a `using`
// alias (WatchTurnEndTimeController) and calls none of its members.
namespace UnityEngine
{
    public static class Random
    {
    }
}

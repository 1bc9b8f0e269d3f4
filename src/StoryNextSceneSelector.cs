/// <summary>
/// Picks the scene after a story; it remembers whether a prebuilt deck was used along the way.
/// </summary>
public static class StoryNextSceneSelector
{
    public static bool HasUsedPreBuildDeck { get; private set; }

    public static void ResetHistoryOfUsingPreBuildDeck()
    {
        HasUsedPreBuildDeck = false;
    }
}

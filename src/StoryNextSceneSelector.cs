/// <summary>
/// Picks the scene after a story; no scene here depends on the decks used, so it keeps no history of them.
/// </summary>
public static class StoryNextSceneSelector
{
    public static void ResetHistoryOfUsingPreBuildDeck()
    {
    }
}

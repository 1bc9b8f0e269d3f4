namespace Wizard
{
    /// <summary>
    /// The kinds of deck.
    /// </summary>
    public enum DeckAttributeType
    {
        CustomDeck,
        DefaultDeck,
        BuildDeck,
        TrialDeck,
        RecommendDeck,
    }
}

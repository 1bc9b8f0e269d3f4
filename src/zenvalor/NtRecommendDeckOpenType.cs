namespace zenvalor
{
    /// <summary>
    /// How recommended decks are open to the player: here they can be used as they are.
    /// </summary>
    public static class NtRecommendDeckOpenType
    {
        public static bool CanUseRecommend()
        {
            return true;
        }
    }
}

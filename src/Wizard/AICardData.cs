namespace Wizard
{
    /// <summary>
    /// A card of an AI deck and how many of it the deck holds.
    /// </summary>
    public class AICardData
    {
        public int CardId;
        public int Num;
    }
}

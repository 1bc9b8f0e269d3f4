namespace Wizard
{
    /// <summary>
    /// A story enemy AI of the master data: its deck, play style and emotes.
    /// </summary>
    public class StoryAISettingData
    {
        public int Id;
        public int DeckId;
        public int StyleId;
        public int EmoteId;
    }
}

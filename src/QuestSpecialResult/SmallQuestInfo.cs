namespace QuestSpecialResult
{
    /// <summary>
    /// The special quest result's small panel, beside the rest of the result.
    /// </summary>
    public class SmallQuestInfo : QuestInfoBase
    {
    }
}

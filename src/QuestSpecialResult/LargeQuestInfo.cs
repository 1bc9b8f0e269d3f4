namespace QuestSpecialResult
{
    /// <summary>
    /// The special quest result's large panel, shown instead of the small one while its points count
    /// when the finish data asks for the special effect.
    /// </summary>
    public class LargeQuestInfo : QuestInfoBase
    {
    }
}

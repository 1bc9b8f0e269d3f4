/// <summary>
/// What the game keeps between its scenes: the kind of battle and its settings.
/// </summary>
public class DataMgr
{
    public enum BattleType
    {
        None,
        Story,
        Quest,
    }

    public BattleType m_BattleType = BattleType.None;
}

/// <summary>
/// Makes and runs the game's effects.
/// </summary>
public class EffectMgr
{
    public enum EffectType
    {
        CMN_MAP_CHAPTER_1,
        CMN_MAP_PLAYERICON,
        CMN_RESULT_GAUGE_1,
        CMN_TUTORIAL_TAP_1,
    }
}

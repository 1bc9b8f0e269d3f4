/// <summary>
/// The game's sound effects.
/// </summary>
public class Se
{
    /// <summary>
    /// NONE comes first, so it is the default value of a Se.TYPE field that has not been set.
    /// </summary>
    public enum TYPE
    {
        NONE,
        SYS_BTN_DECIDE,
        SYS_BTN_DECIDE_TRANS,
        SYS_COMMON_BUTTON,
        SYS_MAP_CAMERA_MOVE,
        SYS_MAP_CLEAR,
        SYS_MAP_NEW_AREA_RELEASE,
        SYS_RESULT_LEVELUP,
        SYS_SCROLL,
        SYS_SETTING_OFF,
        SYS_SETTING_ON,
    }
}

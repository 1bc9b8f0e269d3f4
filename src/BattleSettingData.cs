/// <summary>
/// A story battle's settings for a deck class (and, in a duplicate-class story, a character): what
/// it overrides, 0 or "NONE" for nothing.
/// </summary>
public class BattleSettingData
{
    public int DeckClassId;
    public int CharaID;
    public int SkinOverRide;
    public int Battler3DFieldIdOverRide;
    public string BgmIdOverRide = "NONE";
    public int PlayerEmotionOverRide;
    public int EnemyEmotionOverRide;
}

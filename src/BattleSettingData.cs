/// <summary>
/// A story battle's overrides for a deck class (and character); 0 or "NONE": none.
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

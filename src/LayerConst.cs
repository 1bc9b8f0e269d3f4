/// <summary>The engine layers the battle draws the leaders' spine characters on.</summary>
public enum LayerConst
{
    BattleSpineCharaUnderLayer = 16,
    BattleSpineCharaMaskLayer = 17,
    BattleSpineCharaSpineUpperLayer = 18,
}

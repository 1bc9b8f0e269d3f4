using LitJson;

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

    private int _playerCharaId;
    private int _playerSkinId;
    private int _enemyCharaId;
    private int _enemySkinId;

    /// <summary>Takes each side's class character and skin from the battle data ("chara_id", "skin_id").</summary>
    public void SetBattleCharacters(JsonData player, JsonData enemy)
    {
        _playerCharaId = (int)player["chara_id"];
        _playerSkinId = (int)player["skin_id"];
        _enemyCharaId = (int)enemy["chara_id"];
        _enemySkinId = (int)enemy["skin_id"];
    }

    public int GetPlayerCharaId()
    {
        return _playerCharaId;
    }

    public int GetPlayerSkinId()
    {
        return _playerSkinId;
    }

    public int GetEnemyCharaId()
    {
        return _enemyCharaId;
    }

    public int GetEnemySkinId()
    {
        return _enemySkinId;
    }

    public bool IsHighRankSkinPlayer()
    {
        return IsHighRankSkin(_playerSkinId);
    }

    public bool IsHighRankSkinEnemy()
    {
        return IsHighRankSkin(_enemySkinId);
    }

    /// <summary>A skin the master lists as high-rank: its leader is drawn on two layers.</summary>
    private static bool IsHighRankSkin(int skinId)
    {
        foreach (JsonData id in Wizard.Data.Master.ClassChara["high_rank_skin"])
        {
            if ((int)id == skinId)
            {
                return true;
            }
        }
        return false;
    }

    public ClassCharaPrm GetCharaPrmByCharaId(int charaId)
    {
        JsonData chara = Wizard.Data.Master.ClassChara["chara"][charaId.ToString()];
        return new ClassCharaPrm { path = (string)chara["path"], ClassColorId = (int)chara["class_color_id"] };
    }
}

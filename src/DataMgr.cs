/*
 * Holds the battle choices that one scene sets and another reads: the battle type, both sides'
 * characters, sleeves, decks, AI style, field, music and the cards under maintenance. Story setup
 * fills the player side through setters, and fills the enemy side through
 * SetStoryAILogicAndDeckData, which expands an AI library deck into one id per copy.
 * SetBattleCharacters instead takes both characters and skins from battle data. Load and
 * LoadEnemyClassData only log what is set, so the fields must be filled before they are called.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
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

    /// <summary>
    /// The battle type stays None until a mode sets it.
    /// </summary>
    public BattleType m_BattleType = BattleType.None;

    public Wizard.AIDataLibrary m_AIDataLibrary = new Wizard.AIDataLibrary();
    /// <summary>The cards under maintenance, which no battle may use.</summary>
    public List<int> m_MaintenanceCardIds = new List<int>();
    public int m_PlayerCharaId;
    public long m_PlayerSleeveId;
    public bool m_IsSelectDefDeck;
    public List<int> m_CurrentDeck = new List<int>();
    public Wizard.Format m_DeckFormat;
    public int m_EnemyCharaId;
    public int m_EnemyClassId;
    public long m_EnemySleeveId;
    public int m_EnemyAIStyleId;
    public List<int> m_EnemyDeck = new List<int>();
    public int m_3DFieldId;
    public string m_StoryBgmId;

    public int GetPlayerCharaId()
    {
        return m_PlayerCharaId;
    }

    public void SetPlayerCharaId(int charaId)
    {
        m_PlayerCharaId = charaId;
    }

    /// <summary>The character who wears the skin leads.</summary>
    public void SetPlayerCharaIdBySkinId(int skinId)
    {
        // The first character in the master list with that skin is taken.
        m_PlayerCharaId = Wizard.Data.Master.ClassCharacterList.Find(chara => chara.skin_id == skinId).chara_id;
    }

    public Wizard.ClassCharacterMasterData GetCharaPrmByCharaId(int charaId)
    {
        return Wizard.Data.Master.ClassCharacterList.Find(chara => chara.chara_id == charaId);
    }

    public void SetPlayerSleeveId(long sleeveId)
    {
        m_PlayerSleeveId = sleeveId;
    }

    public void SetEnemySleeveId(long sleeveId)
    {
        m_EnemySleeveId = sleeveId;
    }

    /// <summary>Whether the deck played is a default deck.</summary>
    public void SetSelectDefDeck(bool isDefaultDeck)
    {
        m_IsSelectDefDeck = isDefaultDeck;
    }

    public void SetCurrentDeckData(List<int> cardIds)
    {
        // The caller's list itself is kept, not a copy, so later changes to that list show here.
        m_CurrentDeck = cardIds;
    }

    public void SetSelectDeckFormat(Wizard.Format format)
    {
        m_DeckFormat = format;
    }

    /// <summary>Loads the player's leader for the battle.</summary>
    public void Load()
    {
        Debug.Log("player chara " + m_PlayerCharaId + ", deck of " + m_CurrentDeck.Count + " cards, sleeve " + m_PlayerSleeveId);
    }

    public void SetEnemyCharaId(int charaId)
    {
        m_EnemyCharaId = charaId;
    }

    /// <summary>The enemy plays the story AI's deck (loaded in the AI library) in its style.</summary>
    public void SetStoryAILogicAndDeckData(int classId, int aiId)
    {
        Wizard.StoryAISettingData setting = Wizard.Data.Master.StoryAISettingList.GetSettingData(aiId);
        m_EnemyClassId = classId;
        m_EnemyAIStyleId = setting.StyleId;
        // The AI deck is looked up as "ai/" plus the file name for the setting's deck id, and each
        // card is repeated by its count; for example, CardId 100 with Num 3 adds 100 three times.
        m_EnemyDeck = m_AIDataLibrary.SearchDeckData("ai/" + Wizard.Data.Master.AIDeckFileNameList.GetFileName(setting.DeckId))
            .CardDic.Values.SelectMany(card => Enumerable.Repeat(card.CardId, card.Num)).ToList();
    }

    /// <summary>Loads the enemy's leader for the battle.</summary>
    public void LoadEnemyClassData()
    {
        Debug.Log("enemy chara " + m_EnemyCharaId + ", class " + m_EnemyClassId + ", AI style " + m_EnemyAIStyleId + ", deck of " + m_EnemyDeck.Count + " cards");
    }

    public void SetSoroPlay3DFieldID(int fieldId)
    {
        m_3DFieldId = fieldId;
        Debug.Log("3D field " + fieldId);
    }

    public void SetStoryBgmID(string bgmId)
    {
        m_StoryBgmId = bgmId;
        Debug.Log("BGM " + bgmId);
    }

    public bool IsMaintenanceCard(int cardId)
    {
        // This is a linear search, and a duplicate id in the list changes nothing.
        return m_MaintenanceCardIds.Contains(cardId);
    }

    private int _playerSkinId;
    private int _enemySkinId;

    /// <summary>Takes each side's class character and skin from the battle data ("chara_id", "skin_id").</summary>
    public void SetBattleCharacters(JsonData player, JsonData enemy)
    {
        // Each side's JSON must carry integer chara_id and skin_id, and the skins are kept only
        // here, for the skin getters and the high-rank checks.
        m_PlayerCharaId = (int)player["chara_id"];
        _playerSkinId = (int)player["skin_id"];
        m_EnemyCharaId = (int)enemy["chara_id"];
        _enemySkinId = (int)enemy["skin_id"];
    }

    public int GetPlayerSkinId()
    {
        return _playerSkinId;
    }

    public int GetEnemyCharaId()
    {
        return m_EnemyCharaId;
    }

    public int GetEnemySkinId()
    {
        return _enemySkinId;
    }

    /// <summary>
    /// The check is true when the player's skin is on the master high-rank list; the skin is 0
    /// until SetBattleCharacters runs.
    /// </summary>
    public bool IsHighRankSkinPlayer()
    {
        return Wizard.Data.Master.HighRankSkinList.Contains(_playerSkinId);
    }

    public bool IsHighRankSkinEnemy()
    {
        return Wizard.Data.Master.HighRankSkinList.Contains(_enemySkinId);
    }
}

using System.Collections.Generic;
using System.Linq;

/// <summary>
/// One chapter of a story as the server tells it for a section and character.
/// </summary>
public class StoryInfoData
{
    public class StoryReward
    {
        public int reward_type;
        public int reward_id;
        public int reward_num;
    }

    public class SubChapterData
    {
        public int SubChapterId;
        public int story_id;
        public string BtnLoadPath;
    }

    public int story_id;
    public int chapter_id;
    public int chara_id;
    public int next_chapter_id;
    public bool is_open;
    public int clear_status;
    public bool IsEnableSkip;
    public bool _isExistBattle;
    public bool IsDuplicateClass;
    public bool IsMaintenanceChapter;
    public int enemy_ai_id;
    public int _enemyCharaId;
    public int _enemyClassId;
    public int battle3dfield_id;
    public string bgm_id;
    public string chapter_clear_text_id;
    public List<int> AvailableDeckClassList = new List<int>();
    public List<BattleSettingData> BattleSettingDatas = new List<BattleSettingData>();
    public List<SubChapterData> SubChapterDatas = new List<SubChapterData>();
    public StoryReward[] rewards;
    public int map_x;
    public int map_y;
    public int bg_id;
    public string effect_path = "";
    public bool is_visible_map_icon = true;
    public bool is_enable_drag_map_bg = true;
    public bool show_subtitles;

    /// <summary>The path of the "all sub-chapters" button's art.</summary>
    public string AllReadButtonPath;

    /// <summary>Deck class ID to the skin its decks wear in this story.</summary>
    public Dictionary<int, int> DictDeckSkinIdOverride = new Dictionary<int, int>();

    public bool ExistsSubChapter()
    {
        return SubChapterDatas.Count > 0;
    }

    /// <summary>A character's story dresses the decks of its classes in the character's skin.</summary>
    public void DeckSkinOverride()
    {
        DictDeckSkinIdOverride = chara_id == AreaSelectUI.NO_CHARA_ID
            ? new Dictionary<int, int>()
            : AvailableDeckClassList.ToDictionary(classId => classId, classId => SkinOf(chara_id));
    }

    /// <summary>The chosen leader's skin on the decks of its class.</summary>
    public void DeckSkinOverrideWithSelect(int classId, int charaId)
    {
        DictDeckSkinIdOverride = new Dictionary<int, int> { { classId, SkinOf(charaId) } };
    }

    private static int SkinOf(int charaId)
    {
        return GameMgr.GetIns().GetDataMgr().GetCharaPrmByCharaId(charaId).skin_id;
    }
}

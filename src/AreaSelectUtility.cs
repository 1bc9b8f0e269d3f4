using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Looks up the story info of the chapter select.
/// </summary>
public static class AreaSelectUtility
{
    public const string ChapterSelectBtnPathPrefix = "story_chapter_btn";

    /// <summary>The story of a character's chapter; null if there is none.</summary>
    public static StoryInfoData GetStoryDetailData(int charaId, int chapterId)
    {
        return Wizard.Data.StoryInfo.DataList.Find(story => story.chara_id == charaId && story.chapter_id == chapterId);
    }

    /// <summary>The stories a chapter start plays: the chapter's, or its sub-chapter's, or all its sub-chapters'.</summary>
    public static List<int> GetChapterStartStoryIds(int classId, int chapterId, int? subChapterId)
    {
        StoryInfoData story = GetStoryDetailData(AreaSelectUI._selectCharaId, chapterId);
        if (subChapterId == null)
        {
            return new List<int> { story.story_id };
        }
        return story.SubChapterDatas
            .Where(sub => subChapterId == AreaSelectUI.SUB_CHAPTER_ALL || sub.SubChapterId == subChapterId)
            .Select(sub => sub.story_id).ToList();
    }
}

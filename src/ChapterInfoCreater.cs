/*
 * Turns each story info entry into a chapter record for the story select, sorted by chapter id,
 * copying its map position, art, effect, open and clear state, rewards and flags. A new list is
 * built on each call, so editing it changes no stored data. clear_status is cast straight to
 * ChapterClearStatus, so its numbers must match that enum.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Makes the chapter list of the story select from the story info, in chapter order.
/// </summary>
public class ChapterInfoCreater
{
    public List<AreaSelectUI.ChapterData> GetChapterData()
    {
        return Wizard.Data.StoryInfo.DataList.OrderBy(story => story.chapter_id).Select(story => new AreaSelectUI.ChapterData
        {
            ChapterID = story.chapter_id,
            MapIconPos = new Vector2(story.map_x, story.map_y),
            ChapterBGID = story.bg_id,
            ChapterEffectPath = story.effect_path,
            IsOpen = story.is_open,
            Reward = story.rewards,
            IsUnderMaintenance = story.IsMaintenanceChapter,
            ClearState = (AreaSelectUI.ChapterClearStatus)story.clear_status,
            IsVisibleMapIcon = story.is_visible_map_icon,
            IsEnableDragMapBG = story.is_enable_drag_map_bg,
            _isExistStoryBattle = story._isExistBattle,
            ShowSubtitles = story.show_subtitles,
        }).ToList();
    }
}

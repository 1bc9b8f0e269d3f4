/*
 * Master data for a story section: its id, name and flags, and for each chapter the delay and move
 * times kept for selecting it or clearing it first.
 */
using System.Collections.Generic;

/// <summary>
/// A story section of the master data.
/// </summary>
public class StorySectionData
{
    public class ChapterExtraData
    {
        public int ChapterId;
        public float FirstClearEffectDelayTime;
        public float FirstClearMoveDelayTime;
        public float FirstClearMoveOutDelayTime;
        public float ChapterMoveTime;
    }

    public int Id;
    public string Name;
    public bool IsLeaderSelect;
    public bool IsLimited;
    public List<ChapterExtraData> ChapterExtraDatas = new List<ChapterExtraData>();
}

using System.Collections.Generic;

/// <summary>
/// A story section of the master data: its name, whether the player picks the leader first,
/// whether it is a limited-time story, and the timings of its chapters' first-clear moves.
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

using System.Collections.Generic;

namespace Wizard
{
    /// <summary>
    /// The story info of the section and character being played, and how the story battle was set up.
    /// </summary>
    public class StoryInfo
    {
        public List<StoryInfoData> DataList = new List<StoryInfoData>();
        public bool IsPreBuildDeck;
        public bool IsTrialDeck;
        public bool IsStoryBattleDone;
    }
}

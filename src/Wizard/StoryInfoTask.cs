/*
 * Builds a story/info request from the limited-story flag, the section id and the character id.
 * Parse stores nothing on the task and writes the reply into shared state instead.
 */
using System.Collections.Generic;
using LitJson;

namespace Wizard
{
    /// <summary>
    /// Asks for the story info of a section and character.
    /// </summary>
    public class StoryInfoTask : BaseTask
    {
        public StoryInfoTask(bool isLimitedStory)
        {
            _params["is_limited"] = isLimitedStory;
        }

        public override string Path
        {
            get { return "story/info"; }
        }

        public void SetParameter(int sectionId, int charaId)
        {
            _params["section_id"] = sectionId;
            _params["chara_id"] = charaId;
        }

        protected override void Parse(JsonData data)
        {
            // Each reply replaces the whole story list and the whole maintenance card id list
            // rather than adding to them.
            Data.StoryInfo.DataList = JsonMapper.ToObject<List<StoryInfoData>>(data["story_list"].ToJson());
            GameMgr.GetIns().GetDataMgr().m_MaintenanceCardIds = JsonMapper.ToObject<List<int>>(data["maintenance_card_ids"].ToJson());
        }
    }
}

/*
 * Reads one battle condition from a recovery record's JSON. Both sides are always read. The
 * scenario fields are read only when the caller asks for them. Without the story option they keep
 * 0 and false.
 */
using LitJson;

namespace Wizard.Battle.Recovery
{
    /// <summary>
    /// A condition of a battle-recovery record: each side's class and emote; with the story option,
    /// also the story scenario the battle was started from.
    /// </summary>
    public class BattleConditionInfo
    {
        /// <summary>
        /// One side's emote and class, filled by LitJson's mapper from that side's JSON object.
        /// </summary>
        public class SideInfo
        {
            /// <summary>
            /// Keeps this initializer when the side's JSON has no EmoteId.
            /// </summary>
            public string EmoteId = "";
            public int ClassId;
        }

        public SideInfo PlayerInfo;
        public SideInfo EnemyInfo;
        public int ScenarioCurrentChapterNumber;
        public int ScenarioNextChapterNumber;
        public int ScenarioNumberOfUnlockedChapters;
        public int ScenarioDeckClassId;
        public int ScenarioDeckNo;
        public bool ScenarioDeckIsPreBuild;
        public bool ScenarioDeckIsTrial;

        public BattleConditionInfo(JsonData jsonData, bool isReadScenario)
        {
            // Each side object is written back to JSON text and mapped onto SideInfo, so field
            // names must match the JSON keys.
            PlayerInfo = JsonMapper.ToObject<SideInfo>(jsonData["PlayerInfo"].ToJson());
            EnemyInfo = JsonMapper.ToObject<SideInfo>(jsonData["EnemyInfo"].ToJson());
            if (!isReadScenario)
            {
                // Returns early, so a record without scenario keys can still be read.
                return;
            }
            // Each value must be stored as a JSON int, or a bool for the two flags; LitJson's
            // explicit casts throw on another type.
            ScenarioCurrentChapterNumber = (int)jsonData["ScenarioCurrentChapterNumber"];
            ScenarioNextChapterNumber = (int)jsonData["ScenarioNextChapterNumber"];
            ScenarioNumberOfUnlockedChapters = (int)jsonData["ScenarioNumberOfUnlockedChapters"];
            ScenarioDeckClassId = (int)jsonData["ScenarioDeckClassId"];
            ScenarioDeckNo = (int)jsonData["ScenarioDeckNo"];
            ScenarioDeckIsPreBuild = (bool)jsonData["ScenarioDeckIsPreBuild"];
            ScenarioDeckIsTrial = (bool)jsonData["ScenarioDeckIsTrial"];
        }
    }
}

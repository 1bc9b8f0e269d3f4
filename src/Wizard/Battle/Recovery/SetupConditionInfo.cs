namespace Wizard.Battle.Recovery
{
    /// <summary>
    /// The setup condition of a battle-recovery record.
    /// </summary>
    public class SetupConditionInfo
    {
        public class SideInfo
        {
            public string EmoteId = "";
            public int ClassId;
        }

        public SideInfo PlayerInfo = new SideInfo();
        public SideInfo EnemyInfo = new SideInfo();
        public int ScenarioCurrentChapterNumber;
        public int ScenarioNextChapterNumber;
        public int ScenarioNumberOfUnlockedChapters;
        public int ScenarioDeckClassId;
        public int ScenarioDeckNo;
        public bool ScenarioDeckIsPreBuild;
        public bool ScenarioDeckIsTrial;
    }
}

namespace Wizard.Battle.Tutorial
{
    /// <summary>
    /// The tutorial battle; its contents creator makes its parts.
    /// </summary>
    public class Tutorial3BattleMgr : BattleManagerBase
    {
        public Wizard.BattleMgr.WithMulliganTutorialBattleMgrContentsCreator ContentsCreator { get; private set; }

        public Tutorial3BattleMgr(Wizard.BattleMgr.WithMulliganTutorialBattleMgrContentsCreator contentsCreator)
        {
            ContentsCreator = contentsCreator;
        }
    }
}

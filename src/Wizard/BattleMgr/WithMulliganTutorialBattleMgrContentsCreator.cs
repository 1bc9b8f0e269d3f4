/*
 * Gives the battle manager the same parts as the base creator, except that its main phase is a
 * TutorialMainPhase built from the same battle manager and log manager.
 */
using Wizard.Battle.Phase;
using Wizard.Battle.Recovery;
using Wizard.Battle.UI;

namespace Wizard.BattleMgr
{
    /// <summary>The tutorial battle's parts: its main phase is the tutorial's.</summary>
    public class WithMulliganTutorialBattleMgrContentsCreator : BattleMgrContentsCreator
    {
        public WithMulliganTutorialBattleMgrContentsCreator(IRecoveryRecordManager recoveryRecordManager) : base(recoveryRecordManager)
        {
        }

        public override MainPhase CreateMainPhase(BattleManagerBase battleManager, BattleLogManager logManager)
        {
            return new TutorialMainPhase(battleManager, logManager);
        }
    }
}

namespace Wizard.BattleMgr
{
    /// <summary>
    /// Makes the parts of a tutorial battle that begins with the mulligan.
    /// </summary>
    public class WithMulliganTutorialBattleMgrContentsCreator
    {
        public Wizard.Battle.Recovery.NullRecoveryRecordManager RecoveryRecordManager { get; private set; }

        public WithMulliganTutorialBattleMgrContentsCreator(Wizard.Battle.Recovery.NullRecoveryRecordManager recoveryRecordManager)
        {
            RecoveryRecordManager = recoveryRecordManager;
        }
    }
}

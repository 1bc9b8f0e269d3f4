namespace Wizard.BattleMgr
{
    /// <summary>
    /// Makes the parts of a tutorial battle that begins with the mulligan; its recovery record
    /// manager keeps (or, null, doesn't keep) the battle's record.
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

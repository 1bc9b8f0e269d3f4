using Wizard.Battle.Recovery;

namespace Wizard.BattleMgr
{
    /// <summary>
    /// The parts of an online battle against an AI: no card events are set up on this client.
    /// </summary>
    public class NetworkAIBattleMgrContentsCreator : BattleMgrContentsCreator
    {
        public NetworkAIBattleMgrContentsCreator(IRecoveryRecordManager recoveryRecordManager) : base(recoveryRecordManager)
        {
        }

        public override NetworkBattleSetupCardEvent CreateSetupCardEvent(BattleManagerBase manager, RegisterActionManager registerCardList, NetworkBattleData data)
        {
            return new NetworkAIBattleSetupCardEvent(manager, registerCardList, data);
        }
    }
}

/*
 * Each create call reads GameMgr's IsWatchBattle flag and picks between a spectating and a played
 * variant of the main phase, the turn-end timer or the attack-target touch processor. The choice
 * therefore follows the flag at the moment each part is made, not when the creator was built. The
 * card-setup event has no spectating variant. Subclasses such as the online-AI creator replace it
 * through the virtual CreateSetupCardEvent.
 */
using Wizard.Battle.Phase;
using Wizard.Battle.Recovery;
using Wizard.Battle.Touch;
using Wizard.Battle.UI;

namespace Wizard.BattleMgr
{
    /// <summary>
    /// Makes the parts of a battle that differ by kind: the spectating variants while
    /// GameMgr.IsWatchBattle, the ones of a played battle otherwise.
    /// </summary>
    public class BattleMgrContentsCreator
    {
        /// <summary>recoveryRecordManager keeps the battle's recovery record; no part made here uses it.</summary>
        public BattleMgrContentsCreator(IRecoveryRecordManager recoveryRecordManager)
        {
        }

        /// <summary>
        /// The flag is read fresh from the GameMgr singleton on every access, and nothing is cached
        /// here.
        /// </summary>
        private static bool IsWatchBattle
        {
            get { return GameMgr.GetIns().IsWatchBattle; }
        }

        public virtual MainPhase CreateMainPhase(BattleManagerBase battleManager, BattleLogManager logManager)
        {
            return IsWatchBattle ? new WatchMainPhase(battleManager, logManager) : new MainPhase(battleManager, logManager);
        }

        public TurnEndTimeController CreateTurnEndTimeController(BattleManagerBase battleMgr, BattlePlayer battlePlayer, ITurnEndButtonUI turnEnd)
        {
            return IsWatchBattle ? new WatchTurnEndTimeController(battleMgr, battlePlayer, turnEnd) : new TurnEndTimeController(battleMgr, battlePlayer, turnEnd);
        }

        public AttackTargetSelectTouchProcessor CreateAttackTargetSelectTouchProcessor(BattleManagerBase battleMgr, BattleCardBase touchCard, InputMgr inputMgr, Prediction prediction)
        {
            return IsWatchBattle
                ? new WatchAttackTargetSelectTouchProcessor(battleMgr, touchCard, inputMgr, prediction)
                : new AttackTargetSelectTouchProcessor(battleMgr, touchCard, inputMgr, prediction);
        }

        /// <summary>
        /// This is not split by IsWatchBattle. Every battle built by this class gets the network
        /// setup event unless a subclass overrides this method.
        /// </summary>
        public virtual NetworkBattleSetupCardEvent CreateSetupCardEvent(BattleManagerBase manager, RegisterActionManager registerCardList, NetworkBattleData data)
        {
            return new NetworkBattleSetupCardEvent(manager, registerCardList, data);
        }
    }
}

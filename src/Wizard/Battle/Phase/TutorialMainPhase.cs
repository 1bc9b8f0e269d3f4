/*
 * Builds a main phase whose setup runs as one ordered chain: refresh the battle players, set both
 * sides' PP totals at once, then allow touch. Input reset and touch toggling are overridden with
 * empty bodies, so calls to them here change nothing.
 */
using Wizard.Battle.State;
using Wizard.Battle.View.Vfx;
using Wizard.Extension;
using UnityEngine;
using Wizard.Battle.UI;
using Wizard.Battle.Command;
using Wizard.Battle.Command.Holder;
using Wizard.Battle.Player;

namespace Wizard.Battle.Phase
{
    public class TutorialMainPhase : MainPhase
    {
        public TutorialMainPhase(BattleManagerBase battleManager, BattleLogManager logManager) : base(battleManager, logManager)
        {
        }

        public override VfxBase Setup()
        {
            // Touch is switched on only after the player update and both PP effects have finished.
            return SequentialVfxPlayer.Create(
                CreateUpdateBattlePlayersVfx(),
                ParallelVfxPlayer.Create(
                    _battlePlayer.SetPpTotal(_battlePlayer.PpTotal, true, null),
                    _battleEnemy.SetPpTotal(_battleEnemy.PpTotal, true, null)
                ),
                InstantVfx.Create(() =>
                {
                    _enableTouch = true;
                })
            );
        }

        protected override void ResetInput()
        {
        }

        /// <summary>
        /// Empty override, so this phase ignores requests to turn touch on or off.
        /// </summary>
        protected override void SetTouchable(bool enable)
        {
        }
    }
}

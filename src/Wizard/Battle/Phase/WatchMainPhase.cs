/*
 * Builds a main phase that keeps every base member except input reset, which it overrides with an
 * empty body.
 */
using Wizard.Battle.State;
using Wizard.Battle.View.Vfx;
using Wizard.Extension;
using UnityEngine;
using Wizard.Battle.UI;
using Wizard.Battle.Command;
using Wizard.Battle.Command.Holder;
using Wizard.Battle.Player;
using Wizard.Battle.View;

namespace Wizard.Battle.Phase
{
    public class WatchMainPhase : MainPhase
    {
        public WatchMainPhase(BattleManagerBase battleManager, BattleLogManager logManager) : base(battleManager, logManager)
        {
        }

        /// <summary>
        /// Doing nothing here leaves any input state as it was when the reset is called.
        /// </summary>
        protected override void ResetInput()
        {
        }
    }
}

/*
 * Attack target selection processor that forwards all constructor arguments to its base and swaps
 * in an empty touch-event setup.
 */
using UnityEngine;

namespace Wizard.Battle.Touch
{
    public class WatchAttackTargetSelectTouchProcessor : AttackTargetSelectTouchProcessor
    {
        public WatchAttackTargetSelectTouchProcessor(BattleManagerBase battleMgr, BattleCardBase touchCard, InputMgr inputMgr, Prediction prediction) : base(battleMgr, touchCard, inputMgr, prediction)
        {

        }

        /// <summary>
        /// The empty body skips the base implementation; adding a base call would bring its setup
        /// back.
        /// </summary>
        protected override void  SetupTouchProcessorEvents()
        {

        }
    }
}

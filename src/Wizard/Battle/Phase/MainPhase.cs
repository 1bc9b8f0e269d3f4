/*
 * Runs the player's turn. Start gives the caller one vfx; nothing changes on screen until that vfx
 * is played. Its steps run in order: refresh both players, set both PP totals, set _enableTouch,
 * and only then re-enable the log button. So IsEnableTouch reads false from the moment Start is
 * called until Setup's last step has run. Attack resolves a fight at once rather than through a
 * vfx. It updates the cards, the log and both players' views in one call.
 */
using System;
using Wizard.Battle.UI;
using Wizard.Battle.View.Vfx;

namespace Wizard.Battle.Phase
{
    /// <summary>
    /// The player's turn: Start resets the input, makes the buttons untouchable, plays Setup's vfx
    /// (enabling touch at its end), then makes them touchable. Attacks resolve here.
    /// </summary>
    public class MainPhase
    {
        /// <summary>
        /// Static, so every MainPhase shares one generator for random targets.
        /// </summary>
        private static readonly Random s_random = new Random();

        protected readonly BattleManagerBase _battleManager;
        protected readonly BattleLogManager _logManager;
        protected readonly BattlePlayer _battlePlayer;
        protected readonly BattlePlayer _battleEnemy;
        /// <summary>
        /// Set false by Start and true by Setup's last step; IsEnableTouch exposes it.
        /// </summary>
        protected bool _enableTouch;

        public bool IsEnableTouch
        {
            get { return _enableTouch; }
        }

        public MainPhase(BattleManagerBase battleManager, BattleLogManager logManager)
        {
            _battleManager = battleManager;
            _logManager = logManager;
            _battlePlayer = battleManager.BattlePlayer;
            _battleEnemy = battleManager.BattleEnemy;
        }

        /// <summary>
        /// Resets the flag and the input before building the vfx, so a turn never starts with an
        /// earlier selection or with touch already on.
        /// </summary>
        public VfxBase Start()
        {
            _enableTouch = false;
            ResetInput();
            SetTouchable(false);
            // The log button comes back only after every step of Setup, including any steps an
            // override adds, has ended.
            return SequentialVfxPlayer.Create(Setup(), InstantVfx.Create(() => SetTouchable(true)));
        }

        /// <summary>
        /// Virtual, so subclasses can replace what plays before touch is enabled; they must still
        /// set _enableTouch themselves.
        /// </summary>
        public virtual VfxBase Setup()
        {
            return SequentialVfxPlayer.Create(
                CreateUpdateBattlePlayersVfx(),
                _battlePlayer.SetPpTotal(_battlePlayer.PpTotal, false, null),
                _battleEnemy.SetPpTotal(_battleEnemy.PpTotal, false, null),
                InstantVfx.Create(() =>
                {
                    _enableTouch = true;
                })
            );
        }

        /// <summary>
        /// Wrapped in an InstantVfx so the refresh happens when the sequence reaches it, not when
        /// Setup builds the sequence.
        /// </summary>
        protected VfxBase CreateUpdateBattlePlayersVfx()
        {
            return InstantVfx.Create(() =>
            {
                _battlePlayer.Refresh();
                _battleEnemy.Refresh();
            });
        }

        /// <summary>Drops a follower still chosen.</summary>
        protected virtual void ResetInput()
        {
            _battleManager.TouchControl.SelectCancelActCard();
        }

        protected virtual void SetTouchable(bool enable)
        {
            if (enable)
            {
                _battleManager.UI.LogButton.EnableButton();
            }
            else
            {
                _battleManager.UI.LogButton.DisableButton();
            }
        }

        /// <summary>The attacker fights the target (a random one if its skill says so) or banishes it; the log gets the result.</summary>
        public void Attack(BattleCardBase attacker, BattleCardBase target)
        {
            // With the "random" skill, the target passed in is ignored and replaced by one of the
            // opponent's field cards.
            BattlePlayer opponent = _battleManager.GetOpponent(attacker);
            if (attacker.Skill == "random")
            {
                target = opponent.FieldCards[s_random.Next(opponent.FieldCards.Count)];
            }
            // The attacker loses its attack whatever the outcome.
            attacker.CanAttack = false;
            string result;
            if (attacker.Skill == "banish")
            {
                opponent.Cards.Remove(target);
                result = "banished";
            }
            else
            {
                // Both cards take damage. For example, attacker Atk 3 Life 2 against target Atk 1
                // Life 3 leaves the target at 0 and the attacker at 1, and the result is "3
                // damage, destroyed".
                target.Life -= attacker.Atk;
                attacker.Life -= target.Atk;
                result = attacker.Atk + " damage" + (target.Life <= 0 ? ", destroyed" : "");
            }
            // Both players' views are refreshed after the log entry, so the screen shows the new
            // lives.
            _battleManager.PlayClassAttack(_battleManager.GetOpponent(target), opponent);
            _logManager.AddLog(attacker.BaseParameter.CardName + " attacks " + target.BaseParameter.CardName, result);
            _battlePlayer.Refresh();
            _battleEnemy.Refresh();
        }
    }
}

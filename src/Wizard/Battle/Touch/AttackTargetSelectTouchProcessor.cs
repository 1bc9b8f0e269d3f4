namespace Wizard.Battle.Touch
{
    /// <summary>
    /// A follower chosen to attack: marks it, shows the forecasts and registers with InputMgr the
    /// handler that makes it attack the enemy follower tapped next.
    /// </summary>
    public class AttackTargetSelectTouchProcessor
    {
        protected readonly BattleManagerBase _battleMgr;
        protected readonly BattleCardBase _touchCard;
        protected readonly InputMgr _inputMgr;
        protected readonly Prediction _prediction;

        public AttackTargetSelectTouchProcessor(BattleManagerBase battleMgr, BattleCardBase touchCard, InputMgr inputMgr, Prediction prediction)
        {
            _battleMgr = battleMgr;
            _touchCard = touchCard;
            _inputMgr = inputMgr;
            _prediction = prediction;
            _touchCard.View.SetSelected(true);
            _prediction.Show(_touchCard);
            SetupTouchProcessorEvents();
        }

        protected virtual void SetupTouchProcessorEvents()
        {
            _inputMgr.OnTouchCard += OnTouchTarget;
        }

        private void OnTouchTarget(BattleCardBase target)
        {
            if (target.IsPlayer == _touchCard.IsPlayer || !target.IsOnField)
            {
                return;
            }
            _inputMgr.SelectCancelActCard();
            _battleMgr.MainPhase.Attack(_touchCard, target);
        }

        /// <summary>Unregisters the handler, removes the forecasts and the mark.</summary>
        public void End()
        {
            _inputMgr.OnTouchCard -= OnTouchTarget;
            _prediction.Clear();
            _touchCard.View.SetSelected(false);
        }
    }
}

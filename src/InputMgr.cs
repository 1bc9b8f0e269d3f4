using System;
using Wizard.Battle.Touch;

/// <summary>
/// The battle's touch control: once the main phase takes touches, a tap on a player's follower
/// that may attack makes an attack-target touch processor; taps then go to its handlers.
/// </summary>
public class InputMgr
{
    private readonly BattleManagerBase _battleMgr;
    private AttackTargetSelectTouchProcessor _processor;

    public event Action<BattleCardBase> OnTouchCard;

    public InputMgr(BattleManagerBase battleMgr)
    {
        _battleMgr = battleMgr;
    }

    public void TouchCard(BattleCardBase card)
    {
        if (!_battleMgr.MainPhase.IsEnableTouch)
        {
            return;
        }
        if (_processor != null)
        {
            if (OnTouchCard != null)
            {
                OnTouchCard(card);
            }
            return;
        }
        if (card.IsPlayer && card.IsUnit && card.IsOnField && card.CanAttack && _battleMgr.RegisterActionManager.IsRegistered(card))
        {
            _battleMgr.BattlePlayer.PlayerBattleView.IsSelecting = true;
            _processor = _battleMgr.ContentsCreator.CreateAttackTargetSelectTouchProcessor(_battleMgr, card, this, _battleMgr.Prediction);
        }
    }

    /// <summary>Drops the chosen follower, if any.</summary>
    public void SelectCancelActCard()
    {
        if (_processor == null)
        {
            return;
        }
        _processor.End();
        _processor = null;
        _battleMgr.BattlePlayer.PlayerBattleView.IsSelecting = false;
    }
}

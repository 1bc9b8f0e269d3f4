using UnityEngine;

/// <summary>
/// The player's turn timer: counts the turn down each frame while IsTurnTimeDecrement, shows it
/// (UpdateTimerPosition) and at zero ends the turn (CompulsionTurnEnd). battlePlayer is the side
/// it times: the player.
/// </summary>
public class TurnEndTimeController
{
    private const float ALERT_TIME = 10f;

    protected readonly BattleManagerBase _battleMgr;
    protected readonly ITurnEndButtonUI _turnEnd;
    protected float _restTime;

    protected virtual bool IsTurnTimeDecrement { get; set; }

    public TurnEndTimeController(BattleManagerBase battleMgr, BattlePlayer battlePlayer, ITurnEndButtonUI turnEnd)
    {
        _battleMgr = battleMgr;
        _turnEnd = turnEnd;
    }

    public void StartTurn(float turnTime)
    {
        _restTime = turnTime;
        IsTurnTimeDecrement = true;
        UpdateTimerPosition(0f, _restTime <= ALERT_TIME);
    }

    public void Update()
    {
        if (!IsTurnTimeDecrement)
        {
            return;
        }
        float timeDifference = Mathf.Min(Time.deltaTime, _restTime);
        _restTime -= timeDifference;
        UpdateTimerPosition(timeDifference, _restTime <= ALERT_TIME);
        if (_restTime <= 0f)
        {
            // Stopped first: ending the turn starts the next one, which restarts the timer.
            IsTurnTimeDecrement = false;
            CompulsionTurnEnd();
        }
    }

    protected virtual void UpdateTimerPosition(float timeDifference, bool isShowingAlert)
    {
        _turnEnd.SetRestTime(_restTime, isShowingAlert);
    }

    /// <summary>Ends the turn because its time is up; true if it ended.</summary>
    protected virtual bool CompulsionTurnEnd()
    {
        _battleMgr.TurnEnd();
        return true;
    }
}

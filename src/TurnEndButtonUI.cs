using UnityEngine;

/// <summary>
/// The turn timer's label: the whole seconds left, with "!" once the alert shows.
/// </summary>
public class TurnEndButtonUI : MonoBehaviour, ITurnEndButtonUI
{
    [SerializeField]
    private UILabel _label;

    public void SetRestTime(float restTime, bool isShowingAlert)
    {
        _label.text = Mathf.CeilToInt(restTime) + (isShowingAlert ? " !" : "");
    }
}

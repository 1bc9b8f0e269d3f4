/// <summary>Shows the time left in the turn.</summary>
public interface ITurnEndButtonUI
{
    void SetRestTime(float restTime, bool isShowingAlert);
}

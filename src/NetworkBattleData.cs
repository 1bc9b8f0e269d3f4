using Cute;
using LitJson;

/// <summary>
/// The battle's data from the server ("battle/start"): each side's PP total and cards, and the
/// turn time in seconds.
/// </summary>
public class NetworkBattleData : NetworkTask
{
    public JsonData Player { get; private set; }
    public JsonData Enemy { get; private set; }
    public float TurnTime { get; private set; }

    public override string Path
    {
        get { return "battle/start"; }
    }

    protected override void Parse(JsonData data)
    {
        Player = data["player"];
        Enemy = data["enemy"];
        TurnTime = (int)data["turn_time"];
    }
}

using System.Collections;
using Cute;
using LitJson;

/// <summary>
/// The report of a finished quest battle ("quest/finish"). The server's answer, the quest's finish
/// data, is kept in <see cref="data"/> for the result view.
/// </summary>
public class QuestFinish : NetworkTask, IBattleResultReporter
{
    /// <summary>The finish data of the last quest battle reported.</summary>
    public static QuestFinishDetail data;

    public override string Path
    {
        get { return "quest/finish"; }
    }

    protected override void Parse(JsonData answer)
    {
        data = new QuestFinishDetail(answer);
    }

    public IEnumerator Report()
    {
        return Toolbox.NetworkManager.Connect(this, null);
    }
}

using System.Collections;

/// <summary>
/// Reports a finished battle to the game server and keeps the answer that the result view shows.
/// </summary>
public interface IBattleResultReporter
{
    /// <summary>Sends the report; ends when the server has answered.</summary>
    IEnumerator Report();
}

/// <summary>
/// A battle: what GameMgr holds as the current one. The kinds of battle derive from it.
/// </summary>
public class BattleManagerBase
{
}

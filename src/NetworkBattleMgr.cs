using Wizard.BattleMgr;

/// <summary>A battle online: against an AI, or watched (GameMgr.IsWatchBattle).</summary>
public class NetworkBattleMgr : BattleManagerBase
{
    public NetworkBattleMgr(BattleMgrContentsCreator contentsCreator) : base(contentsCreator)
    {
    }
}

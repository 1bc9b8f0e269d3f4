using Wizard.BattleMgr;

namespace Wizard.Battle.Tutorial
{
    /// <summary>The tutorial battle against an AI (tutorial step 21).</summary>
    public class Tutorial3BattleMgr : BattleManagerBase
    {
        public Tutorial3BattleMgr(BattleMgrContentsCreator contentsCreator) : base(contentsCreator)
        {
        }
    }
}

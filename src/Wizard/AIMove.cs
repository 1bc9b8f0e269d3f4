/*
 * Base for AI moves: each stores its fixed operation type and subclasses implement running it
 * against a battle manager.
 */
namespace Wizard
{
    public abstract class AIMove
    {
        public AIOperationType Type { get; private set; }

        protected AIMove(AIOperationType type)
        {
            this.Type = type;
        }

        public abstract void RunOperation(BattleManagerBase mgr, bool isPlayer);
    }
}

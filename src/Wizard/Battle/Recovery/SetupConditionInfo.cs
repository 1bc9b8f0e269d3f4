using LitJson;

namespace Wizard.Battle.Recovery
{
    /// <summary>
    /// The setup condition of a battle-recovery record: the shared fields and the story scenario.
    /// </summary>
    public class SetupConditionInfo : BattleConditionInfo
    {
        public SetupConditionInfo(JsonData jsonData) : base(jsonData, true)
        {
        }
    }
}

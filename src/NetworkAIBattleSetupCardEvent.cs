using System.Collections.Generic;

/// <summary>
/// オンライン対戦用バトル開始設定クラス
/// </summary>
public class NetworkAIBattleSetupCardEvent : NetworkBattleSetupCardEvent
{
    #region 関数

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public NetworkAIBattleSetupCardEvent(BattleManagerBase manager, RegisterActionManager registerCardList, NetworkBattleData data) : base(manager, registerCardList, data)
    {
    }

    /// <summary>
    /// カードを設定する
    /// </summary>
    public override void SetupCardEvent(BattleManagerBase mgr, RegisterActionManager actionManager, BattleCardBase card, List<RegisterUnapproved> registerUnapprovedList)
    {
    }

    /// <summary>
    /// カードスキルイベントを設定する
    /// </summary>
    public override void SetupCardSkillEvent(BattleCardBase card)
    {
    }

    #endregion
}

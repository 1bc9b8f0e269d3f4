using UnityEngine;
using Wizard.Battle.UI;

/// <summary>
/// The Battle view: opening it starts GameMgr's battle, which it drives each frame.
/// </summary>
public class BattleUI : UIBase
{
    public BattlePlayerBattleView PlayerView;
    public BattlePlayerBattleView EnemyView;
    public TurnEndButtonUI TurnEndButton;
    public BattleLogButton LogButton;
    public BattleLogWindow LogWindow;
    public GameObject Battle3DContainer;
    public GameObject BtlUIContainer;

    protected override void onOpen()
    {
        BattleManagerBase.GetIns().StartBattle(this);
    }

    public override void onMove()
    {
        BattleManagerBase.GetIns().Update();
    }
}

using System.Collections.Generic;

/// <summary>
/// Sets up the cards of a battle fed by the server's data: each card's actions with the
/// RegisterActionManager, and its skill event.
/// </summary>
public class NetworkBattleSetupCardEvent
{
    private readonly BattleManagerBase _manager;
    private readonly RegisterActionManager _registerCardList;

    public NetworkBattleSetupCardEvent(BattleManagerBase manager, RegisterActionManager registerCardList, NetworkBattleData data)
    {
        _manager = manager;
        _registerCardList = registerCardList;
    }

    /// <summary>Sets up every card of both sides.</summary>
    public void Setup()
    {
        var registerUnapprovedList = new List<RegisterUnapproved>();
        var cards = new List<BattleCardBase>(_manager.BattlePlayer.Cards);
        cards.AddRange(_manager.BattleEnemy.Cards);
        foreach (BattleCardBase card in cards)
        {
            SetupCardEvent(_manager, _registerCardList, card, registerUnapprovedList);
            SetupCardSkillEvent(card);
        }
    }

    public virtual void SetupCardEvent(BattleManagerBase mgr, RegisterActionManager actionManager, BattleCardBase card, List<RegisterUnapproved> registerUnapprovedList)
    {
        actionManager.Register(card);
    }

    public virtual void SetupCardSkillEvent(BattleCardBase card)
    {
        card.Skill = card.BaseParameter.Skill;
    }
}

using System.Collections.Generic;

/// <summary>
/// The cards whose actions are set up on this client: only these can be played (chosen to attack).
/// </summary>
public class RegisterActionManager
{
    private readonly HashSet<BattleCardBase> _registered = new HashSet<BattleCardBase>();

    public int Count
    {
        get { return _registered.Count; }
    }

    public void Register(BattleCardBase card)
    {
        _registered.Add(card);
    }

    public bool IsRegistered(BattleCardBase card)
    {
        return _registered.Contains(card);
    }
}

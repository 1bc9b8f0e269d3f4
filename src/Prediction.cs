using UnityEngine;
using Wizard.Battle.View.Vfx;

/// <summary>
/// The forecasts of the attack being chosen: death on a target it would destroy, banish on each
/// target of a banishing attacker, random on an attacker picking its target at random.
/// </summary>
public class Prediction
{
    private readonly BattleManagerBase _battleMgr;

    public Prediction(BattleManagerBase battleMgr)
    {
        _battleMgr = battleMgr;
    }

    public void Show(BattleCardBase attacker)
    {
        foreach (BattleCardBase target in _battleMgr.GetOpponent(attacker).FieldCards)
        {
            if (attacker.Skill == "banish")
            {
                Register(new ForecastBanishIconAttachVfx(target.View, _battleMgr.BattleResourceMgr));
            }
            else if (attacker.Atk >= target.Life)
            {
                Register(new ForecastDeathIconAttachVfx(target.View, _battleMgr.BattleResourceMgr));
            }
        }
        if (attacker.Skill == "random")
        {
            Register(ForecastRandomSkillUseCardVfx.Create(attacker.View, _battleMgr.BattleResourceMgr));
        }
    }

    /// <summary>Removes every forecast icon from the field.</summary>
    public void Clear()
    {
        var cards = _battleMgr.BattlePlayer.FieldCards;
        cards.AddRange(_battleMgr.BattleEnemy.FieldCards);
        foreach (BattleCardBase card in cards)
        {
            foreach (string icon in new[] { ForecastBanishIconAttachVfx.ICON, ForecastDeathIconAttachVfx.ICON, ForecastRandomSkillUseCardVfx.ICON })
            {
                Transform iconTransform = card.View.transform.Find(icon);
                if (iconTransform != null)
                {
                    Object.Destroy(iconTransform.gameObject);
                }
            }
        }
    }

    private void Register(VfxBase vfx)
    {
        _battleMgr.VfxMgr.RegisterImmediateVfx(vfx);
    }
}

using System;
using System.Collections.Generic;
using LitJson;
using Wizard.Battle.Player.ClassCharacter;
using Wizard.Battle.View.Vfx;

/// <summary>
/// One side of the battle, built from its part of the battle data: its PP total and its cards.
/// </summary>
public class BattlePlayer
{
    /// <summary>How long the PP total takes to show when animated.</summary>
    private const float PP_ANIMATION_TIME = 0.5f;

    public int PpTotal { get; private set; }
    public List<BattleCardBase> Cards { get; private set; }
    public BattlePlayerBattleView PlayerBattleView { get; private set; }

    public List<BattleCardBase> FieldCards
    {
        get { return Cards.FindAll(card => card.IsOnField); }
    }

    /// <summary>Cards are numbered from firstIndex on, in the data's order.</summary>
    public BattlePlayer(bool isPlayer, JsonData data, BattlePlayerBattleView view, int firstIndex)
    {
        PpTotal = (int)data["pp"];
        PlayerBattleView = view;
        Cards = new List<BattleCardBase>();
        for (int i = 0; i < data["cards"].Count; i++)
        {
            Cards.Add(new BattleCardBase(firstIndex + i, isPlayer, data["cards"][i]));
        }
    }

    /// <summary>Sets the PP total; the vfx shows it (after PP_ANIMATION_TIME if animated), then calls onFinish.</summary>
    public VfxBase SetPpTotal(int total, bool isAnimation, Action onFinish)
    {
        PpTotal = total;
        return SequentialVfxPlayer.Create(
            WaitVfx.Create(isAnimation ? PP_ANIMATION_TIME : 0f),
            InstantVfx.Create(() =>
            {
                PlayerBattleView.ShowPpTotal(total);
                if (onFinish != null)
                {
                    onFinish();
                }
            }));
    }

    /// <summary>Drops the followers destroyed on the field and shows the field as it is.</summary>
    public void Refresh()
    {
        Cards.RemoveAll(card => card.IsOnField && card.IsUnit && card.Life <= 0);
        PlayerBattleView.Refresh(FieldCards);
    }

    public BattlePlayerBattleView BattleView { get { return PlayerBattleView; } }

    /// <summary>The side's leader.</summary>
    public PlayerClassCharacter ClassCharacter { get; set; }
}

using System.Collections.Generic;
using LitJson;
using Wizard.Battle.View;

/// <summary>
/// A card in the battle: in its owner's deck or on the field (summoned there by a skill or not).
/// Its Skill acts only once the setup-card-event object set up its skill event.
/// </summary>
public class BattleCardBase
{
    public int Index { get; private set; }
    public bool IsPlayer { get; private set; }
    public CardParameter BaseParameter { get; private set; }
    public List<string> Tribe { get; private set; }
    public bool IsSummoned { get; private set; }
    public int Cost { get { return BaseParameter.Cost; } }
    public int Atk { get { return BaseParameter.Atk; } }
    public int Life { get; set; }
    public bool IsOnField { get; set; }
    public bool CanAttack { get; set; }
    public string Skill { get; set; }
    public BattleCardView View { get; set; }

    public bool IsUnit { get { return BaseParameter.Type == "unit"; } }
    public bool IsSpell { get { return BaseParameter.Type == "spell"; } }
    public bool IsClass { get { return BaseParameter.Type == "class"; } }

    public BattleCardBase(int index, bool isPlayer, JsonData data)
    {
        Index = index;
        IsPlayer = isPlayer;
        BaseParameter = new CardParameter(data);
        Life = BaseParameter.Life;
        IsOnField = (string)data["place"] == "field";
        IsSummoned = data.ContainsKey("summoned") && (bool)data["summoned"];
        Tribe = new List<string>();
        for (int i = 0; data.ContainsKey("tribe") && i < data["tribe"].Count; i++)
        {
            Tribe.Add((string)data["tribe"][i]);
        }
    }
}

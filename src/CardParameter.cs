using LitJson;

/// <summary>
/// A card's printed values, from the battle data or the card master (Master/Card): name, type
/// ("unit", "spell" or "class"), skill ("banish", "random" or none), cost, attack and life.
/// </summary>
public class CardParameter
{
    public string CardName { get; private set; }
    public string Type { get; private set; }
    public string Skill { get; private set; }
    public int Cost { get; private set; }
    public int Atk { get; private set; }
    public int Life { get; private set; }

    public CardParameter(JsonData data)
    {
        CardName = (string)data["name"];
        Type = (string)data["type"];
        Skill = data.ContainsKey("skill") ? (string)data["skill"] : null;
        Cost = (int)data["cost"];
        Atk = data.ContainsKey("atk") ? (int)data["atk"] : 0;
        Life = data.ContainsKey("life") ? (int)data["life"] : 0;
    }
}

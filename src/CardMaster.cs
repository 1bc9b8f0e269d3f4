/*
 * Loads the card master JSON once, on the first GetInstanceForBattle call, and builds a
 * CardParameter from the entry keyed by the card id's decimal text, such as "100".
 */
using LitJson;
using UnityEngine;

/// <summary>The cards' printed values by card id, from Master/Card.</summary>
public class CardMaster
{
    private static CardMaster _instance;

    private readonly JsonData _cards = JsonMapper.ToObject(Resources.Load<TextAsset>("Master/Card").text);

    public static CardMaster GetInstanceForBattle()
    {
        if (_instance == null)
        {
            _instance = new CardMaster();
        }
        return _instance;
    }

    public CardParameter GetCardParameterFromId(int cardId)
    {
        return new CardParameter(_cards[cardId.ToString()]);
    }
}

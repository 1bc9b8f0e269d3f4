/*
 * Holds a deck record with its fields named as the server sends them, plus getters and tests over
 * them. Format casts the stored number to Wizard.Format, and the attribute tests compare
 * deck_attribute with a DeckAttributeType. A deck is usable only with exactly 40 cards.
 */
using System.Collections.Generic;

/// <summary>
/// A deck as the server tells it; a deck of DECK_CARD_NUM cards is usable.
/// </summary>
public class DeckData
{
    public const int DECK_CARD_NUM = 40;

    public int deck_id;
    public string deck_name;
    public int class_id;
    public int skin_id;
    public long sleeve_id;
    public int deck_attribute;
    public int format;
    public List<int> card_id_list = new List<int>();

    public Wizard.Format Format
    {
        get { return (Wizard.Format)format; }
    }

    public int GetDeckID()
    {
        return deck_id;
    }

    public int GetDeckClassID()
    {
        return class_id;
    }

    public int GetSkinId(bool isOriginal)
    {
        return skin_id;
    }

    public long GetDeckSleeveID()
    {
        return sleeve_id;
    }

    public List<int> GetCardIdList()
    {
        return card_id_list;
    }

    public bool IsDeckAttributeMatch(Wizard.DeckAttributeType attribute)
    {
        return deck_attribute == (int)attribute;
    }

    public bool IsDefaultDeck()
    {
        return IsDeckAttributeMatch(Wizard.DeckAttributeType.DefaultDeck);
    }

    public bool IsRecommendDeck()
    {
        return IsDeckAttributeMatch(Wizard.DeckAttributeType.RecommendDeck);
    }

    public bool IsUsable()
    {
        // A deck of 39 or 41 cards is not usable.
        return card_id_list.Count == DECK_CARD_NUM;
    }

    /// <summary>A copy of the deck in another skin.</summary>
    public DeckData WithSkin(int skinId)
    {
        // MemberwiseClone copies fields shallowly, so the copy shares card_id_list with the
        // original, and a change to one list changes both.
        var copy = (DeckData)MemberwiseClone();
        copy.skin_id = skinId;
        return copy;
    }
}

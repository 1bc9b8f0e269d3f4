using System.Collections.Generic;
using System.Linq;

namespace Wizard
{
    /// <summary>
    /// Makes the deck groups a deck list shows.
    /// </summary>
    public static class DeckListUtility
    {
        /// <summary>The groups with only the decks of the class.</summary>
        public static List<DeckGroupData> StoryDeckSelectClass(List<DeckGroupData> deckGroupList, int classId)
        {
            return deckGroupList.Select(group => new DeckGroupData
            {
                format = group.format,
                DeckDataList = group.DeckDataList.Where(deck => deck.GetDeckClassID() == classId).ToList(),
            }).ToList();
        }

        /// <summary>The groups with the usable classes' decks copied into the skins the story gives them.</summary>
        public static List<DeckGroupData> ConvertSkinOverrideDeckGroupList(List<DeckGroupData> deckGroupList, Dictionary<int, int> dictDeckSkinIdOverride, List<int> ableDeckClassIdList)
        {
            return deckGroupList.Select(group => new DeckGroupData
            {
                format = group.format,
                DeckDataList = group.DeckDataList.Select(deck =>
                    ableDeckClassIdList.Contains(deck.GetDeckClassID()) && dictDeckSkinIdOverride.ContainsKey(deck.GetDeckClassID())
                        ? deck.WithSkin(dictDeckSkinIdOverride[deck.GetDeckClassID()])
                        : deck).ToList(),
            }).ToList();
        }
    }
}

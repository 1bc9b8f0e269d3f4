using System.Collections.Generic;
using System.Linq;

namespace Wizard
{
    /// <summary>
    /// The player's decks, in groups by format.
    /// </summary>
    public class DeckGroupListData
    {
        public List<DeckGroupData> DeckGroupList;

        public DeckGroupListData(List<DeckGroupData> deckGroupList)
        {
            DeckGroupList = deckGroupList;
        }

        /// <summary>The decks of a format (All: every format).</summary>
        public IEnumerable<DeckData> GetDeckList(Format format)
        {
            return DeckGroupList.Where(group => format == Format.All || group.format == (int)format).SelectMany(group => group.DeckDataList);
        }

        public IEnumerable<DeckData> GetDeckListByAttribute(DeckAttributeType attribute, Format format)
        {
            return GetDeckList(format).Where(deck => deck.IsDeckAttributeMatch(attribute));
        }
    }
}

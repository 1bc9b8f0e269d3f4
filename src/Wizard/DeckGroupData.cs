using System.Collections.Generic;

namespace Wizard
{
    /// <summary>
    /// The decks of one format.
    /// </summary>
    public class DeckGroupData
    {
        public int format;
        public List<DeckData> DeckDataList = new List<DeckData>();
    }
}

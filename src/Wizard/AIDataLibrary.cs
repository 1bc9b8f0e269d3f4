/*
 * Loads AI decks from comma-separated text and hands them back by key. LoadDeckData builds a whole
 * deck before storing it, and SearchDeckData reads the stored decks.
 */
using System.Collections.Generic;

namespace Wizard
{
    /// <summary>
    /// The AI decks loaded, by master key ("ai/FILE"); a deck file has a "card ID,count" line a card.
    /// </summary>
    public class AIDataLibrary
    {
        /// <summary>
        /// One deck, keyed by card ID.
        /// </summary>
        public class AIDeckData
        {
            /// <summary>
            /// Since cards are keyed by ID, a card ID repeated in the text keeps only the count
            /// from its last line.
            /// </summary>
            public Dictionary<int, AICardData> CardDic = new Dictionary<int, AICardData>();
        }

        private readonly Dictionary<string, AIDeckData> _decks = new Dictionary<string, AIDeckData>();

        /// <summary>
        /// Parses every line, then stores the deck under key, replacing any deck already loaded
        /// under that key.
        /// </summary>
        public void LoadDeckData(string key, string csv)
        {
            var deck = new AIDeckData();
            foreach (string line in csv.Split('\n'))
            {
                string[] cells = line.Trim().Split(',');
                // Lines that do not split into exactly two cells are skipped, such as blank lines
                // or lines with extra cells.
                if (cells.Length == 2)
                {
                    // A cell that is not an integer makes int.Parse throw, and then no deck is
                    // stored for this key.
                    deck.CardDic[int.Parse(cells[0])] = new AICardData { CardId = int.Parse(cells[0]), Num = int.Parse(cells[1]) };
                }
            }
            _decks[key] = deck;
        }

        public AIDeckData SearchDeckData(string key)
        {
            AIDeckData deck;
            // Returns null for a key that was never loaded.
            return _decks.TryGetValue(key, out deck) ? deck : null;
        }
    }
}

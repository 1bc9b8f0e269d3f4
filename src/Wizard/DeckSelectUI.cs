using System;
using UnityEngine;

namespace Wizard
{
    /// <summary>
    /// A list of decks to pick from: one DeckUI a deck, each customised by the options.
    /// </summary>
    public class DeckSelectUI : MonoBehaviour
    {
        public class InitOptions
        {
            /// <summary>Called on each deck shown, e.g. to make it unselectable.</summary>
            public Action<DeckUI> OnUpdateDeckUICustomize;
        }

        [SerializeField]
        private DeckUI _deckUIOriginal;

        public void Init(DeckGroupListData deckGroupListData, Format format, Action<DeckData> onSelect, InitOptions options)
        {
            _deckUIOriginal.gameObject.SetActive(false);
            foreach (DeckData deck in deckGroupListData.GetDeckList(format))
            {
                DeckUI deckUI = Instantiate(_deckUIOriginal, transform);
                deckUI.gameObject.SetActive(true);
                deckUI.Init(deck, DeckUI.DeckViewType.Select, onSelect);
                if (options != null && options.OnUpdateDeckUICustomize != null)
                {
                    options.OnUpdateDeckUICustomize(deckUI);
                }
            }
        }
    }
}

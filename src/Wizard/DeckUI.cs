/*
 * Init stores the deck, view type and callback, and names the object deck_ plus the deck id. It
 * fills the label from the Deck_0003 format with the deck name, the class text and the name of the
 * class character whose skin id matches the deck's.
 */
using System;
using UnityEngine;

namespace Wizard
{
    /// <summary>
    /// A deck in a deck list: its name, class and leader; a tap picks it while it is selectable.
    /// </summary>
    public class DeckUI : MonoBehaviour
    {
        public enum DeckViewType
        {
            Select,
        }

        [SerializeField]
        private UILabel _nameLabel;
        [SerializeField]
        private UIButton _button;

        private Action<DeckData> _onSelect;

        public DeckViewType ViewType { get; private set; }

        public DeckData Deck { get; private set; }

        public void Init(DeckData deck, DeckViewType viewType, Action<DeckData> onSelect)
        {
            Deck = deck;
            ViewType = viewType;
            _onSelect = onSelect;
            name = "deck_" + deck.GetDeckID();
            _nameLabel.text = string.Format(SystemText.Get("Deck_0003"), deck.deck_name, SystemText.Get("Class_" + deck.GetDeckClassID()),
                Data.Master.ClassCharacterList.Find(chara => chara.skin_id == deck.GetSkinId(false)).name);
        }

        public void SetSelectable(bool isSelectable)
        {
            _button.isEnabled = isSelectable;
        }

        /// <summary>
        /// Plays the decide sound before handing the deck to the callback given to Init.
        /// </summary>
        private void OnClickDeck()
        {
            GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
            _onSelect(Deck);
        }
    }
}

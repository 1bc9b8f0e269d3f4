using System;
using UnityEngine;

namespace Wizard
{
    /// <summary>
    /// The dialog that lists decks to pick one, with a caution text under the list.
    /// </summary>
    public class DeckSelectUIDialog : MonoBehaviour
    {
        /// <summary>How the list changes format: here by its other categories (the decks of every format show).</summary>
        public enum eFormatChangeUIType
        {
            UseOtherCategory,
        }

        [SerializeField]
        private DeckSelectUI _deckSelectUI;
        [SerializeField]
        private UILabel _cautionLabel;

        public static DeckSelectUIDialog Create(string title, DeckGroupListData deckGroupListData, Format format, eFormatChangeUIType formatChangeUIType,
            bool isVisibleCreateNewDeckButton, Action<DialogBase, DeckData> onSelectDeck, DeckSelectUI.InitOptions options)
        {
            DialogBase dialog = UIManager.GetInstance().CreateDialogClose();
            dialog.SetSize(DialogBase.Size.XL);
            dialog.SetTitleLabel(title);
            dialog.SetButtonLayout(DialogBase.ButtonLayout.CloseBtn);
            DeckSelectUIDialog deckSelect = Instantiate(Resources.Load<DeckSelectUIDialog>("UI/Dialog/DeckSelectUIDialog"));
            deckSelect._deckSelectUI.Init(deckGroupListData, format, deck => onSelectDeck(dialog, deck), options);
            dialog.SetObj(deckSelect.gameObject);
            return deckSelect;
        }

        public void ShowCautionText(string text)
        {
            _cautionLabel.text = text;
        }
    }
}

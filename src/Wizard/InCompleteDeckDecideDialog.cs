namespace Wizard
{
    /// <summary>
    /// Tells the player that the picked deck is not complete and can't be taken into the battle.
    /// </summary>
    public static class InCompleteDeckDecideDialog
    {
        public static DialogBase Create(DialogBase deckListDialog, DeckData deck)
        {
            DialogBase dialog = UIManager.GetInstance().CreateDialogClose();
            dialog.SetSize(DialogBase.Size.S);
            dialog.SetTitleLabel(SystemText.Get("Deck_0004"));
            dialog.SetText(string.Format(SystemText.Get("Deck_0005"), deck.deck_name, deck.GetCardIdList().Count, DeckData.DECK_CARD_NUM), true);
            dialog.SetButtonLayout(DialogBase.ButtonLayout.CloseBtn);
            return dialog;
        }
    }
}

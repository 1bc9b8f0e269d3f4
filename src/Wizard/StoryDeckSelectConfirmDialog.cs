using System;

namespace Wizard
{
    /// <summary>
    /// Asks the player to confirm the picked deck; OK closes the deck list and decides the deck.
    /// </summary>
    public static class StoryDeckSelectConfirmDialog
    {
        public static DialogBase Create(DialogBase deckListDialog, DeckData deck, Action<DeckData, bool> onDecide)
        {
            DialogBase dialog = UIManager.GetInstance().CreateDialogClose();
            dialog.SetSize(DialogBase.Size.S);
            dialog.SetTitleLabel(SystemText.Get("Story_0020"));
            dialog.SetText(string.Format(SystemText.Get("Story_0021"), deck.deck_name), true);
            dialog.SetButtonLayout(DialogBase.ButtonLayout.BlueBtn_CancelBtn);
            dialog.ClickSe_Btn1 = Se.TYPE.SYS_BTN_DECIDE_TRANS;
            dialog.onPushButton1 = () =>
            {
                deckListDialog.Close();
                onDecide(deck, false);
            };
            return dialog;
        }
    }
}

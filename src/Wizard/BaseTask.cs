namespace Wizard
{
    /// <summary>
    /// A request of the game to its server; a failed one tells the player in a dialog.
    /// </summary>
    public abstract class BaseTask : Cute.NetworkTask
    {
        /// <summary>The request got no answer.</summary>
        public static void OnRequestFailed(ResultCode resultCode)
        {
            ShowError(resultCode.ToString());
        }

        /// <summary>The server refused the request with an error code.</summary>
        public static void OnFailedErrorCode(int errorCode)
        {
            ShowError(errorCode.ToString());
        }

        private static void ShowError(string code)
        {
            DialogBase dialog = UIManager.GetInstance().CreateDialogClose(false);
            dialog.SetTitleLabel(SystemText.Get("Common_0006"));
            dialog.SetText(string.Format(SystemText.Get("Common_0007"), code), true);
            dialog.SetButtonLayout(DialogBase.ButtonLayout.CloseBtn);
        }
    }
}

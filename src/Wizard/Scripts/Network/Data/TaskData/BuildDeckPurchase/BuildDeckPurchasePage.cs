namespace Wizard.Scripts.Network.Data.TaskData.BuildDeckPurchase
{
    /// <summary>
    /// The build-deck shop page; this client ships no view of it, so no product is offered for confirmation.
    /// </summary>
    public class BuildDeckPurchasePage : UIBase
    {
        public static void BuildDeckConfirmDialogShow(int productId)
        {
        }
    }
}

namespace Wizard.Scripts.Network.Data.TaskData.BuildDeckPurchase
{
    /// <summary>
    /// The build-deck shop page; a product set here is offered for confirmation when the page opens.
    /// </summary>
    public class BuildDeckPurchasePage : UIBase
    {
        public static int ConfirmProductId { get; private set; }

        public static void BuildDeckConfirmDialogShow(int productId)
        {
            ConfirmProductId = productId;
        }
    }
}

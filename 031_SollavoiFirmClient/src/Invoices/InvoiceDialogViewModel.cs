namespace Sollavo.iFirm.Client.Invoices
{
    ///<summary>
    ///The view model of the invoice editor that IInvoicePresenter.ShowInvoiceDialog shows.
    ///</summary>
    public class InvoiceDialogViewModel
    {
    }
}

namespace Sollavo.iFirm.Client.Invoices
{
    ///<summary>
    ///What IInvoiceService.SendAsync gives back for a sent invoice.
    ///</summary>
    public class SendInvoiceResult
    {
        ///<summary>
        ///Whether the site saved the invoice.
        ///</summary>
        public bool Success { get; set; }
    }
}

using System.Threading.Tasks;

namespace Sollavo.iFirm.Client.Invoices
{
    ///<summary>
    ///Interface for a service client performing operation with jobs.
    ///</summary>
    public interface IInvoiceService
    {
        ///<summary>
        ///Initializes specified invoice and saves it to the iFirm database.
        ///</summary>
        Task<SendInvoiceResult> SendAsync(Invoice invoice);
    }
}

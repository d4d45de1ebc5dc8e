using System.Collections.Generic;

namespace Sollavo.iFirm.Client.Invoices
{
    ///<summary>
    ///An invoice that IInvoiceService.SendAsync initializes and saves to the iFirm database.
    ///</summary>
    public class Invoice
    {
        public Invoice()
        {
            Items = new List<InvoiceLine>();
        }

        public IList<InvoiceLine> Items { get; set; }
    }
}

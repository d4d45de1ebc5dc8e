/*
 * Sends an invoice as JSON in a POST to the invoice URL given at construction and reads the site's
 * SendInvoiceResult from the reply.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace Sollavo.iFirm.Client.Invoices
{
    public class InvoiceService : iFirmServiceBase, IInvoiceService
    {
        /// <summary>
        /// The invoice goes to <paramref name="invoiceUrl"/> itself, its path and query kept.
        /// </summary>
        public InvoiceService(Uri invoiceUrl, HttpMessageHandler authHandler = null)
            : base(invoiceUrl, invoiceUrl.AbsolutePath, authHandler)
        {
        }

        public async Task<SendInvoiceResult> SendAsync(Invoice invoice)
        {
            HttpResponseMessage response = await Client.PostAsJsonAsync(Client.BaseAddress, invoice).ConfigureAwait(false);
            // A non-success status throws HttpRequestException before the body is read, so a
            // failed post never returns a result.
            response.EnsureSuccessStatusCode();
            // ConfigureAwait(false) on both awaits keeps the continuations off the caller's
            // synchronization context.
            return await response.Content.ReadAsAsync<SendInvoiceResult>().ConfigureAwait(false);
        }
    }
}

using System;

namespace Sollavo.iFirm.Client.Invoices
{
    public static class InvoiceServiceExtensions
    {
        /// <summary>
        /// A relative <paramref name="invoiceUrl"/> is taken on the site or, in ProxyToSite mode,
        /// on the proxy; an absolute one stands as it is.
        /// </summary>
        public static IInvoiceService CreateInvoiceService(this IOAuth1ServiceFactory serviceFactory, Uri siteUrl, string apiKey, string invoiceUrl, CommunicationMode mode = CommunicationMode.ProxyToSite)
        {
            if (serviceFactory == null)
                throw new ArgumentNullException(nameof(serviceFactory));
            if (siteUrl == null)
                throw new ArgumentNullException(nameof(siteUrl));
            if (String.IsNullOrEmpty(apiKey))
                throw new ArgumentException("apiKey is null or empty.", nameof(apiKey));
            if (String.IsNullOrEmpty(invoiceUrl))
                throw new ArgumentException("invoiceUrl is null or empty.", nameof(invoiceUrl));

            return serviceFactory.Create<IInvoiceService>((baseUrl, m, authHandler) => new InvoiceService(new Uri(baseUrl, invoiceUrl), authHandler), siteUrl, apiKey, mode);
        }
    }
}

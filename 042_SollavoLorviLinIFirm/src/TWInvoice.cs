using System;
using System.Globalization;
using Sollavo.iFirm.Client;
using Sollavo.iFirm.Client.Invoices;
using Sollavo.LorviLin.IFirm.Model;

namespace Sollavo.LorviLin.IFirm
{
	/// <inheritdoc cref="ITWInvoice" />
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.Guid("5275690F-C780-4510-9E7E-3CC82144F704")]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class TWInvoice : ITWInvoice
	{
		/// <summary>
		/// Amounts are read as dollars and cents with a point, whatever the machine's culture; one
		/// that isn't a number throws FormatException before anything is sent. False when the site
		/// refuses the invoice; failed requests throw, wrapped in AggregateException.
		/// </summary>
		public bool SendInvoice(IInvoiceItemCollection items, string invoiceURL, ITaxReturnBinder twBinder, string apiKey, string userURL, string proxyURL, string consumerKey, bool useProxy = false)
		{
			var invoice = new Invoice();
			foreach (var item in items) {
				invoice.Items.Add(new InvoiceLine { Description = item.Description, Amount = decimal.Parse(item.Amount, NumberStyles.Number, CultureInfo.InvariantCulture) });
			}

			IOAuth1ServiceFactory oauthFactory = new OAuthFactory().Create(new Uri(proxyURL), consumerKey);
			var mode = useProxy ? CommunicationMode.ProxyToSite : CommunicationMode.DirectToSite;
			IInvoiceService invoiceSvc = oauthFactory.CreateInvoiceService(new Uri(userURL), apiKey, invoiceURL, mode);
			return invoiceSvc.SendAsync(invoice).Result.Success;
		}
	}
}

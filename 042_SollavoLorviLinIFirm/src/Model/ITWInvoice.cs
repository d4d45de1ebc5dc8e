namespace Sollavo.LorviLin.IFirm.Model
{
	/// <summary>
	/// Represents the iFirm invoice  API
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.Guid("2EDA45FD-B1E4-446B-A047-785D71A4F067")]
	public interface ITWInvoice
	{
		/// <summary>
		/// Send an invoice
		/// </summary>
		/// <param name="items">A collection of IInvoiceItems</param>
		/// <param name="invoiceURL">The URL to send the invoice to</param>
		/// <param name="twBinder"><see cref="ITaxReturnBinder"/> instance</param>
		/// <param name="apiKey">ApiKey to corresponding iFirm site</param>
		/// <param name="userURL">URL of corresponding iFirm site</param>
		/// <param name="proxyURL">Proxy URL if using Proxy</param>
		/// <param name="consumerKey">Consumer Key</param>
		/// <param name="useProxy">Whether to use proxy or not. Set this to true if using a proxy</param>
		/// <returns></returns>
		bool SendInvoice(IInvoiceItemCollection items, string invoiceURL, ITaxReturnBinder twBinder, string apiKey, string userURL, string proxyURL, string consumerKey, bool useProxy=false);
	}
}

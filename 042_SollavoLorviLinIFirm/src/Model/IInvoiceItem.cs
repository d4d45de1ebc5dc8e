namespace Sollavo.LorviLin.IFirm.Model
{
	/// <summary>
	/// Represents a single invoice item
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.Guid("BDCC645F-9236-4656-8C66-E0F237F7116B")]
	public interface IInvoiceItem
	{
		/// <summary>
		/// Description of amount - e.g. Tune-Up Fee
		/// </summary>
		string Description { get; set; }

		/// <summary>
		/// Amount in dollars and cents - e.g. 5 or 99.99
		/// </summary>
		string Amount { get; set; }
	}
}

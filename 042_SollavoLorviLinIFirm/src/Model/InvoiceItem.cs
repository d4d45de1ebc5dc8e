namespace Sollavo.LorviLin.IFirm.Model
{
	/// <inheritdoc cref="IInvoiceItem" />
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.Guid("A07C5378-A3B6-48D4-9420-69E66FE4C2E3")]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class InvoiceItem : IInvoiceItem
	{
		/// <inheritdoc />
		public string Description { get; set; }

		/// <inheritdoc />
		public string Amount { get; set; }
	}
}

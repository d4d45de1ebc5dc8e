using System.Collections.Generic;

namespace Sollavo.LorviLin.IFirm.Model
{
	/// <summary>
	/// Represents a collection of IInvoice Item
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.Guid("8612ED23-B123-40CE-9946-D70820FBFF89")]
	public interface IInvoiceItemCollection: IEnumerable<IInvoiceItem>
	{
		/// <summary>
		/// Add an IInvoiceItem to collection
		/// </summary>
		/// <param name="invoiceItem"></param>
		void Add(IInvoiceItem invoiceItem);

		/// <summary>
		/// Get item count
		/// </summary>
		int Count { get; }

		/// <summary>
		/// Gets an item by index
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		IInvoiceItem this[int index] { get; set; }
	}
}

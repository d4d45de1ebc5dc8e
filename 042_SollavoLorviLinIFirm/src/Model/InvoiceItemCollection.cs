/*
 * A list-backed collection of invoice items for COM callers. TWInvoice.SendInvoice walks it in
 * order to build invoice lines.
 */
using System.Collections;
using System.Collections.Generic;

namespace Sollavo.LorviLin.IFirm.Model
{
	/// <inheritdoc cref="IInvoiceItemCollection" />
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.Guid("F9D98127-4BEE-4FAC-B81B-89666E07D352")]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class InvoiceItemCollection : IInvoiceItemCollection
	{
		private readonly List<IInvoiceItem> _items = new List<IInvoiceItem>();

		/// <inheritdoc />
		public void Add(IInvoiceItem invoiceItem)
		{
			// Keeps items in the order they were added, including duplicates.
			_items.Add(invoiceItem);
		}

		/// <inheritdoc />
		public int Count => _items.Count;

		/// <inheritdoc />
		public IInvoiceItem this[int index]
		{
			// An index outside 0 to Count-1 throws ArgumentOutOfRangeException. The setter
			// replaces an item and never appends.
			get => _items[index];
			set => _items[index] = value;
		}

		/// <inheritdoc />
		public IEnumerator<IInvoiceItem> GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		/// <summary>
		/// The non-generic enumerator hands back the list's own enumerator.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}

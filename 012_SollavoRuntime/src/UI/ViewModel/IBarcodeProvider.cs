using System.Collections.Generic;
using Sollavo.Runtime.Presentation.Layout;

namespace Sollavo.Runtime.UI.ViewModel
{
    /// <summary>
    /// Defines an interface for an object providing a set of report barcodes when using a sheet view.
    /// </summary>
    public interface IBarcodeProvider
    {
        /// <summary>
        /// Gets a collection of <see cref="LayedOutBarcode"/> instances supplying UI with information about barcodes to embed in a document.
        /// </summary>
        IEnumerable<LayedOutBarcode> Barcodes { get; }
    }
}

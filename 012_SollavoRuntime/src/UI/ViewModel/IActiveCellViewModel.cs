using System.ComponentModel;
using Sollavo.Core.Metadata;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Presentation;

namespace Sollavo.Runtime.UI.ViewModel
{
    /// <summary>
    /// Defines an interface for objects dealing with the "actively selected" cell element of a sheet view.
    /// </summary>
    public interface IActiveCellViewModel : IRuntimeElement, IHasMetadata, INotifyPropertyChanged
    {
        /// <summary>
        /// Location of the active element within the sheet view, expressed as a uniform id so it
        /// can be passed back to navigation methods.
        /// </summary>
        IUniformId ViewLocation { get; }

        /// <summary>
        /// Gets an ICell instance for the active cell or NULL if the selected object is not a cell.
        /// </summary>
        ICellBase Cell { get; }

        /// <summary>
        /// Gets an ICellPresentation instance for the active cell or NULL if the selected object is not a cell
        /// </summary>
        ICellPresentation Presentation { get; }

        /// <summary>
        /// Gets the cell's formatted text value from the SheetView's "Pipeline". If the cell has no
        /// revision then this returns the same as the Text property. This is non-null only for View Models that
        /// have a DataSource property (SheetView).
        /// </summary>
        string FormattedText { get; }

        /// <summary>
        /// Gets an indication of whether or not the current cell value is valid.
        /// </summary>
        bool IsValid { get; }
    }
}

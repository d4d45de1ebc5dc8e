using Sollavo.Core.UniformId;
using Sollavo.Runtime.Calculation.Formatting;
using Sollavo.Runtime.Presentation.Delta;

namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// A cell of a sheet: its formats (set whole or merged from a delta), the model cell it shows,
    /// how it is edited and tabbed into, and its formatted text if it has one.
    /// </summary>
    public interface ICellPresentation : INavigableByUniformId
    {
        ISheetPresentation Sheet { get; }

        ICellFormat CellFormat { get; }

        TextFormat TextFormat { get; }

        ValueFormat ValueFormat { get; }

        void SetCellFormat(ICellFormat cellFormat);

        void SetCellFormatByIndex(int formatIndex);

        void ApplyCellFormat(CellFormatDelta format);

        void ApplyTextFormat(TextFormatDelta format);

        void ApplyValueFormat(ValueFormatDelta format);

        IUniformId BoundCellId { get; set; }

        CellPresentationType PresentationTypeHint { get; set; }

        int TabOrder { get; set; }

        int PresentationGroupId { get; set; }

        CellPresentationLockState LockState { get; set; }

        /// <summary>
        /// Set while some watcher listens to the cell's changes.
        /// </summary>
        bool Watched { get; set; }

        /// <summary>
        /// The cell's formatted text; null when it has none and create is false.
        /// </summary>
        IFormattedText GetFormattedText(bool create);

        void ClearFormattedText();
    }
}

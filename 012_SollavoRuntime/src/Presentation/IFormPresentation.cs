using System;
using System.Collections.Generic;
using Sollavo.Core.Collections;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Calculation.Formatting;
using Sollavo.Runtime.Presentation.Delta;

namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// The presentation of one form: its sheets by name, its default formats, the cell formats
    /// its cells share by index, and its watermarks and drop tables.
    /// </summary>
    public interface IFormPresentation : INavigable<string>, IEquatable<IFormPresentation>
    {
        string Name { get; set; }

        IItemProvider<string, ISheetPresentation> Sheets { get; }

        ICellFormat DefaultCellFormat { get; }

        ValueFormat DefaultValueFormat { get; }

        TextFormat DefaultTextFormat { get; }

        RowFormat DefaultRowFormat { get; }

        ColFormat DefaultColFormat { get; }

        void SetDefaultTextFormat(TextFormat format);

        void SetDefaultValueFormat(ValueFormat format);

        int CellFormatCount { get; }

        ICellFormat GetCellFormatByIndex(int formatIndex);

        /// <summary>
        /// Adds the format to the shared table (as read from a stream, in index order).
        /// </summary>
        ICellFormat AddUniqueCellFormat(ICellFormat format);

        /// <summary>
        /// The shared table's format equal to the one given, added first if missing.
        /// </summary>
        ICellFormat CreateLocalCellFormat(ICellFormat format);

        ICellFormat CreateAppliedCellFormat(ICellFormat existing, ICellFormatDelta toApply);

        TextFormat CreateAppliedTextFormat(TextFormat existing, TextFormatDelta toApply);

        ValueFormat CreateAppliedValueFormat(ValueFormatDelta other);

        IEnumerable<WatermarkPresentation> Watermarks { get; }

        void AddWatermarks(IEnumerable<WatermarkPresentation> watermarks);

        IEnumerable<DropTable> DropTables { get; }

    }
}

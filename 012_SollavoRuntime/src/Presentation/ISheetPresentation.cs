using System;
using System.Collections.Generic;
using Sollavo.Core.Collections;
using Sollavo.Core.Layout;
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;

namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// A sheet of a form: its grid cells, free-placed cells and graphics, merged ranges, row and
    /// column formats, expandable sections and print areas.
    /// </summary>
    public interface ISheetPresentation : INavigable<string>
    {
        string Name { get; set; }

        IFormPresentation Form { get; }

        int Index { get; set; }

        MatrixRange SheetLimit { get; set; }

        Dimension Height { get; set; }

        Dimension Width { get; set; }

        TabOrder TabOrder { get; set; }

        IItemProvider<string, ISheetPrintArea> PrintAreas { get; }

        IFormatSpans<RowFormat> RowFormats { get; }

        IFormatSpans<ColFormat> ColFormats { get; }

        IEnumerable<RowColVisibilityBinding> RowColBindings { get; }

        IItemProvider<string, ISheetSection> ExpandableSections { get; }

        IEnumerable<MatrixRange> MergedRanges { get; }

        IMatrix<IMatrixCellPresentation> SpreadsheetCells { get; }

        IEnumerable<IPositionedCellPresentation> PositionedCells { get; }

        IEnumerable<ICellPresentation> AllCells { get; }

        IEnumerable<IGraphic> Graphics { get; }

        void Merge(MatrixRange range);

        void AddRowColVisibilityBinding(RowColVisibilityBinding binding);

        ITextGraphic CreateTextGraphic();

        ILineGraphic CreateLineGraphic();

        IImageGraphic CreateImageGraphic();

        IPositionedCellPresentation CreatePositionedCell();

        /// <summary>
        /// Changes of the grid cells in the ranges given; no notice for other cells.
        /// </summary>
        IObservable<IMatrixCellPresentation> MatrixCellChanges(IEnumerable<MatrixRange> toWatch);

    }
}

using System.Collections.Generic;
using Sollavo.Core.Layout;
using Sollavo.Core.Matrix;

namespace Sollavo.Runtime.Presentation.Layout
{
    /// <summary>
    /// A sheet laid out for a viewport: its rows and columns, the cells, borders and graphics in
    /// view, and the cells at view positions.
    /// </summary>
    public interface ISheetLayout
    {
        ISheetPresentation Sheet { get; }

        IViewportMapping ViewportMapping { get; }

        MatrixRange VisibleRange { get; }

        IList<PositionedRow> PositionedRows { get; }

        IList<PositionedColumn> PositionedCols { get; }

        IEnumerable<LayedOutCell> VisibleCells { get; }

        IEnumerable<LayedOutBorder> VisibleBorders { get; }

        IEnumerable<LayedOutGraphic> VisibleGraphics { get; }

        void SetViewportMapping(IViewportMapping viewportMapping);

        void MoveModelViewport(MatrixPos viewOrigin);

        RectDimension MatrixRangeToModelDimensions(MatrixRange range);

        ViewPosId GetViewPosId(MatrixPos viewPos);

        VisibleCellInfo GetVisibleCellInfo(MatrixPos viewPos);

        MatrixCellPresentationCellInfo GetMatrixCell(MatrixPos viewPos);

        IMatrixCellPresentation GetMatrixCellPresentationFromViewPos(MatrixPos viewPos);

        /// <summary>
        /// The merged range the view position lies in, or the position alone.
        /// </summary>
        MatrixRange GetMergedRange(MatrixPos viewPos, out bool isMerged);

        IEnumerable<IExpandedSection> ExpandedSections { get; }

        IExpandedSection GetExpandedSection(ViewPosId viewPos);

        IExpandedSection GetExpandedSection(string sectionName);

        /// <summary>
        /// Device pixels per page length across.
        /// </summary>
        PixelScale HorizontalScale { get; }

        /// <summary>
        /// The view cell under a device point.
        /// </summary>
        MatrixPos ScreenPosToMatrixPos(PointInt screenPos);
    }
}

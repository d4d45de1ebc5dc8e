/*
 * Declares the receiver that turns layout output into sheet view model elements. It has one create
 * method per element kind: cell, text block, border, graphic, watermark, button and cell graphic.
 * Each takes the laid-out source and an updating flag. It is also notified of active-cell changes,
 * resets, finished refreshes and view changes. It accepts the visible rows and columns and regions
 * to invalidate.
 */
using Sollavo.Core.Layout;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Presentation.Layout;
using Sollavo.Runtime.UI.ViewModel.Sheet.Elements;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public interface ISheetViewModelTarget
    {
        CellElement CreateCellElement(ILayedOutCell layoutInfo, bool updating);

        TextBlockElement CreateTextBlockElement(IHasSheetUniqueId sourceObject, bool updating);

        BorderElement CreateBorderElement(LayedOutBorder layoutInfo, bool updating);

        SheetViewModelElement CreateGraphicElement(LayedOutGraphic layoutInfo, bool updating);

        WatermarkElement CreateWatermarkElement(LayedOutTextWatermark layoutInfo, bool updating);

        ButtonElement CreateButtonCellElement(LayedOutCell layoutInfo, bool updating);

        CellGraphicElement CreateCellGraphicElement(LayedOutCell layoutInfo, bool updating);

        void ActiveCellChanged();

        void Reset();

        void AfterRefresh();

        void ViewChanged();

        void UpdateVisibleRange(System.Collections.Generic.IList<PositionedRow> visiblePositionedRows, System.Collections.Generic.IList<PositionedColumn> visiblePositionedCols);

        void InvalidateRegion(RectInt region);
    }
}

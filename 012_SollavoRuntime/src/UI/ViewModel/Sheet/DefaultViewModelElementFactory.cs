/*
 * Default element factory for the sheet view model. Each create method wraps the given view model
 * and layout data in the matching element type. Widgets come only from WidgetElement.CreateNull,
 * and no cell edit control is supplied.
 */
using Sollavo.Core.Layout;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Presentation.Layout;
using Sollavo.Runtime.UI.ViewModel.Sheet.Elements;
using Sollavo.Runtime.UI.Views.Controls;
using System.Collections.Generic;


namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public class DefaultViewModelElementFactory : IViewModelElementFactory
    {
        public CellElementBase CreateCellElement(SheetViewModel viewModel, ILayedOutCell layedOutCell)
        {
            return new CellElement(viewModel, layedOutCell);
        }

        public WatermarkElement CreateWatermarkElement(SheetViewModel viewModel, LayedOutTextWatermark watermark)
        {
            return new WatermarkElement(viewModel, watermark);
        }

        /// <summary>
        /// Ignores the cell element and returns the result of WidgetElement.CreateNull for the view
        /// model.
        /// </summary>
        public WidgetElement CreateWidgetElement(SheetViewModel viewModel, CellElement cellElement)
        {
            return WidgetElement.CreateNull(viewModel);
        }

        public CellGraphicElement CreateCellGraphicElement(SheetViewModel sheetViewModel, ILayedOutCell layoutInfo)
        {
            return new CellGraphicElement(sheetViewModel, layoutInfo);
        }

        public IEnumerable<WidgetElement> CreateWidgetElements(SheetViewModel viewModel, CellElement cellElement)
        {
            // Returns a list with exactly one entry, the same kind of widget that
            // CreateWidgetElement gives.
            return new List<WidgetElement>(new WidgetElement[] { WidgetElement.CreateNull(viewModel) });
        }


        public CellElementBase CreateButtonElement(SheetViewModel sheetViewModel, Sollavo.Runtime.Presentation.Layout.ILayedOutCell layoutInfo)
        {
            return new ButtonElement(sheetViewModel, layoutInfo);
        }


        /// <summary>
        /// Returns null for every cell, so callers get no edit control from this factory.
        /// </summary>
        public IEditControlView CreateCellEditControl(SheetViewModel viewModel, ICellBase element, ICellPresentation cellPresentation, ISheetViewModelServices services, bool isSubCellElement)
        {
            return null;
        }
    }
}

/*
 * Declares the factory that builds sheet view model elements for a given SheetViewModel. From a
 * laid-out cell it builds cell, button and cell-graphic elements. It also builds watermarks, and
 * widget elements tied to a cell element, singly or as a sequence. CreateCellEditControl builds a
 * cell's edit control from its presentation and the sheet services; a flag marks sub-cell
 * elements.
 */
using System.Collections.Generic;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Presentation.Layout;
using Sollavo.Runtime.UI.ViewModel.Sheet.Elements;
using Sollavo.Runtime.UI.Views.Controls;
using Sollavo.Runtime.UI.ViewModel;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public interface IViewModelElementFactory
    {
        CellElementBase CreateCellElement(SheetViewModel viewModel, ILayedOutCell layedOutCell);
        WatermarkElement CreateWatermarkElement(SheetViewModel viewModel, LayedOutTextWatermark watermark);
        WidgetElement CreateWidgetElement(SheetViewModel viewModel, CellElement cellElement);

        IEditControlView CreateCellEditControl(SheetViewModel viewModel, ICellBase element,
                                               ICellPresentation cellPresentation, ISheetViewModelServices services, bool isSubCellElement);

        CellElementBase CreateButtonElement(SheetViewModel sheetViewModel, ILayedOutCell layoutInfo);
        CellGraphicElement CreateCellGraphicElement(SheetViewModel sheetViewModel, ILayedOutCell layoutInfo);

        IEnumerable<WidgetElement> CreateWidgetElements(SheetViewModel viewModel, CellElement cellElement);
    }
}

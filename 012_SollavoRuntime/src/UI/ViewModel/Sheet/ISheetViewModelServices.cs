/*
 * Declares a bundle of per-sheet services, each obtained through its own getter: text metrics,
 * navigation, context menus, key processing, value lists, input validation, value formatting, and
 * the factory that builds view model elements.
 */
using Sollavo.Runtime.Calculation.Formatting;
using Sollavo.Runtime.Calculation.Validation;
using Sollavo.Runtime.Presentation.Layout.Text;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public interface ISheetViewModelServices
    {
        ITextMetricCalculator GetTextMetricCalculator();
        INavigationServices GetNavigationServices();
        IContextMenuServices GetContextMenuServices();
        IKeyProcessingServices GetKeyProcessingServices();
        ICellValueListServices GetCellValueListServices();
        IInputValidationServices GetInputValidationServices();
        IValueFormattingServices GetValueFormattingServices();
        IViewModelElementFactory GetViewModelElementFactory();
    }
}

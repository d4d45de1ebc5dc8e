/*
 * Declares one navigation step from a current element to another element, with optional extra
 * arguments.
 */
using Sollavo.Runtime.UI.ViewModel.Sheet.Elements;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public interface IElementNavigator
    {
        SheetViewModelElement NavigateToElement(SheetViewModelElement currentElement, params object[] args);
    }
}

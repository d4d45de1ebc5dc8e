/*
 * Declares navigation setup: it takes the sheet's elements and hands out element navigators by
 * navigator type.
 */
using System.Collections.Generic;
using Sollavo.Runtime.UI.ViewModel.Sheet.Elements;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public interface INavigationServices
    {
        void Initialize(IEnumerable<SheetViewModelElement> items);
        IElementNavigator GetNavigator(NavigatorType type);
    }
}

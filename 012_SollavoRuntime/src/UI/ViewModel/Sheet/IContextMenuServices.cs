/*
 * Declares a service that builds the context menu items for a given cell.
 */
using System.Collections.Generic;
using Sollavo.Runtime.Calculation.Values;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public interface IContextMenuServices
    {
        IEnumerable<ContextMenuItem> GetMenuContent(ICellBase cell); 
    }
}

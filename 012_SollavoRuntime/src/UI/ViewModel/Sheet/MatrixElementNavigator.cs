/*
 * Lets cell elements be navigated in TabOrder: the base previous/next navigator gets the elements
 * as they are, a filter that accepts every element, and an ascending TabOrder sort.
 */
using System.Collections.Generic;
using System.Linq;
using Sollavo.Runtime.UI.ViewModel.Sheet.Elements;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public class MatrixElementNavigator : PrevNextLookupElementNavigator<CellElement>
    {
        public MatrixElementNavigator(IEnumerable<CellElement> items)
            : base(items,
            stn => stn,
            stn => true,
            il => il.OrderBy(item => item.TabOrder))
        {
        }
    }
}

/*
 * Builds tab-order navigation. It keeps items with a positive TabOrder, ranks them by ascending
 * TabOrder, and navigates to each item's Element.
 */
using System.Collections.Generic;
using Sollavo.Runtime.UI.ViewModel.Sheet.Elements;
using System.Linq;


namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public class TabBasedElementNavigator : PrevNextLookupElementNavigator<ISupportsTabNavigation>
    {
        /// <summary>
        /// Items with TabOrder zero or below are excluded. OrderBy is stable, so tied TabOrders
        /// keep their input order.
        /// </summary>
        public TabBasedElementNavigator(IEnumerable<ISupportsTabNavigation> items)
            : base(items, stn => stn.Element, stn => stn.TabOrder > 0, 
            (IEnumerable<ISupportsTabNavigation> il) => il.OrderBy(item => item.TabOrder))
        { }
    }
}

/*
 * Plain holder for a border pattern: a list of (inked, width) segments and the total width of one
 * repeat.
 */
using System.Collections.Generic;
using Sollavo.Core.Layout;

namespace Sollavo.Runtime.Presentation.Layout
{
    internal class CellBorderPattern : ICellBorderPattern
    {
        public Dimension RepeatWidth { get; set; }
        public IList<System.Tuple<bool, Dimension>> Segments { get; set; }
    }
}

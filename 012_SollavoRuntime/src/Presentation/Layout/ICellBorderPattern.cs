using System;
using System.Collections.Generic;
using Sollavo.Core.Layout;

namespace Sollavo.Runtime.Presentation.Layout
{
    /// <summary>
    /// The repeating dash pattern of a cell border style: (isDrawn, length) segments laid end to
    /// end, starting again after RepeatWidth.
    /// </summary>
    public interface ICellBorderPattern
    {
        Dimension RepeatWidth { get; }

        IList<Tuple<bool, Dimension>> Segments { get; }
    }
}

using System;

namespace Sollavo.Core.Layout
{
    /// <summary>
    /// Raised by a matrix view layout after its rows, columns or viewport changed.
    /// </summary>
    public class ViewLayoutChangedArgs : EventArgs
    {
    }
}

using System;

namespace Sollavo.Core.Layout
{
    /// <summary>
    /// Raised by a matrix view layout after its rows, columns or viewport changed.
    /// </summary>
    public class ViewLayoutChangedArgs : EventArgs
    {
        public ViewLayoutChangedArgs(bool modelViewportChanged)
        {
            ModelViewportChanged = modelViewportChanged;
        }

        /// <summary>
        /// The model viewport, or the rows and columns placed in it, differ from those of the last
        /// change told.
        /// </summary>
        public bool ModelViewportChanged { get; }
    }
}

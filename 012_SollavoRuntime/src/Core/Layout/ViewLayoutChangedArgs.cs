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
        /// The model viewport differs from the one of the last change told.
        /// </summary>
        public bool ModelViewportChanged { get; }
    }
}

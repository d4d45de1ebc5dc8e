using System;
using System.Windows.Input;

namespace Sollavo.UI.Wpf.UserInput
{
    /// <summary>
    /// Overrides the mouse cursor of the application until disposed, then restores the previous one.
    /// A null cursor clears the override.
    /// </summary>
    public sealed class OverrideCursor : IDisposable
    {
        private readonly Cursor _previous;

        public OverrideCursor(Cursor cursor)
        {
            _previous = Mouse.OverrideCursor;
            Mouse.OverrideCursor = cursor;
        }

        public void Dispose()
        {
            Mouse.OverrideCursor = _previous;
        }
    }
}

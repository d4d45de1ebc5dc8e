/*
 * Describes one commit: the listed object or unlisted text, plus whether it was picked with the
 * mouse.
 */
using System;

namespace Sollavo.Runtime.UI.Views.Controls
{
    public class DropListEventArgs : EventArgs
    {
        public bool IsUnlisted { get; set; }
        public object Item { get; set; }
        public bool SelectedManuallyFromList { get; set; }
    }
}

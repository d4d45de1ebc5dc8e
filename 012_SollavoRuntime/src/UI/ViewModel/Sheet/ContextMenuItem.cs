/*
 * Describes one entry of a context menu, with its text, command, key gesture, gesture text, icon
 * and separator flag, plus nested child entries.
 */
using System.Collections.Generic;
using System.Windows.Input;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public class ContextMenuItem
    {
        public ContextMenuItem()
        {
            // Children starts as an empty list and cannot be replaced from outside, so submenus
            // are built by adding to this list.
            Children = new List<ContextMenuItem>();
        }

        public string Text { get; set; }
        public ICommand Command { get; set; }
        public KeyGesture KeyGesture { get; set; }
        public string InputGestureText { get; set; }
        public object Icon { get; set; }
        public bool IsSeparator { get; set; }

        public IList<ContextMenuItem> Children { get; private set; }
    }
}

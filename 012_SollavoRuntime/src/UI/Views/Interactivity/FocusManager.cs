/*
 * Keeps a list of focusables and, on SetFocus, clears WantsFocus on all of them before setting it
 * on the requested one. Add allows the same item to be added more than once.
 */
using System.Collections.Generic;
using Sollavo.Runtime.UI.ViewModel.Sheet.Interactivity;

namespace Sollavo.Runtime.UI.Views.Interactivity
{
    public class FocusManager
    {
        #region Public methods

        public void Add(IFocusable focusable)
        {
            _focusable.Add(focusable);
        }

        public void Remove(IFocusable focusable)
        {
            // Found by reference, as WPF's sealed DependencyObject.Equals does (Mono's throws).
            int index = _focusable.FindIndex(item => ReferenceEquals(item, focusable));
            // A missing item is ignored. If an item was added twice, only its first occurrence is
            // removed.
            if (index >= 0)
                _focusable.RemoveAt(index);
        }

        /// <summary>
        /// The target does not need to be registered: an unregistered target still gets WantsFocus
        /// true while every registered item is cleared.
        /// </summary>
        public void SetFocus(IFocusable focusable)
        {
            foreach (IFocusable item in _focusable)
            {
                item.WantsFocus = false;
            }

            focusable.WantsFocus = true;
        }
        #endregion

        #region Private fields

        private readonly IList<IFocusable> _focusable = new List<IFocusable>();

        #endregion
    }
}

/*
 * Single-field text editor on a sheet that acts as its own UI event handler. The constructor loads
 * Text through the getter delegate. Return pushes Text through the commit delegate, and Escape
 * reloads it from the getter. Tab commits, and only when the commit reports success does it pass
 * the same key event on to the sheet's own handler, so navigation continues. Every other input
 * hook is an overridable no-op, except left-button preview, which asks the sheet to focus this
 * editor.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace Sollavo.Runtime.UI.ViewModel.Sheet.DesignTime
{
    public class SimpleTextEditViewModel : TextEditViewModelBase<SimpleTextEditViewModel>,
                                           ISheetUiEventHandler<SimpleTextEditViewModel>
    {
        /// <summary>
        /// Writes the edited text back into the sheet; the bool result decides in PreviewKeyDown
        /// whether Tab is forwarded to the sheet.
        /// </summary>
        private readonly Func<SheetViewModel, string, bool> _commit;
        /// <summary>
        /// Reads the current value from the sheet; it supplies the initial Text and restores it
        /// when Escape discards an edit.
        /// </summary>
        private readonly Func<SheetViewModel, string> _getter;

        public SimpleTextEditViewModel(string caption, SheetViewModel sheet,
                                       Func<SheetViewModel, string, bool> commit,
                                       Func<SheetViewModel, string> getter)
            : base(sheet, null)
        {
            this.Caption = caption;
            _commit = commit;
            _getter = getter;
            // The base constructor receives a null handler, so the editor installs itself as
            // handler before it sets any text.
            SheetUiEventHandler = this;
            // A new instance has WantsFocus false, so this first assignment only raises a property
            // notification and does not mark the sheet as edited.
            Text = _getter(sheet);
        }

        public string Caption { get; set; }

        #region Implementation of ISheetUiEventHandler<in SimpleTextEditViewModel>

        public virtual void PreviewKeyDown(SimpleTextEditViewModel context, KeyEventArgs e)
        {
            var viewModel = context.Sheet;

            switch (e.Key)
            {
                case Key.Return:
                    // The key is marked handled whether or not the commit succeeds.
                    _commit(viewModel, Text);
                    e.Handled = true;
                    break;
                case Key.Escape:
                    // Assigning Text raises change notifications, and it also reports an edit to
                    // the sheet while the editor wants focus, even though it restores the stored
                    // value.
                    Text = _getter(viewModel);
                    e.Handled = true;
                    break;
                case Key.Tab:
                    // Tab is always consumed here; when the commit fails, the key stops at this
                    // editor.
                    e.Handled = true;
                    if (_commit(viewModel, Text))
                        viewModel.SheetUiEventHandler.PreviewKeyDown(viewModel, e);
                    break;
            }

        }

        public virtual void KeyDown(SimpleTextEditViewModel context, KeyEventArgs e)
        {
        }

        public virtual void PreviewTextInput(SimpleTextEditViewModel context, TextCompositionEventArgs e)
        {
        }

        public virtual void TextInput(SimpleTextEditViewModel context, TextCompositionEventArgs e)
        {
        }

        public virtual void KeyUp(SimpleTextEditViewModel context, KeyEventArgs e)
        {
        }

        public virtual void PreviewLeftButtonDown(SimpleTextEditViewModel context, MouseButtonEventArgs e, Point pt)
        {
            var sheet = context.Sheet;
            // Only an editor that does not already want focus asks the sheet for focus.
            if (sheet != null && !context.WantsFocus)
            {
                // controls that are visually rendered, but not modeled e.g. button
                sheet.SetFocus(context);
            }
        }

        public virtual void LeftButtonDown(SimpleTextEditViewModel context, MouseButtonEventArgs e, Point pt)
        {
        }

        public virtual void LeftButtonUp(SimpleTextEditViewModel context, MouseButtonEventArgs e, Point pt)
        {
        }

        public virtual void PreviewRightButtonDown(SimpleTextEditViewModel context, MouseButtonEventArgs e, Point pt)
        {

        }

        public virtual void RightButtonDown(SimpleTextEditViewModel context, MouseButtonEventArgs e, Point pt)
        {

        }

        public virtual void RightButtonUp(SimpleTextEditViewModel context, MouseButtonEventArgs e, Point pt)
        {

        }

        public virtual void MouseWheel(SimpleTextEditViewModel context, MouseWheelEventArgs e)
        {
        }

        public virtual void MouseMove(SimpleTextEditViewModel context, MouseEventArgs e, Point pt)
        {
        }

        public virtual void MouseDoubleClick(SimpleTextEditViewModel context, MouseButtonEventArgs e, Point pt)
        {

        }

        public virtual void Click(SimpleTextEditViewModel context, RoutedEventArgs routedEventArgs)
        {
        }

        #endregion

        #region Implementation of IAllowCursorForwardNavigation<in SimpleTextEditViewModel>

        /// <summary>
        /// Fixed answers: this editor allows neither editing nor selecting unbound cells, and
        /// NavigateTab reports that it does not handle Tab navigation.
        /// </summary>
        public bool AllowEditOfUnboundCells { get { return false; } }
        public bool AllowSelectionOfUnboundCells { get { return false; } }

        public bool NavigateTab(SimpleTextEditViewModel context)
        {
            return false;
        }

        #endregion
    }
}

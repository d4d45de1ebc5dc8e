/*
 * Holds the text, caret and selection state of an in-sheet text editor as bindable properties,
 * together with the handler that routes its UI events. TSelf is the concrete editor type, so
 * handlers receive it strongly typed. While WantsFocus is true, text and selection changes are
 * reported to the owning sheet, and text changes also mark the sheet as edited. SendChar applies a
 * typed character through these same setters.
 */
using System.Windows;
using Sollavo.Runtime.UI.ViewModel.Sheet.Interactivity;
using Sollavo.Runtime.UI.ViewModel.Sheet.Elements;

namespace Sollavo.Runtime.UI.ViewModel.Sheet.DesignTime
{
    public class TextEditViewModelBase<TSelf> : RectangleElement,
                                                IFocusable,
                                                ISupportUiEventHandler<TSelf>
        where TSelf : TextEditViewModelBase<TSelf>
    {
        private int _selectionLength;
        private int _selectionStart;
        private string _text;
        private Visibility _visibility;
        private bool _wantsFocus;

        public TextEditViewModelBase(SheetViewModel sheet, ISheetUiEventHandler<TSelf> handler)
            : base(sheet)
        {
            this.SheetUiEventHandler = handler;
        }

        public Visibility Visibility
        {
            get { return _visibility; }
            set
            {
                // Visibility and WantsFocus raise a notification on every set, even when the value
                // is unchanged.
                _visibility = value;
                OnPropertyChanged("Visibility");
            }
        }

        public string Text
        {
            get { return _text; }
            set
            {
                // An equal value returns early, so no notification or edit report fires when the
                // text is unchanged.
                if (_text != value)
                {
                    _text = value;

                    // Only the editor that wants focus reports edits to the sheet; on any other
                    // editor, a text change only notifies bindings.
                    if (this.WantsFocus)
                    {
                        Sheet.EditsOccurred = true;
                        Sheet.ReportEditTextChanged(_text);
                    }

                    OnPropertyChanged("Text");
                }
            }
        }

        public int SelectionStart
        {
            get { return _selectionStart; }
            set
            {
                if (_selectionStart != value)
                {
                    _selectionStart = value;
                    OnPropertyChanged("SelectionStart");
                }
            }
        }

        public int SelectionLength
        {
            get { return _selectionLength; }
            set
            {
                if (_selectionLength != value)
                {
                    _selectionLength = value;
                    OnPropertyChanged("SelectionLength");
                }
            }
        }

        public bool WantsFocus
        {
            get { return _wantsFocus; }
            set
            {
                _wantsFocus = value;
                OnPropertyChanged("WantsFocus");
            }
        }

        #region Implementation of ISupportUiEventHandler<TSelf>

        public ISheetUiEventHandler<TSelf> SheetUiEventHandler { get; protected set; }

        #endregion

        public virtual void SendChar(char c)
        {
            var text = Text;

            // Typed text replaces any selection. For example, Text "abcdef" with start 2 and
            // length 3 becomes "abf", and inserting 'X' at 2 gives "abXf" with the caret at 3.
            if (SelectionLength > 0)
                text = Text.Remove(SelectionStart, SelectionLength);

            text = text.Insert(SelectionStart, c.ToString());

            Text = text;

            // The selection collapses to a caret just after the inserted character.
            SelectionLength = 0;
            SelectionStart = SelectionStart + 1;
        }

        public void SelectionChanged(int selectionStart, int selectionLength)
        {
            // Only forwards the new range to the sheet while the editor wants focus; it does not
            // update SelectionStart or SelectionLength.
            if (WantsFocus)
                Sheet.ReportEditTextSelectionChanged(selectionStart, selectionLength);
        }

        public virtual void ProcessAutomationCommand(string command, params string[] args)
        {
            Sheet.ProcessAutomationCommand(command, args);
        }
    }
}

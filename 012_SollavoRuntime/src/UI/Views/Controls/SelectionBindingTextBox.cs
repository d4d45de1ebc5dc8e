using System.Windows;
using System.Windows.Controls;

namespace Sollavo.Runtime.UI.Views.Controls
{
    /// <remarks>
    /// Derived from
    /// http://stackoverflow.com/questions/1041978/binding-textbox-selectionstart-and-selectionlength
    ///
    /// In the WPF application mode where we are presenting Active Model elements for
    /// editing, and want to position a text cursor in whatever location it might have been
    /// at on the Classic server, we need a way to Bind the BindableSelectionStart property,
    /// since TextBox.SelectionStart does not support Binding.
    ///
    /// The BindableSelectionStart property works like SelectionStart, but supports Binding
    /// for use in WPF.  It is critical that when the cursor is moved by the user (and thus
    /// UI is driving the TextBox.SelectionStart property), and our BindableSelectionStart
    /// property is also bound, then changes in the TextBox.SelectionStart property must
    /// change our BindableSelectionStart property to converge, which they normally do not.
    /// Consequently, we add extra logic to this class to ensure that in the event user
    /// input changes the cursor location or selection, the BindableSelectionStart property
    /// tracks the UI change with no delay and without creating loop conditions.
    /// </remarks>
    public class SelectionBindingTextBox : TextBox
    {
        /// <summary>
        /// Changes from a binding or an explicit set move the real caret; see
        /// OnBindableSelectionStartChanged.
        /// </summary>
        public static readonly DependencyProperty BindableSelectionStartProperty =
            DependencyProperty.Register(
                "BindableSelectionStart", typeof (int), typeof (SelectionBindingTextBox),
                new PropertyMetadata(OnBindableSelectionStartChanged));

        public static readonly DependencyProperty BindableSelectionLengthProperty =
            DependencyProperty.Register(
                "BindableSelectionLength", typeof (int), typeof (SelectionBindingTextBox),
                new PropertyMetadata(OnBindableSelectionLengthChanged));

        /// <summary>
        /// Nesting depth of Enter/Leave. Only the outermost Enter sets _driver, so nested callbacks
        /// can tell who started the change.
        /// </summary>
        private int _callDepth;
        /// <summary>
        /// A value from a binding or explicit set, re-applied once after the next text change,
        /// which may move the caret.
        /// </summary>
        private int _desiredSelectionLength;
        private int _desiredSelectionStart;
        private Driver _driver;
        private bool _hasDesiredSelectionLength;
        private bool _hasDesiredSelectionStart;

        public SelectionBindingTextBox()
        {
            // User caret moves feed back into the bindable properties here.
            SelectionChanged += OnSelectionChanged;
        }

        public int BindableSelectionStart
        {
            get { return (int) GetValue(BindableSelectionStartProperty); }
            set
            {
                // Marks the change as explicit before SetValue, so the nested change callback does
                // not treat it as coming from the UI.
                Enter(Driver.Explicit);

                SetValue(BindableSelectionStartProperty, value);

                Leave();
            }
        }

        public int BindableSelectionLength
        {
            get { return (int) GetValue(BindableSelectionLengthProperty); }
            set
            {
                Enter(Driver.Explicit);

                SetValue(BindableSelectionLengthProperty, value);

                Leave();
            }
        }

        //invoked when the UI changes the text contents of this control
        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);

            Enter(Driver.Binding);

            // Replacing the text can move the caret, so the last requested position is restored
            // once. The flag is cleared so later typing does not snap the cursor back.
            if (_hasDesiredSelectionStart)
            {
                SelectionStart = _desiredSelectionStart;
                _hasDesiredSelectionStart = false;
            }

            if (_hasDesiredSelectionLength)
            {
                SelectionLength = _desiredSelectionLength;
                _hasDesiredSelectionLength = false;
            }

            Leave();
        }

        private void Enter(Driver driver)
        {
            _callDepth++;

            // Nested Enter calls keep the outer driver.
            if (_callDepth == 1)
                _driver = driver;
        }

        private void Leave()
        {
            _callDepth--;

            if (_callDepth == 0)
                _driver = Driver.Unset;
        }

        //invoked when our BindableSelectionStart property is changed (explicity, or via Binding)
        private static void OnBindableSelectionStartChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            var text = dependencyObject as SelectionBindingTextBox;
            if (text == null) return;

            text.Enter(Driver.Binding);

            var newSelection = (int) args.NewValue;

            // When the UI started this change (through SetCurrentValue in OnSelectionChanged),
            // writing back to SelectionStart would feed the UI its own value again. Any pending
            // desired value is dropped instead.
            if (text._driver != Driver.UI)
            {
                text._desiredSelectionStart = newSelection;
                text._hasDesiredSelectionStart = true;
                // This raises SelectionChanged. There _driver is still Binding or Explicit, so the
                // handler does not echo the value back.
                text.SelectionStart = newSelection;
            }
            else
            {
                text._hasDesiredSelectionStart = false;
            }

            text.Leave();
        }

        //invoked when our BindableSelectionLength property is changed (explicity, or via Binding)
        private static void OnBindableSelectionLengthChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            var text = dependencyObject as SelectionBindingTextBox;
            if (text == null) return;

            text.Enter(Driver.Binding);

            var newSelectionLength = (int) args.NewValue;

            if (text._driver != Driver.UI)
            {
                text._desiredSelectionLength = newSelectionLength;
                text._hasDesiredSelectionLength = true;
                text.SelectionLength = newSelectionLength;
            }
            else
            {
                text._hasDesiredSelectionLength = false;
            }

            text.Leave();
        }

        //invoked when the UI changes the selection point or length
        private void OnSelectionChanged(object sender, RoutedEventArgs e)
        {
            Enter(Driver.UI);

            // Only a change the UI started is copied out. A change caused by setting
            // SelectionStart or SelectionLength here is ignored, which prevents a loop.
            if (_driver == Driver.UI)
            {
                // SetCurrentValue keeps any binding on the property, where SetValue would replace
                // it.
                SetCurrentValue(BindableSelectionStartProperty, SelectionStart);
                SetCurrentValue(BindableSelectionLengthProperty, SelectionLength);

                // The user moved the caret, so pending desired positions are stale.
                _hasDesiredSelectionStart = false;
                _hasDesiredSelectionLength = false;
            }

            Leave();
        }

        private enum Driver
        {
            Unset,
            UI,
            Binding,
            Explicit
        }
    }
}

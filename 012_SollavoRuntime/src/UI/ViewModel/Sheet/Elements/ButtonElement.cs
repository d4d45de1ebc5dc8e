using System.Windows;
using System.Windows.Input;
using Sollavo.Core.Layout;
using Sollavo.Runtime.Calculation;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Presentation.Layout;
using Sollavo.Runtime.UI.ViewModel.Sheet.Interactivity;

namespace Sollavo.Runtime.UI.ViewModel.Sheet.Elements
{
    /// <summary>
    /// A button that allows the user to execute a macro or perform other actions
    /// </summary>
    public class ButtonElement : CellElementBase, ISupportUiEventHandler<ButtonElement>, ISheetUiEventHandler<ButtonElement>
    {
        /// <summary>
        /// Null until the first CellUpdateForDisplay yields a parsable value; Caption then reads
        /// empty and IsEnabled reads false.
        /// </summary>
        private ButtonResultValue _resultValue;
        private bool _wantsFocus;

        public ButtonElement(SheetViewModel sheet, ILayedOutCell layedOutCell) 
            : base(sheet, layedOutCell)
        {
        }

        public string Caption
        {
            get { return _resultValue == null ? string.Empty : _resultValue.Label; }
        }

        public bool IsEnabled
        {
            get { return _resultValue != null && _resultValue.IsEnabled; }
        }

        /// <summary>
        /// Setting this always raises a change notification, even when the value is unchanged.
        /// </summary>
        public bool WantsFocus
        {
            get { return _wantsFocus; }
            set
            {
                _wantsFocus = value;
                OnPropertyChanged("WantsFocus");
            }
        }

        public void PreviewKeyDown(ButtonElement context, KeyEventArgs e)
        {
            // no-op for now
        }

        public void KeyDown(ButtonElement context, KeyEventArgs e)
        {
            // no-op for now
        }

        public void PreviewTextInput(ButtonElement context, TextCompositionEventArgs e)        
        {
            // no-op for now
        }

        public void TextInput(ButtonElement context, TextCompositionEventArgs e)
        {
            // no-op for now
        }

        public void KeyUp(ButtonElement context, KeyEventArgs e)
        {
            // no-op for now
        }

        public void PreviewLeftButtonDown(ButtonElement context, MouseButtonEventArgs e, Point pt)
        {
            // no-op for now
        }

        public void LeftButtonDown(ButtonElement context, MouseButtonEventArgs e, Point pt)
        {
            // no-op for now
        }

        public void LeftButtonUp(ButtonElement context, MouseButtonEventArgs e, Point pt)
        {
            // no-op for now
        }

        public void PreviewRightButtonDown(ButtonElement context, MouseButtonEventArgs e, Point pt)
        {
            // no-op for now
        }

        public void RightButtonDown(ButtonElement context, MouseButtonEventArgs e, Point pt)
        {
            // no-op for now
        }

        public void RightButtonUp(ButtonElement context, MouseButtonEventArgs e, Point pt)
        {
            // no-op for now
        }

        public void MouseWheel(ButtonElement context, MouseWheelEventArgs e)
        {
            // no-op for now
        }

        public void MouseMove(ButtonElement context, MouseEventArgs e, Point pt)
        {
            // no-op for now
        }

        public void MouseDoubleClick(ButtonElement context, MouseButtonEventArgs e, Point pt)
        {
            // no-op for now
        }

        /// <summary>
        /// Clicks are ignored before a result value exists or while the button is disabled. A
        /// button that is not marked as a macro sets a value instead; every other button fires a
        /// macro.
        /// </summary>
        public void Click(ButtonElement context, RoutedEventArgs routedEventArgs)
        {
            if (_resultValue == null) return;
            if (IsEnabled == false) return;

            if (_resultValue.IsMacroButton == false)
            {
                DoValueSet();
                return;
            }
            
            // otherwise assume macro
            ExecuteMacro();
        }

        public bool AllowEditOfUnboundCells
        {
            // Returning false keeps the button from being edited as if it were a cell.
            get { return false; } // we don't really want to edit the button itself
        }

        public bool AllowSelectionOfUnboundCells
        {
            get { return false; } // we don't really want to onscreen select the button itself (like it's a cell)
        }

        /// <summary>
        /// Returning false means tabbing never stops on a button.
        /// </summary>
        public bool NavigateTab(ButtonElement context)
        {
            return false;
        }

        public ISheetUiEventHandler<ButtonElement> SheetUiEventHandler
        {
            get { return this; }
        }

        public void ProcessAutomationCommand(string command, params string[] args)
        {
            Sheet.ProcessAutomationCommand(command, args);
        }

        /// <summary>
        /// When the raw value cannot be parsed, the previous position, size and result value are
        /// left alone. This means an earlier layout stays in place.
        /// </summary>
        protected override void CellUpdateForDisplay()
        {
            // this will be a case where "resultValue" is xml inherited from the sheet design-time
            _resultValue = ButtonResultValue.FromRawValue(BoundElement.CalculatedValue.RawValue);
            if (_resultValue == null) return;

            // Sizes according to Design-Time spreadsheet intentions (eg not found in excel)
            Left = LayedOutCell.ScreenLocation.Left + _resultValue.XOffset.WpfUnits;
            Top = LayedOutCell.ScreenLocation.Top + _resultValue.YOffset.WpfUnits;
            // A width or height of zero means none was given, so the size the base class set is
            // kept.
            if (_resultValue.Width.WpfUnits != 0)
            {
                Width = _resultValue.Width.WpfUnits;
            }

            if (_resultValue.Height.WpfUnits != 0)
            {
                Height = _resultValue.Height.WpfUnits;
            }

            // For potentially changed states
            OnPropertyChanged("Caption");
            OnPropertyChanged("IsEnabled");
        }

        private void ExecuteMacro()
        {
            // fire a macro using the id of the firstcell in the rename-range
            var adaptor = Sheet.CalcModelAdaptor;
            adaptor.FireMacro(_resultValue.TargetId);
            adaptor.Recalculate();
        }

        private void DoValueSet()
        {
            var adaptor = Sheet.CalcModelAdaptor;
            ICellBase cell;
            // Without a backing cell the click does nothing and no recalculation is requested.
            // With the empty adaptor the cell is a shared read-only default.
            adaptor.ResolveBackingCell(_resultValue.TargetId, out cell);
            if (cell == null) return;
            cell.Value = RuntimeValue.FromRawValue(_resultValue.Value);
            adaptor.Recalculate();
        }
    }
}

/*
 * Edit model for a single sheet cell, acting as a text editor or, when the presentation hint is
 * CheckBox, as a boolean check box. Setting Cell and CellPresentation loads the displayed text and
 * check state from the cell and decides the suggested host control. BeginEdit enters edit mode,
 * and CommitEdit reads the text as a formula, an empty entry or a validated value, writes it back,
 * then recalculates and redraws. CancelEdit discards typed text by reloading it from the cell, and
 * typed characters pass through the cell's input validator before default text handling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Text.RegularExpressions;
using Sollavo.Core.Matrix;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.UI.ViewModel.Sheet;
using Sollavo.Runtime.UI.ViewModel.Sheet.DesignTime;
using Sollavo.Runtime.UI.ViewModel.Sheet.Elements;
using Sollavo.Runtime.UI.ViewModel.Sheet.Interactivity;

namespace Sollavo.Runtime.UI.Views.Controls
{
    public class RichEditViewModel : TextEditViewModelBase<RichEditViewModel>, IEditControlView, IFocusable
    {
        private readonly ISheetViewModelServices _services;
        private readonly Calculation.Formatting.IValueFormattingServices _fmtServices;
        private ICellBase _cell;
        private WidgetElement _widget;
        private EditDisplayMode _editState;
        /// <summary>
        /// Obtained for the current cell each time Cell is assigned; commit validation and
        /// per-keystroke input processing both go through it, so neither works before a cell is
        /// set.
        /// </summary>
        private Calculation.Validation.IInputValidator _inputValidator;
        private ICellPresentation _cellPresentation;
        /// <summary>
        /// Cache behind SelectionList; cleared whenever Cell or CellPresentation changes so the
        /// next read rebuilds it for the new pair.
        /// </summary>
        private ICellValueSelectionList _selectionList;
        private bool _booleanValue;
        /// <summary>
        /// Set by PrepareForCommit and reset by CommitEdit, so a commit calls ValueFinalizer itself
        /// only when the caller has not already prepared.
        /// </summary>
        private bool _preparedForCommit;
        /// <summary>
        /// Splits an entry into an optional leading name and an '='-prefixed formula: 'Total =
        /// A1+B1' gives group 1 'Total' and group 2 '= A1+B1', while '=SUM(B2)' leaves group 1
        /// empty. Text not of that shape fails to match and is committed as a value.
        /// </summary>
        private static readonly Regex IsFormula = new Regex(@"^\s*([a-zA-Z][A-zA-Z0-9]*)?\s*(=.*)$", RegexOptions.Compiled);

        public RichEditViewModel(SheetViewModel sheet, ISheetViewModelServices services)
            : base(sheet, new Sollavo.Runtime.UI.Views.Interactivity.RichEditUiEventHandler())
        {
            _services = services;
            _fmtServices = _services.GetValueFormattingServices();
        }

        public ICellPresentation CellPresentation
        {
            get { return _cellPresentation; }
            // Swapping the presentation invalidates the cached list, recomputes whether this
            // editor is a check box and reloads the check state from the cell; the text is left as
            // it was.
            set
            {
                _cellPresentation = value;
                _selectionList = null;

                IsBooleanModel = _cellPresentation != null
                              && _cellPresentation.PresentationTypeHint == CellPresentationType.CheckBox;
                RefreshBooleanValue();
            }
        }

        public bool IsBooleanModel { get; private set; }

        public bool IsSubCellElement { get; set; }

        public ICellBase Cell
        {
            get { return _cell; }
            set
            {
                // Assigning a cell rebuilds the validator for it and reloads Text from its
                // formatted value before notifying the bindings that depend on the cell.
                _cell = value;
                _selectionList = null;
                _inputValidator = _services.GetInputValidationServices().GetInputValidator(_cell);
                                  
                RefreshTextValue();

                OnPropertyChanged("Cell");
                OnPropertyChanged("SelectableValues");
                OnPropertyChanged("ContextMenuItems");
            }
        }

        public virtual Interactivity.HostedControlType SuggestedControlType
        {
            // A CheckBox hint gives a check box; a Normal hint gives a combo box when the
            // selection list has at least one item and a text box otherwise; no presentation or
            // any other hint falls back to Default. Under a Normal hint, reading this builds the
            // selection list if it is not cached.
            get
            {
                if (CellPresentation != null)
                {
                    switch (CellPresentation.PresentationTypeHint)
                    {
                        case CellPresentationType.CheckBox:
                            return Interactivity.HostedControlType.CheckBox;
                        case CellPresentationType.Normal:
                            return SelectionList != null && SelectionList.Items != null
                                && SelectionList.Items.Any()
                                       ? Interactivity.HostedControlType.ComboBox
                                       : Interactivity.HostedControlType.TextBox;
                    }
                }

                return Interactivity.HostedControlType.Default;
            }
        }

        public WidgetElement Widget
        {
            get { return _widget; }
            set
            {
                _widget = value;
                OnPropertyChanged("Widget");
            }
        }

        public ICellValueSelectionList SelectionList
        {
            get
            {
                // Built once for the current cell and presentation and cached; an absent list
                // becomes the empty list so callers can read Items without a null check. Requires
                // CellPresentation to be set and to carry a uniform id.
                if(_selectionList == null)
                {
                    var svcs = _services.GetCellValueListServices();
                    _selectionList = svcs.GetList(_cell, CellPresentation.UniformId) ?? NullCellValueSelectionList.Empty;
                }

                return _selectionList;
            }
        }

        public bool HasSelectableItems
        {
            get { return SelectionList.Items.Any(); }
        }

        public Action<KeyEventArgs> SelectionListKeyHandler { get; set; }
       
        public Action ValueFinalizer { get; set; }

        public IEnumerable<ContextMenuItem> ContextMenuItems
        {
            // Not cached: each read asks the context menu services again for the current cell.
            get
            {
                var svcs = _services.GetContextMenuServices();
                return svcs.GetMenuContent(_cell);
            }
        }

        public bool BooleanValue
        {
            get { return _booleanValue; }
            set
            {
                // Assigning the current value does nothing; a real change marks the sheet as
                // edited, notifies, and commits at once when the sheet asks for immediate check
                // box commits, which can also clear the other boxes in the group.
                if (_booleanValue == value) return;
                _booleanValue = value;
                Sheet.EditsOccurred = true;
                OnPropertyChanged("BooleanValue");

                if (Sheet.CommitCheckBoxChangesImmediately) CommitEdit();
            }
        }

        public void SetValue(object value)
        {
            // A bool goes through BooleanValue, so it can trigger an immediate commit; a value of
            // the wrong type throws ArgumentException instead of being converted.
            if (IsBooleanModel)
            {
                if (!(value is bool)) throw new ArgumentException("Boolean model may only accept boolean values.");
                BooleanValue = (bool)value;
            }
            else
            {
                if (!(value is string)) throw new ArgumentException("Text model may only accept text values.");
                Text = (string)value;
            }
        }

        public void RefreshValue()
        {
            // Discards whatever was typed by reloading both text and check state from the cell,
            // then selects the whole text.
            RefreshTextValue();
            RefreshBooleanValue();
            SelectionStart = 0;
            SelectionLength = Text.Length;
        }

        private void RefreshBooleanValue()
        {
            // Checked only when the cell value reads exactly "X", the marker CommitEdit writes for
            // a checked box; a null cell or a non-boolean model reads as unchecked. Unlike the
            // BooleanValue setter, this neither marks edits nor commits.
            if (IsBooleanModel)
                _booleanValue = _cell != null ? _cell.Value.AsString == @"X" : false;
            else
                _booleanValue = false;
            OnPropertyChanged("BooleanValue");
        }

        private void RefreshTextValue() { Text = GetCellValue(); }

        public bool BeginEdit(bool makeActive)
        {
            if (makeActive) Sheet.SetFocus(this);
            EditState = EditDisplayMode.Edit;

            // When the sheet shows formulas and the cell has one, the text becomes '=' plus the
            // formula, so committing it unchanged matches IsFormula and reapplies the same
            // formula; this path requires Cell to be set.
            if (Sheet.ShowFormulaInCellEditor && !string.IsNullOrEmpty(_cell.Formula))
            {
                Text = "=" + _cell.Formula;
            }

            SelectionStart = 0;
            SelectionLength = Text.Length;
            return true;
        }

        public void PrepareForCommit()
        {
            _preparedForCommit = true;
            if (ValueFinalizer != null) ValueFinalizer();
        }

        public bool CommitEdit()
        {
       		// Runs the finalizer unless the caller already prepared, then clears the flag so the
       		// next commit prepares again.
       		if (!_preparedForCommit) PrepareForCommit();
            _preparedForCommit = false;

            var valid = false;
            var formulaMatch = IsFormula.Match(Text);

            if (formulaMatch.Success)
            {
                var globalName = formulaMatch.Groups[1].Value;
                // Substring(1) drops the leading '=', so '= A1+B1' is stored as ' A1+B1'.
                var formula = formulaMatch.Groups[2].Value.Substring(1);

                valid = true;
        		_cell.Formula = formula; // VariantBase will blank out formulas if value set first.
                _cell.ClearOverride();

                // Runs after the new formula is stored because the hide-row/column check reads the
                // formula from the cell.
                ProcessFormulaBindAction(_cell, BindingAction.Add);

                if(!string.IsNullOrEmpty(globalName))
                    Sheet.SetGlobalName(globalName, _cell.UniformId);
            }
            else
            {
                // A boolean model commits 'X' when checked and an empty string when unchecked, so
                // unchecking takes the empty-entry path below.
                var entry = IsBooleanModel ? BooleanValue ? @"X" : string.Empty : Text;

                if (string.IsNullOrEmpty(entry))
                {
                    // a calculated value replaced with empty drops its formula binding
                    if (_cell.IsCalculated)
                    {
                        // Removal has to come before the formula is cleared, since
                        // ProcessFormulaBindAction inspects the formula text still on the cell.
                        ProcessFormulaBindAction(_cell, BindingAction.Remove);
                        _cell.Formula = string.Empty;
                    }

                    valid = true;
                    _cell.Value = RuntimeValue.Empty;
                    _cell.ClearOverride();
                }
                else
                {
                    RuntimeValue coercedValue;

                    // An entry the validator rejects leaves valid false, so the method returns
                    // false and the editor keeps its edit state and typed text.
                    if (ValidateEntry(entry, out coercedValue))
                    {
                        valid = true;                        
                    
                        // coercedValue is not passed back to Text so that it
                        // displays with the original formatting typed in by the user
                        IRuntimeElement element = Sheet.CalcModelAdaptor.ResolveEffectiveElement(_cell);
                        // The coerced value goes to the element the adaptor resolves for this
                        // cell, not to the cell object itself.
                        element.Value = coercedValue;
                    }
                }
            }

            if (valid)
            {
                // Insure other check boxes in the same group will be unchecked
                UncheckOtherCheckBoxesInGroup();

                // boolean models keep their focus state
                if (!IsBooleanModel) WantsFocus = false;

                EditState = EditDisplayMode.Selection;
                // Recalculation runs before invalidation so the redraw shows the values produced
                // by this commit.
                Sheet.Recalculate();
                Sheet.InvalidateCell(_cell);

                return true;
            }
            return false;
        }

        private void UncheckOtherCheckBoxesInGroup()
        {
            var groupId = Sheet.SelectedCellPresentation != null ? Sheet.SelectedCellPresentation.PresentationGroupId : 0;
            // Only a checked boolean editor clears others, and only when the group id is positive;
            // no selected presentation yields 0, meaning no group. The group comes from the
            // sheet's selected presentation, not this editor's CellPresentation.
            if (IsBooleanModel && BooleanValue && groupId > 0)
            {
                var others = Sheet.Presentation.SpreadsheetCells.Items.Where(c => 
                                   c.PresentationGroupId == groupId 
                                && c.PresentationTypeHint == CellPresentationType.CheckBox);
                
                foreach (var cell in others)
                {
                    // The selected presentation itself is skipped; each other check box in the
                    // group has its backing cell set to Empty, and ids that resolve to no cell are
                    // ignored.
                    if (!cell.Equals(Sheet.SelectedCellPresentation))
                    {
                        ICellBase cb;
                        Sheet.CalcModelAdaptor.ResolveBackingCell(
                        	cell.BoundCellId, out cb);
                        
                        if(cb != null) cb.Value = RuntimeValue.Empty;
                    }
                }
            }
        }

        private void ProcessFormulaBindAction(ICellBase cell, BindingAction action)
        {
            // Case-insensitive: a formula such as 'hiderow(A1)' counts. When both names appear,
            // the row axis is used.
            var hideRow = cell.Formula.ToUpper().Contains("HIDEROW");
            var hideCol = cell.Formula.ToUpper().Contains("HIDECOL");

            if (hideRow || hideCol)
            {
                Sheet.HandleHideRowOrColBinding(
                    	cell.UniformId, hideRow ? MatrixAxis.Row : MatrixAxis.Column, action);
            }
        }

        private bool ValidateEntry(string textEntry, out RuntimeValue value)
        {
            return _inputValidator.ValidateInput(textEntry, out value);
        }

        public void CancelEdit()
        {
            RefreshValue();
            WantsFocus = false;
            EditState = EditDisplayMode.Selection;
        }

        public EditDisplayMode EditState
        {
            get { return _editState; }
            set { _editState = value; OnPropertyChanged("EditState"); }
        }

        public void Relayout()
        {
            var cellRegion = Sheet.GetActiveCellLocation();

            Top = cellRegion.Top;
            Left = cellRegion.Left;
            Width = cellRegion.Width;
            Height = cellRegion.Height;
        }

        public override void SendChar(char c)
        {
            // The character reaches base text handling only when the validator did not consume it.
            if (!ValidateKeyboardInput(c.ToString())) base.SendChar(c);
        }

        public bool ValidateKeyboardInput(string enteredText)
        {
            var proposed = Text;
            var selectStart = SelectionStart;
            var selectLength = SelectionLength;

            // The validator works on copies of the text and selection, which are written back only
            // when it reports the input handled; true then tells SendChar to skip default
            // insertion.
            if (_inputValidator.ProcessInput(enteredText, ref proposed, ref selectStart, ref selectLength))
            {
                Text = proposed;
                SelectionStart = selectStart;
                SelectionLength = selectLength;
                return true;
            }
            return false;
        }

        private string GetCellValue()
        {
            if (_cell == null) return string.Empty;

            // Uses this editor's presentation, falling back to the sheet's selected one; with
            // neither, the raw value string is returned unformatted.
            var fmt = _cellPresentation ?? Sheet.SelectedCellPresentation;
            if (fmt == null)
            {
                return _cell.Value.AsString;
            }

            // Format EditBox with the same format as the cell
            Calculation.Formatting.FormattedValue formatVal;

            // Format the text exactly the same as the CELL.
            formatVal = _fmtServices.FormatCellValue(fmt.ValueFormat, _cell);
            return formatVal.Text;
        }
    }
}

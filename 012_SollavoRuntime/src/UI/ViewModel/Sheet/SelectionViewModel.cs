/*
 * Tracks the sheet's selection as a list of selected items plus an active range and an active
 * cell. Each method that changes the selection first asks the sheet to BeginSelectionChange. If
 * the sheet refuses, the method returns false and changes nothing; otherwise it updates the items
 * and raises SelectionChanged. A range selection gets a separate active-cell object, while a
 * positioned cell fills both roles.
 */
using System;
using System.Linq;
using System.Windows;
using System.Collections.ObjectModel;
using Sollavo.Core.Layout;
using Sollavo.Core.Matrix;
using Sollavo.Core.Validation;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Presentation.Layout;
using Sollavo.Runtime.UI.ViewModel.Sheet.Elements;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    public class SelectionViewModel : SheetViewModelElementBase
    {
        public event EventHandler SelectionChanged;
        private void InvokeSelectionChanged(EventArgs e)
        {
            var handler = SelectionChanged;
            if (handler != null) handler(this, e);
        }

        public SelectionViewModel(SheetViewModel sheet) : base(sheet)
        {
            SelectedItems = new ObservableCollection<SelectedItemViewModel>();
        }

        public ObservableCollection<SelectedItemViewModel> SelectedItems { get; private set; }

        private SelectedItemViewModel _activeRange;
        public SelectedItemViewModel ActiveRange
        {
            get { return _activeRange; }
            private set
            {
                _activeRange = value;
                OnPropertyChanged("ActiveRange");
            }
        }

        private SelectedItemViewModel _activeCell;

        public SelectedItemViewModel ActiveCell
        {
            get { return _activeCell; }
            private set
            {
                _activeCell = value;
                OnPropertyChanged("ActiveCell");
            }
        }

        public bool SetSelection(MatrixRange range)
        {
            return AddSelection(range, true);
        }

        public bool ClearSelection()
        {
            if (!Sheet.BeginSelectionChange())
            {
                return false;
            }
            // The list and both active references are cleared, and SelectionChanged is raised,
            // even if nothing was selected.
            SelectedItems.Clear();
            ActiveCell = null;
            ActiveRange = null;
            InvokeSelectionChanged(new EventArgs());
            return true;
        }

        public bool ExtendSelection(MatrixPos pos)
        {
            var activeCell = _activeCell as SelectedRangeViewModel;
            var activeRange = _activeRange as SelectedRangeViewModel;
            // Extending needs an existing range selection, in which the active cell is the anchor.
            // If either active item is missing or is a positioned cell, the position becomes a new
            // single-cell selection added to the existing ones.
            if (activeRange != null && activeCell != null)
            {
                if (!Sheet.BeginSelectionChange())
                {
                    return false;
                }
                // The active range is reshaped in place to the union of the anchor's range and the
                // position's single-cell range. The anchor is not moved, so repeated extensions
                // all grow from the same cell, and SelectedItems keeps its count.
                var newRange = activeCell.Range.Union(pos.AsRange());
                activeRange.Range = newRange;
                InvokeSelectionChanged(new EventArgs());
                return true;
            }
            return AddSelection(pos.AsRange(), false);
        }

        public bool AddSelection(MatrixRange range, bool clearFirst)
        {
            if (!Sheet.BeginSelectionChange())
            {
                return false;
            }
            if (clearFirst)
            {
                SelectedItems.Clear();
            }
            // The new range is added and becomes the active range. The active cell is a separate
            // object with the same range that is not added to SelectedItems.
            var rangeViewModel = new SelectedRangeViewModel(Sheet) { Range = range };
            SelectedItems.Add(rangeViewModel);
            ActiveRange = rangeViewModel;
            ActiveCell = new SelectedRangeViewModel(Sheet) { Range = range, IsActiveCell = true };
            InvokeSelectionChanged(new EventArgs());
            return true;
        }
        public bool AddSelection(IPositionedCellPresentation positionedCell, bool clearFirst)
        {
            if (!Sheet.BeginSelectionChange())
            {
                return false;
            }
            if (clearFirst)
            {
                SelectedItems.Clear();
            }
            var viewmodel = new SelectedPositionedCellViewModel(Sheet) { Cell = positionedCell };
            SelectedItems.Add(viewmodel);
            // A positioned cell has no separate anchor, so one object is both the active range and
            // the active cell; ExtendSelection therefore falls back to adding a new selection.
            ActiveRange = viewmodel;
            ActiveCell = viewmodel;
            InvokeSelectionChanged(new EventArgs());
            return true;
        }

        public bool SetSelection(IPositionedCellPresentation positionedCell)
        {
            return AddSelection(positionedCell, true);
        }

        public void UpdateLayout()
        {
            foreach (var item in SelectedItems)
            {
                item.UpdateLayout();
            }
            // The active cell of a range selection is not in SelectedItems, so it is refreshed
            // here. The reference check stops a positioned cell, which is also in the list, from
            // being updated twice.
            if (_activeCell != null && !SelectedItems.Contains(_activeCell, ReferenceEqualityComparer<SelectedItemViewModel>.Default))
            {
                _activeCell.UpdateLayout();
            }
        }
    }
}

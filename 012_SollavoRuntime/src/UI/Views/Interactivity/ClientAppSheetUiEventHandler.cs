/*
 * Turns keyboard, text, mouse-wheel and mouse-button events on a sheet view into selection
 * changes, edits, zoom and scrolling on a SheetViewModel. Clicks and double-clicks hit-test a
 * cell, set or extend the selection, and may start editing. Arrow keys either step to the adjacent
 * position or jump to the nearest cell that can be tabbed into, depending on the unbound-cell
 * flags and whether the sheet is hidden. Tab and Return walk the sheet's tab order and fall back
 * to directional movement when that order is empty or unusable. Every navigation ends in
 * SetNavigationSelection, which checks bounds, merges and print areas, scrolls the target into
 * view and may begin editing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Sollavo.Core.Matrix;
using Sollavo.Runtime.UI.ViewModel.Sheet;
using Sollavo.Runtime.UI.Views.Controls;
using Sollavo.Runtime.Presentation;
using System.Windows.Automation;
using System.Windows.Controls;

namespace Sollavo.Runtime.UI.Views.Interactivity
{
  /// <summary>
  /// Two inherited flags, AllowSelectionOfUnboundCells and AllowEditOfUnboundCells, decide whether
  /// clicks and arrow keys may land on any cell or only on cells that can be tabbed into.
  /// </summary>
  public class ClientAppSheetUiEventHandler : SheetUiEventHandlerBase<SheetViewModel>
  {
    /// <summary>
    /// Toggles a boolean edit control only when the click falls on the selected cell, so a click
    /// elsewhere never changes the value.
    /// </summary>
    protected static void FlipValueIfCheckBox(SheetViewModel context, Point pt)
    {
      // If this is the edit control check box, then flip its value
      IEditControlView view = context.ActiveEditControl;

      if (view != null && view.IsBooleanModel)
      {
        var cell = context.ScreenToCellPosition(pt);

        var selectedPos = context.ActiveViewPosition.PresentationModelPosition;
        bool isMerged;
        // If the selected cell is part of a merge and the click is inside that merge, the click is
        // mapped to the merge's Cell1, so a click anywhere in a merged check box can match the
        // selection.
        var mergeRange = context.SheetLayout.GetMergedRange(selectedPos, out isMerged);
        if (isMerged && mergeRange.Contains(cell))
          cell = mergeRange.Cell1;

        var isSelected = cell == selectedPos;

        if (isSelected)
          view.SetValue(!view.BooleanValue);
      }
    }

    /// <summary>
    /// Text reaches the edit control only after BeginEdit succeeds; if it fails, the event stays
    /// unhandled for other handlers.
    /// </summary>
    public override void TextInput(SheetViewModel sheetModel, TextCompositionEventArgs e)
    {
      
      if (!sheetModel.BeginEdit(false))
        return;

      e.Handled = true;

      // If the focus is the list box on a check box, only accept X and blank.
      IEditControlView editControl = sheetModel.ActiveEditControl;
      if (editControl != null && editControl.IsBooleanModel)
      {
        // Upper-casing lets x and y match; X, Y and space each flip the value, and any other
        // character is swallowed because the event is already handled.
        string text = e.Text.ToUpper();

        if (text == "X" || text == " " || text == "Y")
          editControl.SetValue(!editControl.BooleanValue);

        return;
      }

      // Characters are forwarded one at a time, in order, to the active edit control.
      foreach (char c in e.Text)
      {
        sheetModel.ActiveEditControl.SendChar(c);
      }
    }

    /// <summary>
    /// Only the keys listed below are marked handled; any other key passes on to later handlers.
    /// </summary>
    public override void PreviewKeyDown(SheetViewModel sheetModel, KeyEventArgs e)
    {
      
      switch (e.Key)
      {
        case Key.Left:
          e.Handled = true;
          NavigateLeft(sheetModel);
          break;
        case Key.Up:
          e.Handled = true;
          NavigateUp(sheetModel);
          break;
        case Key.Right:
          e.Handled = true;
          NavigateRight(sheetModel);
          break;
        case Key.Down:
          e.Handled = true;
          NavigateDown(sheetModel);
          break;
        // Return behaves like Tab, so Shift+Return moves backward in tab order.
        case Key.Tab:
        case Key.Return:
          e.Handled = true;
          NavigateTab(sheetModel);
          break;
        case Key.F9:
          // The exact match means Shift must be the only modifier; Ctrl+Shift+F9 does nothing
          // here.
          if (Keyboard.Modifiers == ModifierKeys.Shift)
          {
            e.Handled = true;
            DumpPrecedents(sheetModel);
          }
          break;

      }

    }

    /// <summary>
    /// Forwards a named debug command to the view model; nothing else happens locally.
    /// </summary>
    private void DumpPrecedents(SheetViewModel context)
    {
      context.SendDebugCommand("DumpPrecedents");
    }

    /// <summary>
    /// The step is fixed per event and ignores the size of Delta, so a fast wheel notch moves as
    /// far as a slow one.
    /// </summary>
    public override void MouseWheel(SheetViewModel context, MouseWheelEventArgs e)
    {
      // If CTRL is pressed, scroll via the zoom bar
      if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
      {
        // Example: at zoom 1.0 with Maximum 1.05, a forward notch gives 1.1, which the next checks
        // clamp to 1.05.
        double d = context.ZoomScrollBar.Value + (e.Delta > 0 ? 0.1 : -0.1);
        if (d < context.ZoomScrollBar.Minimum)
          d = context.ZoomScrollBar.Minimum;

        if (d > context.ZoomScrollBar.Maximum)
          d = context.ZoomScrollBar.Maximum;

        context.ZoomScrollBar.Value = d;

        return;
      }

      // Otherwise, scroll up or down
      double scrollTo = context.VerticalScrollBar.Value + (e.Delta > 0 ? -0.5 : 0.5);
      // A positive Delta (wheel away from the user) lowers the value by 0.5, scrolling up; the
      // result is clamped to the scroll bar's range as with zoom.
      if (scrollTo < context.VerticalScrollBar.Minimum)
        scrollTo = context.VerticalScrollBar.Minimum;

      if (scrollTo > context.VerticalScrollBar.Maximum)
        scrollTo = context.VerticalScrollBar.Maximum;

      // Optimization potential: this should be better than 0.5 to make less trips to the server.
      context.VerticalScrollBar.Value = scrollTo;
    }

    /// <summary>
    /// The check box flips before the base handler runs.
    /// </summary>
    public override void LeftButtonUp(SheetViewModel context, MouseButtonEventArgs e, Point pt)
    {
      FlipValueIfCheckBox(context, pt);

      base.LeftButtonUp(context, e, pt);
    }

    /// <summary>
    /// Mouse clicks always allow editing to start; subclasses can call the overload with false.
    /// </summary>
    public override void LeftButtonDown(SheetViewModel model, MouseButtonEventArgs e, Point pt)
    {
      LeftButtonDown(model, e, pt, true);
    }

    /// <summary>
    /// Hit-testing yields the cell presentation (possibly null), the matrix position clicked and
    /// the range covering that position.
    /// </summary>
    protected void LeftButtonDown(SheetViewModel model, MouseButtonEventArgs e, Point pt, bool startEditing)
    {
      MatrixPos matrixPos;
      MatrixRange range;
      ICellPresentation cell = model.HitTestCell(pt, out matrixPos, out range);

      // If this is an unbound cell, don't let the cell be selected.
      if (!model.IsHidden && (cell == null || cell.BoundCellId == null || cell.LockState == CellPresentationLockState.Normal))
      {
        // On a visible sheet, a click on no cell, an unbound cell or a cell whose lock state is
        // Normal is not selected directly when unbound selection is disallowed; the nearest
        // tabbable cell is selected instead.
        if (!AllowSelectionOfUnboundCells)
        {
          if (!range.Invalid)
          {
            // Candidates are searched from the clicked range, not from the current selection, one
            // per direction; any may be null.
            IMatrixCellPresentation rightN = GetBestRightwardCellFromRange(model, range);
            IMatrixCellPresentation leftN = GetBestLeftwardCellFromRange(model, range);
            IMatrixCellPresentation bottomN = GetBestDownwardCellFromRange(model, range);
            IMatrixCellPresentation topN = GetBestUpwardCellFromRange(model, range);

            IMatrixCellPresentation closest = null;
            // Ties keep the earlier candidate because only a strictly smaller distance replaces
            // it, giving the priority right, left, down, up. Example: a click at row 5, column 5
            // with right candidate (5,8) at distance 3 and up candidate (3,5) at distance 2
            // selects the up candidate.
            foreach (IMatrixCellPresentation n in new IMatrixCellPresentation[] { rightN, leftN, bottomN, topN })
            {
              if (n != null)
              {
                if (closest == null)
                {
                  closest = n;
                }
                else
                {
                  // closest and n are available, so find closest to click point
                  int closestRowDiff = Math.Abs(matrixPos.Row - closest.CellPosition.Row);
                  int closestColDiff = Math.Abs(matrixPos.Column - closest.CellPosition.Column);
                  int closestDiffSum = closestRowDiff + closestColDiff; // use Manhattan metric

                  int nRowDiff = Math.Abs(matrixPos.Row - n.CellPosition.Row);
                  int nColDiff = Math.Abs(matrixPos.Column - n.CellPosition.Column);
                  int nDiffSum = nRowDiff + nColDiff; // use Manhattan metric

                  if (nDiffSum < closestDiffSum)
                    closest = n;
                }
              }
            }

            if (closest != null)
            {
              SetNavigationSelection(model, closest.CellPosition, true);
            }

          }


          // This path returns without setting e.Handled, and an invalid range or no candidate
          // leaves the selection unchanged.
          return;
        }
      }

      // Shift is tested before Ctrl, so Shift+Ctrl extends rather than toggles.
      var posCell = cell as IPositionedCellPresentation;

      // Expand selection
      if ((Keyboard.Modifiers & ModifierKeys.Shift) != 0)
      {
        model.Selection.ExtendSelection(matrixPos);
      }
      // Toggle
      else if ((Keyboard.Modifiers & ModifierKeys.Control) != 0)
      {
        if (posCell != null)
        {
          model.Selection.AddSelection(posCell, false);
        }
        else
        {
          model.Selection.AddSelection(range, false);
        }
      }
      else
      {
        if (posCell != null)
          model.Selection.SetSelection(posCell);
        else
          model.Selection.SetSelection(range);
      }

      // If the cell is unlocked, automatically edit sheet
      if (CanStartEditing(model, startEditing))
      {
        model.BeginEdit(false);
      }

      e.Handled = true;
    }

    public override void MouseDoubleClick(SheetViewModel model, MouseButtonEventArgs e, System.Windows.Point pt)
    {
      MouseDoubleClick(model, e, pt, true);
    }

    /// <summary>
    /// Unlike a single click, the unbound check ignores IsHidden and is governed by
    /// AllowEditOfUnboundCells; a rejected double-click simply returns with nothing selected or
    /// handled.
    /// </summary>
    protected void MouseDoubleClick(SheetViewModel model, MouseButtonEventArgs e, System.Windows.Point pt, bool startEditing)
    {
      MatrixPos matrixPos;
      MatrixRange range;
      ICellPresentation cell = model.HitTestCell(pt, out matrixPos, out range);

      // If this is an unbound cell, don't let the cell be selected.
      if (cell == null || cell.BoundCellId == null || cell.LockState == CellPresentationLockState.Normal)
        if (!AllowEditOfUnboundCells)
        return;
      
      var posCell = cell as IPositionedCellPresentation;

      if (posCell != null)
        model.Selection.SetSelection(posCell);
      else
        model.Selection.SetSelection(range);

      // If the cell is unlocked, automatically edit sheet
      if (CanStartEditing(model, startEditing))
      {
        model.BeginEdit(false);
      }

      e.Handled = true;
    }

    /// <summary>
    /// Editing starts only when the caller allows it, no edit is already in progress, and the
    /// selected cell's lock state is Unlocked or Normal.
    /// </summary>
    static bool CanStartEditing(SheetViewModel model, bool startEditing)
    {
      return startEditing && model.EditingState != EditingState.Editing &&
          (model.SelectedCellPresentation.LockState == CellPresentationLockState.Unlocked
          ||
          model.SelectedCellPresentation.LockState == CellPresentationLockState.Normal);
        
    }

    /// <returns>True if we navigated to the next cell</returns>
    public bool NavigateLeft(SheetViewModel model)
    {
      // When unbound cells are editable or the sheet is hidden, the move is one step to the
      // adjacent position; otherwise it jumps to the best tabbable cell to the left.
      if (AllowEditOfUnboundCells || model.IsHidden)
        return Navigate(model, r => r.ToLeft);
      else
        return NavigateToBestLeftwardCell(model);
    }

    /// <summary>
    /// Returns false when the active range is not a SelectedRangeViewModel or no candidate exists;
    /// otherwise the result of setting the selection, with print-area limits bypassed.
    /// </summary>
    private bool NavigateToBestLeftwardCell(SheetViewModel model)
    {
      SelectedRangeViewModel activeRange = model.Selection.ActiveRange as SelectedRangeViewModel;
      if (activeRange == null)
        return false;

      IMatrixCellPresentation cell = GetBestLeftwardCellFromRange(model, activeRange.Range);
      if (cell == null)
        return false;
      else
        return SetNavigationSelection(model, cell.CellPosition, true);
    }

    /// <summary>
    /// Candidates are tabbable cells strictly left of the range's left column, nearest column
    /// first. The search rectangle spans from the leftmost candidate column to that left column,
    /// across the rows of the range's left edge, and widens by rows until a candidate's merged
    /// range meets it.
    /// </summary>
    private static IMatrixCellPresentation GetBestLeftwardCellFromRange(SheetViewModel model, MatrixRange fromRange)
    {
      List<IMatrixCellPresentation> leftCells = model.Presentation.SpreadsheetCells.Items
        .Where(c => c.CanBeTabbedInto() && c.CellPosition.Column < fromRange.LeftColCells.First().Column)
        .OrderByDescending(c => c.CellPosition.Column).ToList();

      if (!leftCells.Any())
        return null;

      // baseCol and the two base rows come from the first and last cells of the range's left
      // column, so a multi-row selection starts with a band as tall as itself.
      int baseCol = fromRange.LeftColCells.First().Column;

      int baseRow0 = fromRange.LeftColCells.First().Row;
      int baseRow1 = fromRange.LeftColCells.Last().Row;

      int leftmostColAmongTabCells = leftCells.Min(c => c.CellPosition.Column);
      int topmostRowAmongTabCells = leftCells.Min(c => c.CellPosition.Row);
      int bottommostRowAmongTabCells = leftCells.Max(c => c.CellPosition.Row);

      var range = new MatrixRange(baseRow0, leftmostColAmongTabCells, baseRow1, baseCol);
      bool expandUp = true;
      
      while (true)
      {
        // Because the list is ordered by column descending, the first hit is the hit with the
        // nearest column; cells in the same column keep their source order.
        IMatrixCellPresentation result = leftCells.FirstOrDefault(c => c.MergedRange.Intersects(range));
        if (result != null)
          return result;
        else
        {
          // Expand baseline up and down until baselines cover entire set of tab cells
          if (baseRow0 <= topmostRowAmongTabCells && baseRow1 >= bottommostRowAmongTabCells)
            break;

          // Once the band has reached the topmost candidate row it widens only downward, and once
          // it has reached the bottommost only upward.
          if (baseRow0 <= topmostRowAmongTabCells)
            expandUp = false;

          if (baseRow1 >= bottommostRowAmongTabCells)
            expandUp = true;

          if (expandUp)
            baseRow0--;
          else
            baseRow1++;

          range = new MatrixRange(baseRow0, leftmostColAmongTabCells, baseRow1, baseCol);

          // Flipping after each step alternates the direction, starting upward. Example: a band on
          // row 5 with candidates on rows 2 to 9 grows to 4..5, 4..6, 3..6, 3..7, and so on.
          expandUp = !expandUp;
        }
      }

      // Reached only when the band covers every candidate row and none intersected it.
      return null;

    }

    /// <summary>
    /// Same choice as NavigateLeft, stepping or jumping to the right.
    /// </summary>
    public bool NavigateRight(SheetViewModel model)
    {
      if (AllowEditOfUnboundCells || model.IsHidden)
        return Navigate(model, r => r.ToRight);
      else
        return NavigateToBestRightwardCell(model);
    }

    private bool NavigateToBestRightwardCell(SheetViewModel model)
    {
      SelectedRangeViewModel activeRange = model.Selection.ActiveRange as SelectedRangeViewModel;
      if (activeRange == null)
        return false;

      IMatrixCellPresentation cell = GetBestRightwardCellFromRange(model, activeRange.Range);
      if (cell == null)
        return false;
      else
        return SetNavigationSelection(model, cell.CellPosition, true);
    }

    /// <summary>
    /// Mirrors the leftward search: candidates lie strictly right of the range's right column,
    /// nearest column first, and the rectangle extends to the largest candidate column.
    /// </summary>
    private static IMatrixCellPresentation GetBestRightwardCellFromRange(SheetViewModel model, MatrixRange fromRange)
    {
      List<IMatrixCellPresentation> rightCells = model.Presentation.SpreadsheetCells.Items
        .Where(c => c.CanBeTabbedInto() && c.CellPosition.Column > fromRange.RightColCells.First().Column)
        .OrderBy(c => c.CellPosition.Column).ToList();

      if (!rightCells.Any())
        return null;

      int baseCol = fromRange.RightColCells.First().Column;

      int baseRow0 = fromRange.RightColCells.First().Row;
      int baseRow1 = fromRange.RightColCells.Last().Row;

      int bottommostColAmongTabCells = rightCells.Max(c => c.CellPosition.Column);
      int topmostRowAmongTabCells = rightCells.Min(c => c.CellPosition.Row);
      int bottommostRowAmongTabCells = rightCells.Max(c => c.CellPosition.Row);


      var range = new MatrixRange(baseRow0, baseCol, baseRow1, bottommostColAmongTabCells);
      // Starting with false makes the first widening step go downward, the reverse of the leftward
      // search.
      bool expandUp = false;
      
      while (true)
      {
        IMatrixCellPresentation result = rightCells.FirstOrDefault(c => c.MergedRange.Intersects(range));
        if (result != null)
          return result;
        else
        {
          // Expand baseline up and down until baselines cover entire set of tab cells
          if (baseRow0 <= topmostRowAmongTabCells && baseRow1 >= bottommostRowAmongTabCells)
            break;

          if (baseRow0 <= topmostRowAmongTabCells)
            expandUp = false;

          if (baseRow1 >= bottommostRowAmongTabCells)
            expandUp = true;

          if (expandUp)
            baseRow0--;
          else
            baseRow1++;

          range = new MatrixRange(baseRow0, baseCol, baseRow1, bottommostColAmongTabCells);

          expandUp = !expandUp;
        }
      }

      return null;
    }

    /// <summary>
    /// Same choice as NavigateLeft, stepping or jumping upward.
    /// </summary>
    public bool NavigateUp(SheetViewModel model)
    {
      if (AllowEditOfUnboundCells || model.IsHidden)
        return Navigate(model, r => r.Above);
      else
        return NavigateToBestUpwardCell(model);
    }

    private bool NavigateToBestUpwardCell(SheetViewModel model)
    {
      SelectedRangeViewModel activeRange = model.Selection.ActiveRange as SelectedRangeViewModel;
      if (activeRange == null)
        return false;

      IMatrixCellPresentation cell = GetBestUpwardCellFromRange(model, activeRange.Range);
      if (cell == null)
        return false;
      else
        return SetNavigationSelection(model, cell.CellPosition, true);
    }

    /// <summary>
    /// Candidates are tabbable cells on rows strictly above the range's top row, nearest row first;
    /// columns come from the first and last cells of that top row.
    /// </summary>
    private static IMatrixCellPresentation GetBestUpwardCellFromRange(SheetViewModel model, MatrixRange fromRange)
    {
      List<IMatrixCellPresentation> upCells = model.Presentation.SpreadsheetCells.Items
        .Where(c => c.CanBeTabbedInto() && c.CellPosition.Row < fromRange.TopRowCells.First().Row)
        .OrderByDescending(c => c.CellPosition.Row).ToList();

      if (!upCells.Any())
        return null;

      int baseRow = fromRange.TopRowCells.First().Row;

      int baseCol0 = fromRange.TopRowCells.First().Column;
      int baseCol1 = fromRange.TopRowCells.Last().Column;

      int bottomRowAmongTabCells = upCells.Min(c => c.CellPosition.Row);
      int leftmostColAmongTabCells = upCells.Min(c => c.CellPosition.Column);
      int rightmostColAmongTabCells = upCells.Max(c => c.CellPosition.Column);


      // The first rectangle spans from the smallest candidate row down to the range's top row,
      // across the top row's columns.
      var range = new MatrixRange(bottomRowAmongTabCells, baseCol0, baseRow, baseCol1);
      bool expandLeft = true;
      
      while (true)
      {
        IMatrixCellPresentation result = upCells.FirstOrDefault(c => c.MergedRange.Intersects(range));
        if (result != null)
          return result;
        else
        {
          // Expand baseline left and right until baselines cover entire set of tab cells
          if (baseCol1 <= leftmostColAmongTabCells && baseCol0 >= rightmostColAmongTabCells)
            break;

          if (baseCol1 <= leftmostColAmongTabCells)
            expandLeft = false;

          if (baseCol0 >= rightmostColAmongTabCells)
            expandLeft = true;

          if (expandLeft)
            baseCol1--;
          else
            baseCol0++;

          range = new MatrixRange(baseRow, baseCol0, bottomRowAmongTabCells, baseCol1);
          expandLeft = !expandLeft;
        }
      }

      return null;
    }

    /// <summary>
    /// Same choice as NavigateLeft, stepping or jumping downward.
    /// </summary>
    public bool NavigateDown(SheetViewModel model)
    {
      if (AllowEditOfUnboundCells || model.IsHidden)
        return Navigate(model, r => r.Below);
      else
        return NavigateToBestDownwardCell(model);
    }

    private bool NavigateToBestDownwardCell(SheetViewModel model)
    {
      SelectedRangeViewModel activeRange = model.Selection.ActiveRange as SelectedRangeViewModel;
      if (activeRange == null)
        return false;

      IMatrixCellPresentation cell = GetBestDownwardCellFromRange(model, activeRange.Range);
      if (cell == null)
        return false;
      else
        return SetNavigationSelection(model, cell.CellPosition, true);
    }

    /// <summary>
    /// Candidates are tabbable cells on rows strictly below the range's bottom row, nearest row
    /// first; the first rectangle spans from that bottom row to the largest candidate row across
    /// the bottom row's columns.
    /// </summary>
    private static IMatrixCellPresentation GetBestDownwardCellFromRange(SheetViewModel model, MatrixRange fromRange)
    {
      List<IMatrixCellPresentation> downCells = model.Presentation.SpreadsheetCells.Items
        .Where(c => c.CanBeTabbedInto() && c.CellPosition.Row > fromRange.BottomRowCells.First().Row)
        .OrderBy(c => c.CellPosition.Row).ToList();

      if (!downCells.Any())
        return null;

      int baseRow = fromRange.BottomRowCells.First().Row;

      int baseCol0 = fromRange.BottomRowCells.First().Column;
      int baseCol1 = fromRange.BottomRowCells.Last().Column;

      int bottommostRowAmongTabCells = downCells.Max(c => c.CellPosition.Row);
      int leftmostColAmongTabCells = downCells.Min(c => c.CellPosition.Column);
      int rightmostColAmongTabCells = downCells.Max(c => c.CellPosition.Column);

      var range = new MatrixRange(baseRow, baseCol0, bottommostRowAmongTabCells, baseCol1);
      bool expandLeft = false;

      while (true)
      {
        IMatrixCellPresentation result = downCells.FirstOrDefault(c => c.MergedRange.Intersects(range));
        if (result != null)
          return result;
        else
        {
          // Expand baseline left and right until baselines cover entire set of tab cells
          if (baseCol1 <= leftmostColAmongTabCells && baseCol0 >= rightmostColAmongTabCells)
            break;

          if (baseCol1 <= leftmostColAmongTabCells)
            expandLeft = false;

          if (baseCol0 >= rightmostColAmongTabCells)
            expandLeft = true;

          if (expandLeft)
            baseCol1--;
          else
            baseCol0++;

          range = new MatrixRange(baseRow, baseCol0, bottommostRowAmongTabCells, baseCol1);

          expandLeft = !expandLeft;
        }
      }

      return null;
    }

    /// <summary>
    /// The picker reads the neighbouring position from the active range; print areas still apply
    /// here because navigation outside them is not allowed.
    /// </summary>
    private bool Navigate(SheetViewModel model, Func<SelectedRangeViewModel, MatrixPos> newPosPicker)
    {
      SelectedRangeViewModel activeRange = model.Selection.ActiveRange as SelectedRangeViewModel;
      if (activeRange == null)
        return false;

      // Get new position
      MatrixPos newPos = newPosPicker(activeRange);
      return SetNavigationSelection(model, newPos, false);
    }

    /// <summary>
    /// Shift is compared exactly, so any other modifier combination moves forward.
    /// </summary>
    public override bool NavigateTab(SheetViewModel model)
    {
      // A hidden sheet ignores tab order and steps left or right.
      if (model.IsHidden)
        if (Keyboard.Modifiers == ModifierKeys.Shift)
          return NavigateLeft(model);
        else
          return NavigateRight(model);

      bool result = false;
      // If the tab-order move fails (no ordered cells, no matrix cell selected, or the target
      // rejected), directional navigation is tried instead.
      if (Keyboard.Modifiers == ModifierKeys.Shift)
      {
        if (NavigateTabBackward(model))
          result = true;
        else
          return NavigateLeft(model);
      }
      else
      {
        if (NavigateTabForward(model))
          result = true;
        else
          return NavigateRight(model);
      }

      return result;
    }
    
    /// <summary>
    /// Returning false on an empty order lets NavigateTab fall back to NavigateRight.
    /// </summary>
    public bool NavigateTabForward(SheetViewModel model)
    {
      List<IMatrixCellPresentation> orderedTabItems = GetOrderedCells(model, false);
      if (orderedTabItems.Count == 0)
        return false;

      return NavigateOrderedList(model, orderedTabItems);
    }

    public bool NavigateTabBackward(SheetViewModel model)
    {
      List<IMatrixCellPresentation> orderedTabItems = GetOrderedCells(model, true);
      if (orderedTabItems.Count == 0)
        return false;

      return NavigateOrderedList(model, orderedTabItems);
    }

    /// <summary>
    /// The sheet's TabOrder picks one of the three orderings; backward navigation reverses the same
    /// list, so it wraps from the first cell to the last.
    /// </summary>
    protected static List<IMatrixCellPresentation> GetOrderedCells(SheetViewModel model, bool reverse)
    {
      IEnumerable<IMatrixCellPresentation> cells = model.Presentation.SpreadsheetCells.Items;
      IEnumerable<IMatrixCellPresentation> list;

      switch (model.Presentation.TabOrder)
      {
        case TabOrder.LeftToRight:
          list = _leftToRightTabOrder(cells);
          break;

        case TabOrder.TopToBottom:
          list = _topToBottomTabOrder(cells);
          break;

        case TabOrder.Explicit:
          list = _explicitTabOrder(cells);
          break;
        default:
          // Any TabOrder value other than the three handled ones throws.
          throw new ArgumentException("Invalid TabOrder");
      }

      if (!reverse)
        return list.ToList<IMatrixCellPresentation>();
      else
        return list.Reverse<IMatrixCellPresentation>().ToList<IMatrixCellPresentation>();
    }

    /// <summary>
    /// Only cells with a positive TabOrder take part; equal TabOrder values are ordered by column,
    /// then row.
    /// </summary>
    protected static readonly Func<IEnumerable<IMatrixCellPresentation>, IEnumerable<IMatrixCellPresentation>> _explicitTabOrder =
      cells =>
        cells.Where(c => c.TabOrder > 0 && c.CanBeTabbedInto())
          .OrderBy(c => c.TabOrder).ThenBy(c => c.CellPosition.Column).ThenBy(c => c.CellPosition.Row);

    /// <summary>
    /// Row-major order. Example: cells (1,1), (2,1), (1,2) come out as (1,1), (1,2), (2,1).
    /// </summary>
    protected static readonly Func<IEnumerable<IMatrixCellPresentation>, IEnumerable<IMatrixCellPresentation>> _leftToRightTabOrder =
      cells =>
        cells.Where(c => c.CanBeTabbedInto()).OrderBy(c => c.CellPosition.Row).ThenBy(c => c.CellPosition.Column);

    /// <summary>
    /// Column-major order: the same cells come out as (1,1), (2,1), (1,2).
    /// </summary>
    protected static readonly Func<IEnumerable<IMatrixCellPresentation>, IEnumerable<IMatrixCellPresentation>> _topToBottomTabOrder =
      cells =>
        cells.Where(c => c.CanBeTabbedInto()).OrderBy(c => c.CellPosition.Column).ThenBy(c => c.CellPosition.Row);

    /// <summary>
    /// Moves to the entry after the selected cell; the list's direction decides whether that is
    /// forward or backward.
    /// </summary>
    protected bool NavigateOrderedList(SheetViewModel model, List<IMatrixCellPresentation> orderedTabItems)
    {
      IMatrixCellPresentation selectedCell = model.SelectedCellPresentation as IMatrixCellPresentation;

      if (selectedCell == null)
        return false;

      // If there are no non-empty cells, do nothing
      if (orderedTabItems.Count == 0)
        return false;

      // If the selected cell is not in the list, IndexOf gives -1, so the first entry is chosen.
      int newIndex = orderedTabItems.IndexOf(selectedCell) + 1;
      // If executing CTRL+E (Tab Over) on the last cell in the sheet
      // newIndex will be equal to the number of non empty cells, and we
      // would get an Index Out of Range exception below.
      // For now we cycle back to the first cell
      // if there is no next element.  Perhaps we should make this behavior
      // configurable.
      if (newIndex == orderedTabItems.Count)
        newIndex = 0;

      return SetNavigationSelection(model, orderedTabItems[newIndex].CellPosition, true);
    }

    /// <summary>
    /// Positions outside the sheet's cell range are rejected before anything else changes.
    /// </summary>
    protected bool SetNavigationSelection(SheetViewModel model, MatrixPos pos, bool allowNavigationOutsideOfPrintArea, bool startEdit = true)
    {
      // If the new position is out of bounds, return
      if (!model.Presentation.SpreadsheetCells.Range.Contains(pos))
        return false;

      // Merged cells check
      bool isMerged;
      // The target is widened to its merged range so a merged block is selected and checked as a
      // whole.
      MatrixRange newRange = model.SheetLayout.GetMergedRange(pos, out isMerged);

      // Unless one of the bypasses holds, the whole merged range must lie inside a single print
      // area.
      bool accept = allowNavigationOutsideOfPrintArea || AllowSelectionOfUnboundCells ||
                    model.IsHidden ||
                    model.Presentation.PrintAreas.Items.Any(p => p.PrintArea.Contains(newRange));

      if (!accept)
        return false;

      // Set selection
      if (!model.Selection.SetSelection(newRange))
        return false;

      // Ensure view
      model.ScrollIntoView(newRange.Cell1);

      // Activate active view, if one exists
      if (startEdit && CanStartEditingAfterNavigate(model))
      {
        // A selection that succeeds returns true even when editing does not begin.
        model.BeginEdit(false);
      }
      return true;
    }

    /// <summary>
    /// Stricter than CanStartEditing: only Unlocked cells qualify, never Normal ones, and never on
    /// a hidden sheet; subclasses may override.
    /// </summary>
    protected virtual bool CanStartEditingAfterNavigate(SheetViewModel model)
    {
      return model.SelectedCellPresentation.LockState == CellPresentationLockState.Unlocked &&
             !model.IsHidden;
    }
  }
}

using System;
using System.Linq;
using System.IO;
using System.Windows.Input;
using Sollavo.Runtime.Structure.Forms.Client.ActiveAdaptor;
using Sollavo.Runtime.UI.Views.Controls;
using Sollavo.Core.Matrix;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Values.Proxy;
using Sollavo.Runtime.UI.ViewModel.Sheet;
using Sollavo.Runtime.UI.ViewModel.Sheet.Elements;
using Xunit;

namespace SollavoRuntime.Forms.Tests
{
    // The navigation and edit-commit rules of 012's sheet view model: the tab and direction
    // navigators over the cell elements the element factory makes from a sheet's layout, and the
    // cell editor's commit and cancel through the view model over a loaded formset.
    public sealed class SheetRulesTests : IDisposable
    {
        readonly string _folder = Path.Combine(Path.GetTempPath(), "rules-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_folder)) Directory.Delete(_folder, true);
        }

        static void Type(SheetViewModel view, string cell, string text)
        {
            view.SetCell(cell);
            Assert.True(view.BeginEdit(false));
            foreach (var c in text) view.ActiveEditControl.SendChar(c);
        }

        [Fact]
        public void EditCommit_StoresTheNumberTyped_CancelKeepsTheValue_EmptyDropsAFormula()
        {
            FormsetAdapter formset;
            var view = SheetDriveTests.View(_folder, out formset);

            // The default validator reads an entry as the runtime reads a user's entry: a number,
            // else the text as typed.
            Type(view, "B1", "12 Main St");
            Assert.True(view.CommitEdit());
            Assert.Equal("12 Main St", formset.GetCell("[SCHA]Page1!B1").Value.AsString);
            Type(view, "B1", "1500");
            Assert.True(view.CommitEdit());
            Assert.Equal("Int32:1500", RuntimeValueProxy<CalcValue>.Proxy.ToDebugString(formset.GetCell("[SCHA]Page1!B1").Value.RawValue));
            Assert.Equal(EditingState.None, view.EditingState);

            // Cancel reloads the editor from the cell, which keeps its value.
            Type(view, "B1", "77");
            var editor = (RichEditViewModel)view.ActiveEditControl;
            view.CancelEdit();
            Assert.Equal("Int32:1500", RuntimeValueProxy<CalcValue>.Proxy.ToDebugString(formset.GetCell("[SCHA]Page1!B1").Value.RawValue));
            Assert.Equal("1500", editor.Text);

            // An empty entry on a calculated cell drops its formula and leaves it empty.
            Type(view, "B2", "x");
            ((RichEditViewModel)view.ActiveEditControl).Text = string.Empty;
            Assert.True(view.CommitEdit());
            Assert.Equal(string.Empty, formset.GetCell("[SCHA]Page1!B2").Formula);
            Assert.True(formset.GetCell("[SCHA]Page1!B2").Value.IsEmpty);
        }

        // LayoutTests' sheet (rows 24 pixels high, row 3 hidden, columns 48 pixels wide); each named
        // cell has text and the given tab order ("A1:2" = cell A1, tab order 2).
        static CellElementBase[] Elements(params string[] cells)
        {
            var sheet = LayoutTests.Sheet(cells.Select(c => c.Split(':')[0]).ToArray());
            foreach (var parts in cells.Select(c => c.Split(':')))
                sheet.SpreadsheetCells.GetOrCreateItem(new MatrixPos(parts[0])).TabOrder = int.Parse(parts[1]);
            var layout = LayoutTests.Layout(sheet, 360, 360);
            var factory = new DefaultSheetViewModelServices().GetViewModelElementFactory();
            return layout.VisibleCells.Where(c => c.FormattedText != null).Select(c =>
            {
                var element = factory.CreateCellElement(null, c);
                element.Left = c.ScreenLocation.Left;
                element.Top = c.ScreenLocation.Top;
                return element;
            }).ToArray();
        }

        static string Name(SheetViewModelElement element)
        {
            return ((CellElementBase)element).CellPresentation.GetFormattedText(false).Text;
        }

        static CellElementBase Cell(CellElementBase[] elements, string name)
        {
            return elements.Single(e => Name(e) == name);
        }

        [Fact]
        public void TabNavigation_FollowsTabOrder_SkipsOrderZero_AndStopsAtTheEnds()
        {
            var elements = Elements("A1:2", "B1:1", "A2:0", "B2:3");
            var services = new DefaultSheetViewModelServices().GetNavigationServices();
            services.Initialize(elements);
            var tab = services.GetNavigator(NavigatorType.Tab);
            Func<string, FocusNavigationDirection, string> go = (from, direction) =>
                Name(tab.NavigateToElement(from == null ? null : Cell(elements, from), direction));

            // No active cell: Next starts at the first in tab order, Previous at the last.
            Assert.Equal("B1", go(null, FocusNavigationDirection.Next));
            Assert.Equal("B2", go(null, FocusNavigationDirection.Previous));
            Assert.Equal("A1", go("B1", FocusNavigationDirection.Next));
            Assert.Equal("B1", go("A1", FocusNavigationDirection.Previous));
            // The ends clamp instead of wrapping.
            Assert.Equal("B2", go("B2", FocusNavigationDirection.Next));
            Assert.Equal("B1", go("B1", FocusNavigationDirection.Previous));
            Assert.Equal("B1", go("B2", FocusNavigationDirection.First));
            Assert.Equal("B2", go("B1", FocusNavigationDirection.Last));
            // A cell out of the tab order (tab order 0) stays where it is.
            Assert.Equal("A2", go("A2", FocusNavigationDirection.Next));

            // A direction the tab navigator has no rule for throws.
            Assert.Throws<NotSupportedException>(() => go("A1", FocusNavigationDirection.Up));
            Assert.Throws<Exception>(() => go(null, FocusNavigationDirection.Up));
        }

        [Fact]
        public void TabCommand_CommitsTheOpenEntry_AndOpensTheNextCellInTabOrder()
        {
            FormsetAdapter formset;
            var view = SheetDriveTests.View(_folder, out formset);
            // The commands take the active cell's element (the view binds it).
            Func<SheetViewModelElement> active = () => SheetDriveTests.Cell(view, view.ActiveViewPosition.PresentationModelPosition);

            Type(view, "B1", "40");
            view.ExecuteCommand(SheetViewModelCommands.NextCellInTabOrder, active());

            Assert.Equal(40, formset.GetCell("[SCHA]Page1!B1").Value.AsDouble);
            Assert.Equal(80, formset.GetCell("[SCHA]Page1!B2").Value.AsDouble);
            Assert.Equal(new MatrixPos("B3"), view.ActiveViewPosition.PresentationModelPosition);
            Assert.Equal(EditingState.Editing, view.EditingState);
            view.ExecuteCommand(SheetViewModelCommands.PrevCellInTabOrder, active());
            Assert.Equal(new MatrixPos("B1"), view.ActiveViewPosition.PresentationModelPosition);
        }

        [Fact]
        public void DirectionNavigation_MovesByRowAndColumn_WrapsRows_AndSkipsHiddenRows()
        {
            // Row 3 is hidden: its B3 is not shown, row 4 lies right under row 2.
            var elements = Elements("A1:1", "B1:1", "A2:1", "B2:1", "B3:1", "C4:1");
            var nav = new DirectionBasedElementNavigator(elements);
            Func<string, FocusNavigationDirection, string> go = (from, direction) =>
                Name(nav.NavigateToElement(Cell(elements, from), direction));

            Assert.Equal("B1", go("A1", FocusNavigationDirection.Right));
            Assert.Equal("B2", go("B1", FocusNavigationDirection.Down));
            // Left at a row's start wraps to the end of the row above, Right at its end to the
            // start of the next row (past the hidden row).
            Assert.Equal("B1", go("A2", FocusNavigationDirection.Left));
            Assert.Equal("C4", go("B2", FocusNavigationDirection.Right));
            // With no cell at the same column, Up and Down take the nearest one beside it.
            Assert.Equal("B2", go("C4", FocusNavigationDirection.Up));
            Assert.Equal("C4", go("A2", FocusNavigationDirection.Down));
            // Edges: Left/Right stay put at the sheet's first/last cell, Up/Down go to it.
            Assert.Equal("A1", go("A1", FocusNavigationDirection.Left));
            Assert.Equal("C4", go("C4", FocusNavigationDirection.Right));
            Assert.Equal("A1", go("B1", FocusNavigationDirection.Up));
            Assert.Equal("C4", go("C4", FocusNavigationDirection.Down));
        }
    }
}

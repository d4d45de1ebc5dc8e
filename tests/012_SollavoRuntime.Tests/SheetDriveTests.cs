/*
 * Builds a loaded formset and a sheet view over it, then drives the view the way a user would.
 * View stores static calcs and a presentation in a directory master, creates formset data that
 * points at that master, activates it through FormsetAdapter, and wraps its only sheet in a
 * SheetViewModel. The view's services come from EditingServices, whose factory gives each cell a
 * RichEditViewModel editor. The tests type into that editor, commit, run the tab command, scroll,
 * and check the shown values. SheetRulesTests reuses View and Cell, and each test instance gets
 * its own folder, which Dispose deletes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ActiveFormsEngine;
using Sollavo.Core.Collections;
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime;
using Sollavo.Runtime.Calculation.Formulas.Static;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Forms.Functions;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Presentation.Layout;
using Sollavo.Runtime.Presentation.Standard;
using Sollavo.Runtime.Structure.Forms.Client;
using Sollavo.Runtime.Structure.Forms.Client.ActiveAdaptor;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Data.Standard;
using Sollavo.Runtime.Structure.Forms.Masters;
using Sollavo.Runtime.Structure.Forms.Masters.Storage;
using Sollavo.Runtime.UI.ViewModel;
using Sollavo.Runtime.UI.ViewModel.Sheet;
using Sollavo.Runtime.UI.ViewModel.Sheet.Elements;
using Sollavo.Runtime.UI.Views.Controls;
using Xunit;

namespace SollavoRuntime.Forms.Tests
{
    // The job of 012's sheet view model (the SheetDrive host command): a sheet view over a loaded
    // formset takes an entry through its cell editor, shows the recalculated cells, and moves to
    // the next cell by the tab order command.
    public sealed class SheetDriveTests : IDisposable
    {
        /// <summary>
        /// One library feeds both the master repository and ActiveFormsetFactory, so loading the
        /// masters and calculating the formset resolve functions from the same place.
        /// </summary>
        static readonly LightFunctionLibrary<CalcValue> Library = new LightFunctionLibrary<CalcValue>();
        /// <summary>
        /// xUnit creates a new instance for each test, so every test writes its masters to a
        /// separate folder.
        /// </summary>
        readonly string _folder = Path.Combine(Path.GetTempPath(), "drive-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // The existence check covers a test that failed before View created the folder, and
            // the recursive delete removes the stored masters.
            if (Directory.Exists(_folder)) Directory.Delete(_folder, true);
        }

        [Fact]
        public void SheetView_EntryRecalculatesTheShownCells_TabMovesToTheNextCellInTabOrder()
        {
            var view = View(_folder, out _);
            // Activating puts the cursor on the lowest nonzero tab order cell (B1) and opens its
            // editor, as the next two asserts check.
            view.Activate();
            Func<string, string> shown = pos => Cell(view, new MatrixPos(pos)).DisplayValue;
            Assert.Equal(new MatrixPos("B1"), view.ActiveViewPosition.PresentationModelPosition);
            Assert.Equal(EditingState.Editing, view.EditingState);
            // B2 starts at 18400 because its formula doubles the stored MedicalExpenses of 9200.
            Assert.Equal("18400", shown("B2"));

            // The characters go through the editor one at a time, and CommitEdit writes 9500 to
            // B1, which recalculates B2 to 19000.
            foreach (var c in "9500") view.ActiveEditControl.SendChar(c);
            Assert.True(view.CommitEdit());
            Assert.Equal("9500", shown("B1"));
            Assert.Equal("19000", shown("B2"));

            // The command takes B1's element as its parameter. It lands on B3 (tab order 2)
            // because B2 has tab order 0, and the new editor is empty because B3 holds no value.
            view.ExecuteCommand(SheetViewModelCommands.NextCellInTabOrder, Cell(view, new MatrixPos("B1")));
            Assert.Equal(new MatrixPos("B3"), view.ActiveViewPosition.PresentationModelPosition);
            Assert.Equal(new MatrixPos("B3").AsRange(), ((SelectedRangeViewModel)view.Selection.ActiveRange).Range);
            Assert.Equal(EditingState.Editing, view.EditingState);
            Assert.Equal("", ((RichEditViewModel)view.ActiveEditControl).Text);
        }

        [Fact]
        public void Scrolling_LeavesTheZoomAsItWas()
        {
            var view = View(_folder, out _);
            view.Activate();
            var zoom = view.ZoomScrollBar.Value;
            var scale = view.ViewportMapping.GetHorizontalScale();

            // The scroll goes halfway down and back, and the zoom value and the horizontal scale
            // at 96 dpi must come out as they were captured.
            view.VerticalScrollBar.Value = 0.5;
            view.VerticalScrollBar.Value = 0;

            Assert.Equal(zoom, view.ZoomScrollBar.Value);
            Assert.Equal(scale.ScaleFactor(96), view.ViewportMapping.GetHorizontalScale().ScaleFactor(96));
        }

        // The row and column headers follow the visible rows and columns this way on each refresh.
        [Fact]
        public void OrderedList_Updated_DropsTheItemsGoneFromTheSourceWhereverTheyStand()
        {
            var headers = new List<int> { 1, 2, 3, 4 };
            // The comparer matches destination and source items, the second delegate builds a new
            // item and the third updates a matched one (a no-op for ints). Entry 2 is missing from
            // the source, so it is removed from the middle of the list.
            headers.UpdateOrderedList(new List<int> { 1, 3, 4 }, (d, s) => d.CompareTo(s), s => s, (d, s) => { });
            Assert.Equal(new[] { 1, 3, 4 }, headers);
        }

        // Schedule A's Page1 as the program shows it: B1 (MedicalExpenses, 9200) and B3 take
        // entries (tab order 1 and 2), B2 = MedicalExpenses*2; the sheet view over the loaded
        // formset with the default services and the RichEditViewModel cell editor (as the
        // SheetDrive host command makes it).
        internal static SheetViewModel View(string folder, out FormsetAdapter formset)
        {
            ModuleInitializer.Run();
            var masters = FormMasterRepositoryFactory.CreateWithDirectoryMasters(Directory.CreateDirectory(folder), Library, null);
            var id = FormMasterId.Create(2025, "SCHA", 0, 1);
            // B1 and B3 are bound to named values, and B2 gets a formula over MedicalExpenses. The
            // same id keys the master and later becomes the form's MasterId.
            var calcs = MastersTests.Calcs(id, "B1 MedicalExpenses", "B2 Double =MedicalExpenses*2", "B3 DentalExpenses");
            var presentation = new StandardFormPresentationFactory().Create("SCHA");
            // Each entry is "position tabOrder". Only cells with a nonzero tab order are unlocked,
            // so B2 (order 0) stays Normal and is not reached by tabbing.
            foreach (var entry in new[] { "B1 1", "B2 0", "B3 2" }.Select(e => e.Split(' ')))
            {
                var cell = presentation.GetSheet("Page1", true).SpreadsheetCells.GetOrCreateItem(new MatrixPos(entry[0]));
                cell.SetCellFormat(presentation.DefaultCellFormat);
                // The binding points the presentation cell at the matrix cell with the same
                // position on the current form's Page1.
                cell.BoundCellId = StaticModelReferenceCreator.ToStaticModelId(FormsetUniformId.CurrentForm.CreateChildId(FormsetUniformIdAxis.Sheet, "Page1")
                    .CreateChildId(FormsetUniformIdAxis.MatrixCell, new MatrixPos(entry[0])), FormsetUniformId.CurrentForm);
                cell.TabOrder = int.Parse(entry[1]);
                cell.LockState = cell.TabOrder > 0 ? CellPresentationLockState.Unlocked : CellPresentationLockState.Normal;
            }
            var master = masters.Masters.GetOrCreateItem(id, out _);
            master.SaveStaticCalcs(calcs);
            // The view later reads the presentation back with LoadFormPresentation, so it shows
            // what was stored and not this in-memory object.
            master.SaveFormPresentation(presentation);
            var data = new FormsetDataFactory().Create(FormsetId.New().ToString());
            var form = data.Forms.GetItem(FormKey.Create("SCHA", 1), true);
            form.MasterId = id;
            // The form key and MasterId tie this data to the master just saved, and 9200 is the
            // MedicalExpenses value that B1 shows.
            form.Cells.GetItem("MedicalExpenses", true).Value = CalcValue.Create(9200.0);
            var active = new ActiveFormsetFactory(masters, Library).Create(FormsetId.Parse(data.Id));
            // The active formset reads the stored masters, and the data is loaded into it only
            // after creation.
            active.InitializeFormsetData(data);
            formset = new FormsetAdapter(active);
            // Single throws unless the formset holds exactly one form with exactly one sheet.
            var sheet = formset.Forms.Single().Sheets.Single();
            var view = new SheetViewModel(new PageViewInfo(), sheet, master.LoadFormPresentation().GetSheet("Page1", false),
                new CalcModelAdaptor(sheet), new EditingServices(), null, SheetSectionCursorProvider.Create());
            view.IsVisible = true;
            return view;
        }

        // The cell element at POS: what the sheet shows, and what the view's commands take.
        internal static CellElement Cell(SheetViewModel view, MatrixPos pos)
        {
            // This throws if no element, or more than one, sits at POS. The cast assumes every
            // cell element's presentation is a matrix cell.
            return view.Cells.Single(c => ((IMatrixCellPresentation)c.CellPresentation).CellPosition == pos);
        }

        // The program's services: the defaults, with the RichEditViewModel cell editor.
        sealed class EditingServices : DefaultSheetViewModelServices
        {
            public override IViewModelElementFactory GetViewModelElementFactory()
            {
                return new EditingFactory();
            }
        }

        sealed class EditingFactory : DefaultViewModelElementFactory, IViewModelElementFactory
        {
            /// <summary>
            /// `new` only hides the base method, but the class re-declares
            /// IViewModelElementFactory, so calls made through the interface reach this method and
            /// get the RichEditViewModel editor.
            /// </summary>
            public new IEditControlView CreateCellEditControl(SheetViewModel viewModel, ICellBase element, ICellPresentation cellPresentation, ISheetViewModelServices services, bool isSubCellElement)
            {
                return new RichEditViewModel(viewModel, services) { CellPresentation = cellPresentation, Cell = element, IsSubCellElement = isSubCellElement };
            }
        }

        /// <summary>
        /// Fixed view info marks the view as a page, and each instance gets a fresh Id.
        /// </summary>
        sealed class PageViewInfo : ISheetViewInfo
        {
            public Guid Id { get; } = Guid.NewGuid();
            public string DisplayName => "Page1";
            public SheetViewInfoFlags Flags => SheetViewInfoFlags.Page;
            public int SortOrder => 0;
            public string Group => string.Empty;
        }
    }
}

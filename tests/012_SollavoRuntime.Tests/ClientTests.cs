/*
 * Tests the client facade over an active formset. Each test builds a Schedule A master in a
 * temporary folder, stores a formset with entered values under a password, loads it through the
 * engine and wraps it in FormsetAdapter. It then checks reads, writes, recalculation, names,
 * formulas, notifications and removal. The constructor and Dispose bracket every test, so each
 * test gets its own folder, master repository and store, and these are deleted afterwards. Every
 * expected number follows from the entered 9200 and 80000 passing through the B3 and B4 formulas.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ActiveFormsEngine;
using Sollavo.Core.Collections;
using Sollavo.Core.Matrix;
using Sollavo.Core.Storage.FileSystem;
using Sollavo.Core.Values;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime;
using Sollavo.Runtime.Forms.Functions;
using Sollavo.Runtime.Structure.Forms.Active;
using Sollavo.Runtime.Structure.Forms.Client;
using Sollavo.Runtime.Structure.Forms.Client.ActiveAdaptor;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Data.Standard;
using Sollavo.Runtime.Structure.Forms.Masters;
using Sollavo.Runtime.Structure.Forms.Masters.Storage;
using Sollavo.Runtime.Structure.Forms.StoredFormset.Storage;
using Sollavo.Runtime.Values;
using Xunit;

namespace SollavoRuntime.Forms.Tests
{
    public sealed class ClientTests : IDisposable
    {
        /// <summary>
        /// One function library is shared by the masters repository and the engine, so the master's
        /// formulas are parsed and evaluated against the same functions.
        /// </summary>
        static readonly LightFunctionLibrary<CalcValue> Library = new LightFunctionLibrary<CalcValue>();

        /// <summary>
        /// The Guid in "N" format gives each test instance its own folder, so stored masters and
        /// formsets never leak between tests.
        /// </summary>
        readonly string _folder = Path.Combine(Path.GetTempPath(), "client-" + Guid.NewGuid().ToString("N"));
        readonly IFormMasterRepository _masters;
        readonly StoredFormsetRepositoryContainer _store;
        readonly ActiveFormsetFactory _engine;

        /// <summary>
        /// Schedule A's master: B1 and B2 are entered (bound to the form's data cells
        /// MedicalExpenses and AGI, no formula), B3 and B4 calculate from them and each other by
        /// name; the engine over it, and a store for the formsets. The program runs the forms
        /// runtime's initializer first.
        /// </summary>
        public ClientTests()
        {
            ModuleInitializer.Run();
            _masters = FormMasterRepositoryFactory.CreateWithDirectoryMasters(Directory.CreateDirectory(Path.Combine(_folder, "masters")), Library, null);
            // The last argument is the master's version, here 1; the resolver test in MastersTests
            // reads it back as Id.Version.
            var id = FormMasterId.Create(2025, "SCHA", 0, 1);
            _masters.Masters.GetOrCreateItem(id, out _).SaveStaticCalcs(MastersTests.Calcs(id, "B1 MedicalExpenses", "B2 AGI",
                "B3 Floor =ROUND(AGI*0.075,0)", "B4 Deductible =IF(MedicalExpenses>Floor,MedicalExpenses-Floor,0)"));
            _engine = new ActiveFormsetFactory(_masters, Library);
            _store = BackupTests.Open(Path.Combine(_folder, "store"), new FileBasedContainerBuilder());
        }

        public void Dispose()
        {
            // The store and the repository are disposed before the folder is deleted, because both
            // work over files inside it.
            _store.Dispose();
            _masters.Dispose();
            if (Directory.Exists(_folder)) Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Stores a formset with a Schedule A form (MedicalExpenses=9200 and AGI=80000 entered, and
        /// a second sheet) under a password, and loads it as the program does: FormsetLoader over
        /// the engine, which reads it through the salt and hash its descriptor keeps.
        /// </summary>
        IActiveFormset Load()
        {
            var id = FormsetId.New();
            var data = new FormsetDataFactory().Create(id.ToString());
            // The true flag makes the form when it is missing; the sheet tests rely on the same
            // flag to make sheets.
            var form = data.Forms.GetItem(FormKey.Create("SCHA", 1), true);
            // The form names its master by year and name only, without the version the stored
            // master carries.
            form.MasterId = FormMasterId.Create(2025, "SCHA");
            // These data cell names match the binding names of B1 and B2 in the master, which is
            // how the entered values reach Page1!B1 and B2.
            form.Cells.GetItem("MedicalExpenses", true).Value = CalcValue.Create(9200.0);
            form.Cells.GetItem("AGI", true).Value = CalcValue.Create(80000.0);
            // Page2 is made empty so the tests have a second sheet for adapters and cross-sheet
            // formulas.
            form.Sheets.GetItem("Page2", true);
            _store.Save(new PersistableFormsetData(id, data));
            var descriptor = _store.GetDescriptorById(id);
            descriptor.SetPassword(null, "s3cret");
            _store.UpdateFormsetDescriptor(descriptor);
            return new FormsetLoader(_engine).Load(_store.StoredFormsets.GetItem(id));
        }

        /// <summary>
        /// The loaded formset wrapped in the client facade.
        /// </summary>
        FormsetAdapter Open()
        {
            return new FormsetAdapter(Load());
        }

        /// <summary>
        /// Reads the cell's current value as a double for the assertions.
        /// </summary>
        static double Number(ICell cell)
        {
            return cell.Value.AsDouble;
        }

        [Fact]
        public void OpenedFormset_EnteredCellSet_RecalculatesTheCellsReadingIt()
        {
            var formset = Open();
            var deductible = formset.GetCell("[SCHA]Page1!B4");
            // Floor = ROUND(80000*0.075,0) = 6000, and since 9200 > 6000 the Deductible is
            // 9200-6000 = 3200.
            Assert.Equal(6000, Number(formset.GetCell("[SCHA]Page1!B3")));
            Assert.Equal(3200, Number(deductible));
            // The formula reads back without its leading "=".
            Assert.Equal("IF(MedicalExpenses>Floor,MedicalExpenses-Floor,0)", deductible.Formula);

            // Entering 12000 makes Deductible 12000-6000 = 6000, while Floor stays 6000 because
            // AGI is unchanged.
            formset.GetCell("[SCHA]Page1!B1").Value = 12000;

            Assert.Equal(6000, Number(formset.GetCell("[SCHA]Page1!B4")));
            // The entry also reaches the formset's data under the binding name MedicalExpenses,
            // not only the active cell, and it marks the formset Modified.
            Assert.Equal(12000, RuntimeValue.FromRawValue(formset.GetPeristableData().Data.Forms.Items.Single().Cells.GetItem("MedicalExpenses").Value).AsDouble);
            Assert.True(formset.Modified);
        }

        [Fact]
        public void DuplicatedFormset_HoldsTheEntriesTheRecalculatedCellsTheirFormulasAndTheData()
        {
            var source = Load();
            var host = new ActiveFormsetHost(_engine);

            // The duplicator registers the copy in the host under the source formset's name, which
            // the next assertion checks.
            var copy = new ActiveFormsetDuplicator().DuplicateFormset(source, host);

            Assert.Same(copy, host.Formsets.GetItem(source.Name));
            var cells = copy.Forms.GetItem(FormKey.Create("SCHA", 1)).Sheets.GetItem("Page1").SpreadsheetCells;
            // The copy keeps B1's entered value, B4's result of 3200, B3's formula text and the
            // AGI entry in its data.
            Assert.Equal(9200, cells.GetItem(new MatrixPos("B1")).EnteredValue.ActualValue<double>());
            Assert.Equal(3200, cells.GetItem(new MatrixPos("B4")).Value.ActualValue<double>());
            Assert.Equal("ROUND(AGI*0.075,0)", cells.GetItem(new MatrixPos("B3")).UnparseFormula());
            Assert.Equal(80000, copy.Data.Forms.Items.Single().Cells.GetItem("AGI").Value.ActualValue<double>());
        }

        [Fact]
        public void Adapters_AreCachedPerFormAndSheet_AndMissingOnesAreNull()
        {
            var formset = Open();
            var form = formset.GetForm("SCHA");
            // The same adapter comes back whether the form is reached by name, by key, through
            // Forms or through a cell's Sheet.Form, so adapters are cached and not rebuilt.
            Assert.Same(form, formset.GetForm(FormKey.Create("SCHA", 1)));
            Assert.Same(form, formset.Forms.Single());
            Assert.Same(form.GetSheet("Page1"), form.Sheets.Single(s => s.Name == "Page1"));
            Assert.Same(form, formset.GetCell("[SCHA]Page1!B1").Sheet.Form);

            Assert.Null(formset.GetForm("W2"));
            Assert.Null(form.GetSheet("Page9"));
            Assert.Null(form.GetCellByName("NoSuchName"));
            // CreateForm refuses a name already present, while AddForm returns the existing
            // adapter; for W2, whose master was never stored, it returns null.
            Assert.Throws<InvalidOperationException>(() => formset.CreateForm("SCHA"));
            Assert.Same(form, formset.AddForm("SCHA"));
            Assert.Null(formset.AddForm("W2"));
        }

        [Fact]
        public void Names_FindTheirCells_ARangeOfOneCellToo_AndANameOnAMissingSheetIsRefused()
        {
            var formset = Open();
            var form = formset.GetForm("SCHA");
            Assert.Equal(new MatrixPos("B4"), form.GetCellByName("Deductible").Pos);
            Assert.Equal(new MatrixPos("B3"), form.GetSheet("Page1").GetCellByLocalName("Floor").Pos);

            // A name over one cell, or over a one-cell range such as B2:B2, finds that cell; a
            // range of two cells finds none.
            form.DefineName("Top", "Page1!B1");
            Assert.Equal(9200, Number(form.GetCellByName("Top")));
            form.DefineName("One", "Page1!B2:B2");
            Assert.Equal(80000, Number(form.GetCellByName("One")));
            form.DefineName("Both", "Page1!B1:B2");
            Assert.Null(form.GetCellByName("Both"));

            // Naming a range on a sheet that does not exist throws, and no name is left behind.
            Assert.Throws<InvalidOperationException>(() => form.DefineName("Away", "Page9", new MatrixRange("A1:B2")));
            Assert.Null(form.GetCellByName("Away"));
        }

        [Fact]
        public void NamedRange_ReadsAsATableOfItsLiveCells_AndAnUnknownNameAsNone()
        {
            var formset = Open();
            var form = formset.GetForm("SCHA");
            form.DefineName("Lines", "Page1", new MatrixRange("B1:B4"));

            // The table is taken before B1 is changed, yet it reads 12000 afterwards, so it holds
            // live cells rather than copies.
            var table = form.GetTable("Lines");
            formset.GetCell("[SCHA]Page1!B1").Value = 12000;

            Assert.Equal(4, table.NumRows);
            Assert.Equal(1, table.NumCols);
            // Elements are 1-based: (1,1) is B1 and (4,1) is B4, which is 12000-6000 = 6000.
            Assert.Equal(12000, table.GetElement(1, 1).Value.AsDouble);
            Assert.Equal(6000, table.GetElement(4, 1).Value.AsDouble);
            Assert.Null(form.GetTable("NoSuchName"));
        }

        [Fact]
        public void FormulaCell_EntryOverridesItsFormula_UntilTheEntryIsTakenAway()
        {
            var formset = Open();
            var floor = formset.GetCell("[SCHA]Page1!B3");

            // An entry over B3's formula wins: with Floor 1000, the Deductible is 9200-1000 =
            // 8200.
            floor.Value = 1000;
            Assert.Equal(1000, Number(floor));
            Assert.Equal(8200, Number(formset.GetCell("[SCHA]Page1!B4")));

            // Setting Unset removes the entry, so the formula gives 6000 again and the Deductible
            // returns to 3200.
            floor.Value = RuntimeValue.Unset;
            Assert.Equal(6000, Number(floor));
            Assert.Equal(3200, Number(formset.GetCell("[SCHA]Page1!B4")));
        }

        [Fact]
        public void Formula_SetAsText_IsCalculatedAndWrittenBackFromItsCell_AndABlankOneRemovesIt()
        {
            var formset = Open();
            var cell = formset.GetCell("[SCHA]Page1!B4");
            var page2 = formset.GetCell("[SCHA]Page2!A1");

            // Formulas are given with a leading "=" and read back without it.
            cell.Formula = "=Floor*2";
            page2.Formula = "=Page1!B3+1";
            formset.GetCell("[SCHA]Page1!C1").Formula = "=Page1!B3+1";

            Assert.Equal("Floor*2", cell.Formula);
            // Floor*2 = 6000*2 = 12000, and Page2's Page1!B3+1 gives 6001.
            Assert.Equal(12000, Number(cell));
            Assert.Equal("Page1!B3+1", page2.Formula);
            Assert.Equal(6001, Number(page2));
            // On Page1 itself the sheet prefix is dropped from the text read back, while Page2
            // keeps it.
            Assert.Equal("B3+1", formset.GetCell("[SCHA]Page1!C1").Formula);

            // A lone "=" clears the formula and leaves the cell's value empty.
            cell.Formula = "=";
            Assert.Equal(string.Empty, cell.Formula);
            Assert.True(cell.Value.IsEmpty);
        }

        [Fact]
        public void Formula_ReadingASheetNotYetMade_KeepsThatSheetAndReadsItOnceMade()
        {
            var formset = Open();
            var cell = formset.GetCell("[SCHA]Page1!C1");
            // The reference to Page3 is kept as written even though that sheet does not exist yet.
            cell.Formula = "=Page3!B1";
            Assert.Equal("Page3!B1", cell.Formula);

            formset.GetForm("SCHA").CreateSheet("Page3");
            formset.GetCell("[SCHA]Page3!B1").Value = 5;
            // The test calls Update before reading C1, which then follows the new sheet's entry of
            // 5.
            formset.Update();
            Assert.Equal(5, Number(formset.GetCell("[SCHA]Page1!C1")));
        }

        [Fact]
        public void ObservedNames_AreNotifiedOnceForEachChangeOfTheirCells()
        {
            var formset = Open();
            var notified = new List<string>();
            // Only the names MedicalExpenses and Deductible are observed, and the subscription
            // ends before the 13000 write, so that write is not seen.
            using (formset.ObserveCellValue(FormKey.Create("SCHA", 1), new[] { "MedicalExpenses", "Deductible" })
                .Subscribe(cell => notified.Add(cell.Pos.ToString(false, false) + "=" + Number(cell))))
            {
                formset.GetCell("[SCHA]Page1!B1").Value = 12000;
                // Writing the same value again adds no second notification, so each cell appears
                // once.
                formset.GetCell("[SCHA]Page1!B1").Value = 12000;
            }
            formset.GetCell("[SCHA]Page1!B1").Value = 13000;

            // The expected entries are sorted because the order of the two notifications is not
            // part of the check.
            Assert.Equal(new[] { "B1=12000", "B4=6000" }, notified.OrderBy(n => n));
        }

        [Fact]
        public void BatchUpdate_RecalculatesOnceWhenTheOutermostBatchEnds()
        {
            var formset = Open();
            int recalculated = 0;
            formset.Recalculated += (sender, e) => recalculated++;

            var outer = formset.BatchUpdate();
            // The inner batch ends, and Update runs inside it, without raising Recalculated while
            // the outer batch is still open.
            using (formset.BatchUpdate())
                formset.Update();
            Assert.Equal(0, recalculated);
            // Only disposing the outermost batch raises Recalculated, and it does so once.
            outer.Dispose();
            Assert.Equal(1, recalculated);
        }

        [Fact]
        public void RemovedForm_LeavesTheActiveFormsAndTheData()
        {
            var formset = Open();
            var removed = new List<FormKey>();
            formset.FormRemoved.Subscribe(removed.Add);

            // Removal empties the active forms and the stored data, and reports the form's key
            // once through FormRemoved.
            formset.RemoveForm(formset.GetForm("SCHA"));

            Assert.Equal(0, formset.FormCount);
            Assert.Empty(formset.GetPeristableData().Data.Forms.Items);
            Assert.Equal(new[] { FormKey.Create("SCHA", 1) }, removed);

            // A form made again under the removed one's name gets an adapter of its own.
            var again = (FormAdapter)formset.CreateForm("SCHA");
            Assert.Same(formset.Inner.Forms.GetItem(FormKey.Create("SCHA", 1)), again.Inner);
        }

        [Fact]
        public void Sheet_MadeAgainUnderTheNameOfADeletedOrRenamedOne_GetsAnAdapterOfItsOwn()
        {
            var form = (FormAdapter)Open().GetForm("SCHA");
            Assert.NotNull(form.GetSheet("Page2"));

            // The sheet is deleted through Inner, bypassing the adapter, yet GetSheet returns an
            // adapter over the newly made sheet rather than a stale cached one.
            form.Inner.Sheets.Delete("Page2");
            var made = form.Inner.Sheets.GetItem("Page2", true);
            Assert.Same(made, ((SheetAdapter)form.GetSheet("Page2")).Inner);

            // The rename goes through the adapter; Page2 is then made again and must also get its
            // own adapter.
            form.GetSheet("Page2").Name = "Page3";
            made = form.Inner.Sheets.GetItem("Page2", true);
            Assert.Same(made, ((SheetAdapter)form.GetSheet("Page2")).Inner);
        }
    }
}

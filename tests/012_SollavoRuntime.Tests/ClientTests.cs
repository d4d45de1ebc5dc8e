using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ActiveFormsEngine;
using Sollavo.Core.Collections;
using Sollavo.Core.Matrix;
using Sollavo.Core.Storage.FileSystem;
using Sollavo.Core.Values.Proxy;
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
        static readonly LightFunctionLibrary<CalcValue> Library = new LightFunctionLibrary<CalcValue>();

        readonly string _folder = Path.Combine(Path.GetTempPath(), "client-" + Guid.NewGuid().ToString("N"));
        readonly IFormMasterRepository _masters;
        readonly StoredFormsetRepositoryContainer _store;

        /// <summary>
        /// A master whose static calcs read the form's data cells (B1 and B2 read MedicalExpenses and
        /// AGI) and each other (B3 reads B1 and B2 through their names), and a store for the formsets.
        /// </summary>
        public ClientTests()
        {
            _masters = FormMasterRepositoryFactory.CreateWithDirectoryMasters(Directory.CreateDirectory(Path.Combine(_folder, "masters")), Library, null);
            var id = FormMasterId.Create(2025, "SCHA", 0, 1);
            _masters.Masters.GetOrCreateItem(id, out _).SaveStaticCalcs(MastersTests.Calcs(id,
                "B1 Medical =MedicalExpenses", "B2 Floor =ROUND(AGI*0.075,0)", "B3 Deductible =IF(Medical>Floor,Medical-Floor,0)"));
            _store = BackupTests.Open(Path.Combine(_folder, "store"), new FileBasedContainerBuilder());
        }

        public void Dispose()
        {
            _store.Dispose();
            _masters.Dispose();
            if (Directory.Exists(_folder)) Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Stores a formset with a Schedule A form (its data cells MedicalExpenses=9200 and
        /// AGI=80000) and opens it as the program does: FormsetLoader over the engine, wrapped in
        /// the client facade.
        /// </summary>
        FormsetAdapter Open()
        {
            var id = FormsetId.New();
            var data = new FormsetDataFactory().Create(id.ToString());
            var form = data.Forms.GetItem(FormKey.Create("SCHA", 1), true);
            form.MasterId = FormMasterId.Create(2025, "SCHA");
            form.Cells.GetItem("MedicalExpenses", true).Value = CalcValue.Create(9200.0);
            form.Cells.GetItem("AGI", true).Value = CalcValue.Create(80000.0);
            _store.Save(new PersistableFormsetData(id, data));
            var stored = _store.StoredFormsets.GetItem(id);
            return new FormsetAdapter(new FormsetLoader(new ActiveFormsetFactory(_masters, Library)).Load(stored));
        }

        static double Number(ICell cell)
        {
            return cell.Value.AsDouble;
        }

        [Fact]
        public void OpenedFormset_CellSet_RecalculatesTheCellsReadingIt()
        {
            var formset = Open();
            var medical = formset.GetCell("[SCHA]Page1!B1");
            var deductible = formset.GetCell("[SCHA]Page1!B3");
            Assert.Equal(9200, Number(medical));
            Assert.Equal(6000, Number(formset.GetCell("[SCHA]Page1!B2")));
            Assert.Equal(3200, Number(deductible));
            Assert.Equal("IF(Medical>Floor,Medical-Floor,0)", deductible.Formula);

            medical.Value = 12000;

            Assert.Equal(12000, Number(formset.GetCell("[SCHA]Page1!B1")));
            Assert.Equal(6000, Number(formset.GetCell("[SCHA]Page1!B3")));
            Assert.True(formset.Modified);
        }

        [Fact]
        public void Adapters_AreCachedPerFormAndSheet_AndMissingOnesAreNull()
        {
            var formset = Open();
            var form = formset.GetForm("SCHA");
            Assert.Same(form, formset.GetForm(FormKey.Create("SCHA", 1)));
            Assert.Same(form, formset.Forms.Single());
            Assert.Same(form.GetSheet("Page1"), form.Sheets.Single());
            Assert.Same(form, formset.GetCell("[SCHA]Page1!B1").Sheet.Form);

            Assert.Null(formset.GetForm("W2"));
            Assert.Null(form.GetSheet("Page9"));
            Assert.Null(form.GetCellByName("NoSuchName"));
            Assert.Throws<InvalidOperationException>(() => formset.CreateForm("SCHA"));
            Assert.Same(form, formset.AddForm("SCHA"));
            Assert.Null(formset.AddForm("W2"));
        }

        [Fact]
        public void Names_FindTheirCells_AndANameOnAMissingSheetIsRefused()
        {
            var formset = Open();
            var form = formset.GetForm("SCHA");
            Assert.Equal(new MatrixPos("B3"), form.GetCellByName("Deductible").Pos);
            Assert.Equal(new MatrixPos("B2"), form.GetSheet("Page1").GetCellByLocalName("Floor").Pos);

            form.DefineName("Top", "Page1!B1");
            Assert.Equal(9200, Number(form.GetCellByName("Top")));

            Assert.Throws<InvalidOperationException>(() => form.DefineName("Away", "Page9", new MatrixRange("A1:B2")));
            Assert.Null(form.GetCellByName("Away"));
        }

        [Fact]
        public void FormulaCell_EntryOverridesItsFormula_UntilTheEntryIsTakenAway()
        {
            var formset = Open();
            var floor = formset.GetCell("[SCHA]Page1!B2");

            floor.Value = 1000;
            Assert.Equal(1000, Number(floor));
            Assert.Equal(8200, Number(formset.GetCell("[SCHA]Page1!B3")));

            floor.Value = RuntimeValue.Unset;
            Assert.Equal(6000, Number(floor));
            Assert.Equal(3200, Number(formset.GetCell("[SCHA]Page1!B3")));
        }

        [Fact]
        public void Formula_SetAsText_IsParsedAndCalculated_AndABlankOneRemovesIt()
        {
            var formset = Open();
            var cell = formset.GetCell("[SCHA]Page1!B3");

            cell.Formula = "=Floor*2";
            Assert.Equal("Floor*2", cell.Formula);
            Assert.Equal(12000, Number(cell));

            cell.Formula = "=";
            Assert.Equal(string.Empty, cell.Formula);
            Assert.True(cell.Value.IsEmpty);
        }

        [Fact]
        public void ObservedNames_AreNotifiedOnceForEachChangeOfTheirCells()
        {
            var formset = Open();
            var notified = new List<string>();
            using (formset.ObserveCellValue(FormKey.Create("SCHA", 1), new[] { "Medical", "Deductible" })
                .Subscribe(cell => notified.Add(cell.Pos.ToString(false, false) + "=" + Number(cell))))
            {
                formset.GetCell("[SCHA]Page1!B1").Value = 12000;
                formset.GetCell("[SCHA]Page1!B1").Value = 12000;
            }
            formset.GetCell("[SCHA]Page1!B1").Value = 13000;

            Assert.Equal(new[] { "B1=12000", "B3=6000" }, notified.OrderBy(n => n));
        }

        [Fact]
        public void BatchUpdate_RecalculatesOnceWhenTheOutermostBatchEnds()
        {
            var formset = Open();
            int recalculated = 0;
            formset.Recalculated += (sender, e) => recalculated++;

            var outer = formset.BatchUpdate();
            using (formset.BatchUpdate())
                formset.Update();
            Assert.Equal(0, recalculated);
            outer.Dispose();
            Assert.Equal(1, recalculated);
        }

        [Fact]
        public void RemovedForm_LeavesTheActiveFormsAndTheData()
        {
            var formset = Open();
            var removed = new List<FormKey>();
            formset.FormRemoved.Subscribe(removed.Add);

            formset.RemoveForm(formset.GetForm("SCHA"));

            Assert.Equal(0, formset.FormCount);
            Assert.Empty(formset.GetPeristableData().Data.Forms.Items);
            Assert.Equal(new[] { FormKey.Create("SCHA", 1) }, removed);
        }
    }
}

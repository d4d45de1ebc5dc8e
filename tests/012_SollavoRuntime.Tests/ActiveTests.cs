using System;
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
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Data.Standard;
using Sollavo.Runtime.Structure.Forms.Masters;
using Sollavo.Runtime.Structure.Forms.Masters.Storage;
using Sollavo.Runtime.Structure.Forms.StoredFormset.Storage;
using Sollavo.Runtime.Values;
using Xunit;

namespace SollavoRuntime.Forms.Tests
{
    public sealed class ActiveTests : IDisposable
    {
        readonly string _dir = Path.Combine(Path.GetTempPath(), "active-" + Guid.NewGuid().ToString("N"));
        readonly IFormMasterRepository _masters;
        readonly StoredFormsetRepositoryContainer _store;
        readonly ActiveFormsetFactory _engine;

        public ActiveTests()
        {
            ModuleInitializer.Run();
            var folder = new DirectoryInfo(Path.Combine(_dir, "masters"));
            folder.Create();
            _masters = FormMasterRepositoryFactory.CreateWithDirectoryMasters(folder, new LightFunctionLibrary<CalcValue>(), null);
            var masterId = FormMasterId.Create(2025, "W2", 0, 1);
            _masters.Masters.GetOrCreateItem(masterId, out _).SaveStaticCalcs(MastersTests.Calcs(masterId,
                "A1 Wages =Wages", "A2 Withheld =Withheld", "B1 Net =Wages-Withheld"));
            _engine = new ActiveFormsetFactory(_masters);
            _store = BackupTests.Open(Path.Combine(_dir, "store"), new FileBasedContainerBuilder());
        }

        public void Dispose()
        {
            _store.Dispose();
            _masters.Dispose();
            if (Directory.Exists(_dir)) Directory.Delete(_dir, true);
        }

        /// <summary>
        /// A stored formset with a W2 whose entered wages and withholding the sheet cells bind to,
        /// kept under a password, loaded through FormsetLoader over the engine (which reads it
        /// through the salt and hash its descriptor keeps).
        /// </summary>
        IActiveFormset Load()
        {
            var id = FormsetId.New();
            var data = new FormsetDataFactory().Create(id.ToString());
            var form = data.Forms.GetItem(FormKey.Create("W2", 1), true);
            form.MasterId = FormMasterId.Create(2025, "W2");
            form.Cells.GetItem("Wages", true).Value = CalcValue.Create(52000.5);
            form.Cells.GetItem("Withheld", true).Value = CalcValue.Create(8200.0);
            form.Sheets.GetItem("Page1", true);
            form.Sheets.GetItem("Page2", true);
            _store.Save(new PersistableFormsetData(id, data));
            var descriptor = _store.GetDescriptorById(id);
            descriptor.SetPassword(null, "s3cret");
            _store.UpdateFormsetDescriptor(descriptor);
            return new FormsetLoader(_engine).Load(_store.StoredFormsets.GetItem(id));
        }

        static IActiveSheet Page1(IActiveFormset formset)
        {
            return formset.Forms.GetItem(FormKey.Create("W2", 1)).Sheets.GetItem("Page1");
        }

        static object Value(IActiveSheet sheet, string position)
        {
            return sheet.GetCellRuntimeValue(position).RawValue.ActualValue<object>();
        }

        [Fact]
        public void FormsetDuplicate_CopiesFormsSheetsCellsAndFormulasIntoTheHost()
        {
            var source = Load();
            var host = new ActiveFormsetHost(_engine);

            var copy = new ActiveFormsetDuplicator().DuplicateFormset(source, host);

            Assert.Same(copy, host.Formsets.GetItem(source.Name));
            var sheet = Page1(copy);
            Assert.Equal(new[] { "A1", "A2", "B1" }, sheet.SpreadsheetCells.Items.Select(c => c.Position.ToString(false, false)).OrderBy(p => p));
            Assert.Equal(52000.5, sheet.SpreadsheetCells.GetItem(new MatrixPos("A1")).EnteredValue.ActualValue<double>());
            Assert.Equal(43800.5, Value(sheet, "B1"));
            Assert.Equal("Wages-Withheld", sheet.GetCellFormulaAsText("B1"));
        }

        [Fact]
        public void CellValues_EnteringOneRecalculatesTheCellsThatReadIt_AMissingCellReadsEmpty()
        {
            var sheet = Page1(Load());

            sheet.SetCellRuntimeValue("A2", RuntimeValue.FromRawValue(CalcValue.Create(2000.5)));

            Assert.Equal(50000.0, Value(sheet, "B1"));
            Assert.True(sheet.GetCellRuntimeValue("Z9").IsEmpty);
            Assert.False(((IActiveMatrixCell)null).GetRuntimeValue().IsSet);
        }

        [Fact]
        public void TryResolveToCell_FollowsANameToItsCell_ButNotARangeOfSeveralCells()
        {
            var sheet = Page1(Load());

            Assert.True(sheet.TryResolveToCell("Wages", out var cell));
            Assert.Equal("A1", cell.Position.ToString(false, false));
            Assert.True(sheet.TryResolveToCell("B1:B1", out cell));
            Assert.Equal("B1", cell.Position.ToString(false, false));
            Assert.False(sheet.TryResolveToCell("A1:B1", out cell));
            Assert.False(sheet.TryResolveToCell("Z9", out cell));
        }

        [Fact]
        public void CellFormula_SetAsTextIsParsedAndWrittenBackRelativeToTheCell()
        {
            var sheet = Page1(Load());

            sheet.SetCellFormula("C1", "B1*2");

            Assert.Equal("B1*2", sheet.GetCellFormulaAsText("C1"));
            Assert.Equal(87601.0, Value(sheet, "C1"));
            Assert.Equal(string.Empty, sheet.GetCellFormulaAsText("Z9"));
        }

        [Fact]
        public void CellFormula_NamesAnotherSheetsCellWithItsSheet_AndItsOwnSheetsCellBare()
        {
            var formset = Load();
            var page2 = formset.Forms.GetItem(FormKey.Create("W2", 1)).Sheets.GetItem("Page2");

            page2.SetCellFormula("A1", "Page1!B1+1");
            Page1(formset).SetCellFormula("C1", "Page1!B1+1");

            Assert.Equal("Page1!B1+1", page2.GetCellFormulaAsText("A1"));
            Assert.Equal("B1+1", Page1(formset).GetCellFormulaAsText("C1"));
            Assert.Equal(43801.5, Value(page2, "A1"));
        }
    }
}

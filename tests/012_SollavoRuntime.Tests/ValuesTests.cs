using System;
using System.IO;
using System.Linq;
using ActiveFormsEngine;
using Sollavo.Core.Collections;
using Sollavo.Core.Matrix;
using Sollavo.Core.Storage.FileSystem;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Calculation.ValueArray.Standard;
using Sollavo.Runtime.Calculation.Values.Tables;
using Sollavo.Runtime.Forms.Functions;
using Sollavo.Runtime.Structure.Forms.Active;
using Sollavo.Runtime.Structure.Forms.Client;
using Sollavo.Runtime.Structure.Forms.Client.ActiveAdaptor;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Data.Standard;
using Sollavo.Runtime.Structure.Forms.Masters;
using Sollavo.Runtime.Structure.Forms.Masters.Storage;
using Sollavo.Runtime.Structure.Forms.StoredFormset.Storage;
using Xunit;

namespace SollavoRuntime.Forms.Tests
{
    public sealed class ValuesTests : IDisposable
    {
        static readonly LightFunctionLibrary<CalcValue> Library = new LightFunctionLibrary<CalcValue>();

        readonly string _folder = Path.Combine(Path.GetTempPath(), "values-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_folder)) Directory.Delete(_folder, true);
        }

        /// <summary>
        /// A sheet range read as a table of its live cells, numbered from 1 below its header row
        /// (the names of its columns): B1:C3 of a sheet whose C2 and C3 calculate from B2 and B3.
        /// </summary>
        [Fact]
        public void RangeWithHeaderRow_ReadsAsATableOfTheLiveCellsBelowIt()
        {
            var masterId = FormMasterId.Create(2025, "W2", 0, 1);
            using (var masters = FormMasterRepositoryFactory.CreateWithDirectoryMasters(Directory.CreateDirectory(Path.Combine(_folder, "masters")), Library, null))
            using (var store = BackupTests.Open(Path.Combine(_folder, "store"), new FileBasedContainerBuilder()))
            {
                masters.Masters.GetOrCreateItem(masterId, out _).SaveStaticCalcs(MastersTests.Calcs(masterId,
                    "B1 PayHead =\"Pay\"", "C1 TaxHead =\"Tax\"", "B2 Wages =Box1", "B3 Tips =Box7", "C2 WagesTax =Wages*0.1", "C3 TipsTax =Tips*0.1"));
                var id = FormsetId.New();
                var data = new FormsetDataFactory().Create(id.ToString());
                var formData = data.Forms.GetItem(FormKey.Create("W2", 1), true);
                formData.MasterId = FormMasterId.Create(2025, "W2");
                formData.Cells.GetItem("Box1", true).Value = CalcValue.Create(50000.0);
                formData.Cells.GetItem("Box7", true).Value = CalcValue.Create(2000.0);
                store.Save(new PersistableFormsetData(id, data));
                var active = new FormsetLoader(new ActiveFormsetFactory(masters, Library)).Load(store.StoredFormsets.GetItem(id));
                var sheet = active.Forms.Items.Single().Sheets.GetItem("Page1");

                var array = new RangeReferenceCellDataArray(sheet, new MatrixRange("B1:C3"), "Pay", true);
                var table = new TableAdapter(array);

                Assert.Equal(new[] { "Pay", "Tax" }, array.ColumnNames);
                Assert.Equal(2, array.FindColumn("tax"));
                Assert.Equal(-1, array.FindColumn("Tips"));
                Assert.Equal(2, table.NumRows);
                Assert.Equal(2, table.NumCols);
                Assert.Equal(50000, table.GetElement(1, 1).Value.AsDouble);
                Assert.Equal(200, table.GetElement(2, 2).Value.AsDouble);
                new FormsetAdapter(active).GetCell("[W2]Page1!B3").Value = 3000;
                Assert.Equal(300, table.GetElement(2, 2).Value.AsDouble);
            }
        }
    }
}

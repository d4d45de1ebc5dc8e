/*
 * Tests the form master repository in its folder and zip forms, the master resolver and the
 * manifest server. Calcs builds a static calc form from short text lines and is also used by
 * ClientTests to make the Schedule A master. Cells and the Recorder visitor flatten a form into
 * strings, so a saved and reloaded form can be compared as a list. Each test writes under its own
 * temporary dir, which Dispose removes, and each reopens a new repository to show that data
 * survives the instance that wrote it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sollavo.Core.Collections;
using Sollavo.Core.Matrix;
using Sollavo.Core.Metadata;
using Sollavo.Core.UniformId;
using Sollavo.Core.Values;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Calculation.Formulas.Static;
using Sollavo.Runtime.Forms.Functions;
using Sollavo.Runtime.Forms.Parser;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Parser;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Presentation.Standard;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Masters;
using Sollavo.Runtime.Structure.Forms.Masters.Storage;
using Sollavo.Runtime.Structure.Forms.Masters.Storage.Csv;
using Sollavo.Runtime.Structure.Forms.Static;
using Sollavo.Runtime.Structure.Forms.Static.Standard;
using Sollavo.Runtime.Structure.Manifests;
using Sollavo.Runtime.Structure.Manifests.App;
using Sollavo.Runtime.Transformation;
using Sollavo.Runtime.Values.Proxy;
using Xunit;

namespace SollavoRuntime.Forms.Tests
{
    public sealed class MastersTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "masters-" + Guid.NewGuid().ToString("N"));
        static readonly LightFunctionLibrary<CalcValue> Library = new LightFunctionLibrary<CalcValue>();

        public void Dispose()
        {
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }

        IFormMasterRepository Open(bool zip)
        {
            // Each storage kind gets its own subfolder, created before the repository opens it.
            var folder = new DirectoryInfo(Path.Combine(dir, zip ? "zip" : "folder"));
            folder.Create();
            return zip ? FormMasterRepositoryFactory.CreateWithZipMasters(folder, Library, null)
                : FormMasterRepositoryFactory.CreateWithDirectoryMasters(folder, Library, null);
        }

        /// <summary>
        /// Each text is "Pos Name" or "Pos Name =formula", split on at most two spaces. "B3 Floor
        /// =ROUND(AGI*0.075,0)" gives cell B3, bound as Floor, with that formula, while "B1
        /// MedicalExpenses" gives an entered cell with no formula. The limit of three parts keeps
        /// spaces inside a formula in its third part.
        /// </summary>
        internal static StaticCalcForm Calcs(FormMasterId id, params string[] cells)
        {
            var engine = new TransformationEngine();
            engine.SetContext("Source", "Destination");
            engine.ExecuteRules(new string[0]);
            var parsingHost = new EvaluationEngineParsingHost(engine, Library, new FormsAstParser(), StaticModelReferenceCreator.Creator);
            var form = new StaticCalcForm(id);
            var sheet = form.Sheets.GetItem("Page1", true);
            foreach (var text in cells)
            {
                var parts = text.Split(new[] { ' ' }, 3);
                var cell = sheet.SpreadsheetCells.GetOrCreateItem(new MatrixPos(parts[0]));
                // The name becomes the cell's binding as a named cell of the current form, which
                // is what formulas elsewhere refer to by name.
                cell.DataBindingName = FormsetUniformId.CurrentForm.CreateChildId(FormsetUniformIdAxis.NamedCell, parts[1]);
                if (parts.Length > 2)
                    Assert.True(parsingHost.Parse(cell, cell.PrimaryFormula.GetFormulaBuilder(), parts[2]));
            }
            return form;
        }

        /// <summary>
        /// Builds a one-cell W2 presentation with the given text in Page1!A1 in the default format,
        /// so the reload check compares both text and format.
        /// </summary>
        static IFormPresentation Presentation(string text)
        {
            var form = new StandardFormPresentationFactory().Create("W2");
            var cell = form.GetSheet("Page1", true).SpreadsheetCells.GetOrCreateItem(new MatrixPos("A1"));
            cell.SetCellFormat(form.DefaultCellFormat);
            cell.GetFormattedText(true).Text = text;
            return form;
        }

        /// <summary>
        /// Produces one string per cell: sheet and position, canonical binding, then formula
        /// components. Sheets are taken in sorted order so two forms can be compared as lists.
        /// </summary>
        static List<string> Cells(IStaticCalcForm form)
        {
            return form.Sheets.SortedItems.SelectMany(s => s.SpreadsheetCells.ItemsWithPosition().Select(c =>
                s.Name + "!" + c.Position + " " + c.Item.DataBindingName.ToCanonicalString() + " " + Components(c.Item.PrimaryFormula.Formula))).ToList();
        }

        // Keys read back from a file are found by name: the ones read are new descriptors of the names written.
        static string Value(IEnumerable<IMetadataValue<Variant>> metadata, string name)
        {
            return metadata.Single(m => m.Id.Name == name).Value.AsString;
        }

        static string Components(IStaticFormula formula)
        {
            var recorder = new Recorder();
            // A cell without a formula visits nothing and yields an empty component string.
            formula?.Accept(recorder);
            return string.Join(" ", recorder.Parts);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Master_SavedThroughTheRepository_IsListedAndLoadedByANewOne(bool zip)
        {
            var id = FormMasterId.Create(2025, "W2", 0, 3);
            var calcs = Calcs(id, "B1 Net =Wages-Withheld", "B2 Monthly =ROUND(Net/12,2)");
            var presentation = Presentation("Wages, tips, other compensation");
            var metadata = new DictionaryMetadata<Variant>();
            // The form name is stored under FormName and read back by FormNameName through Value.
            metadata.SetValue(FormMasterMetadata.FormName, (Variant)"W-2");
            using (var repository = Open(zip))
            {
                var master = repository.Masters.GetOrCreateItem(id, out _);
                master.SaveStaticCalcs(calcs);
                master.SaveFormPresentation(presentation);
                master.UpdateDescriptor(new FormMasterDescriptorAdaptor(id, metadata));
            }

            // The first repository has been disposed, so this one reads only what reached the
            // folder or zip.
            using (var repository = Open(zip))
            {
                var descriptor = repository.Descriptors.Single();
                Assert.Equal(id, descriptor.Id);
                Assert.Equal("W-2", Value(descriptor.Metadata, FormMasterMetadata.FormNameName));
                var master = repository.Masters.Items.Single();
                Assert.Equal(Cells(calcs), Cells(master.LoadStaticCalcs()));
                Assert.True(FormPresentationEqualityComparer.Default.Equals(presentation, master.LoadFormPresentation()));
                Assert.Equal(id, repository.GetDescriptorById(id).Id);
            }
        }

        [Fact]
        public void Master_WithNothingSaved_LoadsEmptyCalcsAndTheBlankPresentation()
        {
            using (var repository = Open(true))
            {
                var master = repository.Masters.GetOrCreateItem(FormMasterId.Create(2025, "SCHA", 0, 1), out _);
                // With nothing saved, the calcs come back with no sheets and the presentation is
                // named "NewForm".
                Assert.Empty(master.LoadStaticCalcs().Sheets.Items);
                Assert.Equal("NewForm", master.LoadFormPresentation().Name);
            }
        }

        [Fact]
        public void StoredKey_KeepsNoMissingPeriodOrVersion()
        {
            using (var repository = Open(false))
                repository.Masters.GetOrCreateItem(FormMasterId.Create(2025, "w2"), out _);
            using (var repository = Open(false))
                Assert.Equal(FormMasterId.Create(2025, "W2", 0, 0), repository.Masters.Items.Single().Id);
        }

        [Fact]
        public void Resolver_ScansByNameUnlessTheIdIsFull()
        {
            using (var repository = Open(false))
            {
                // Versions 1 and 3 are saved, each with A1's formula equal to its version number,
                // so the resolved version can be told apart.
                foreach (var version in new[] { 1, 3 })
                    repository.Masters.GetOrCreateItem(FormMasterId.Create(2025, "W2", 0, version), out _)
                        .SaveStaticCalcs(Calcs(FormMasterId.Create(2025, "W2", 0, version), "A1 Wages =" + version));
                var resolver = new DefaultMasterRepositoryStaticCalcFormResolver(repository);

                // Year 0, a lower-case name and a null period still find version 3 by scanning by
                // name.
                Assert.Equal(3, resolver.Resolve(FormMasterId.Create(0, "w2", null, 3)).Id.Version);
                Assert.Equal(1, resolver.Resolve(FormMasterId.Create(2025, "W2", 0, 1)).Id.Version);
                // A full id for the missing version 2, or a year with no masters, resolves to
                // null.
                Assert.Null(resolver.Resolve(FormMasterId.Create(2025, "W2", 0, 2)));
                Assert.Null(resolver.Resolve(FormMasterId.Create(2024, "W2")));
            }
        }

        [Fact]
        public void ManifestServer_ListsTheMastersOfTheFormsRecordsVersion()
        {
            var manifests = Directory.CreateDirectory(Path.Combine(dir, "Years", "2025", "Manifests")).FullName;
            // The manifest holds a Forms record for 2024 with version 7 and one for 2025 with
            // version 42.
            File.WriteAllText(Path.Combine(manifests, "AppManifest.csv"),
                "Year,Type,ServerFileName,ServerPath,Version\n2024,FRMFT,Forms2024,Forms/2024,7\n2025,FRMFT,Forms2025,Forms/2025,42\n");
            var server = new ManifestServer("2025", "AppManifest.csv", dir);
            Assert.Equal("Forms2025", server.AppRecord("2025", AppManifestRecords.Forms, true).Metadata[AppManifestMetadata.ServerFileName].AsString);
            // The true flag finds the 2025 record and false finds none; the metadata repository is
            // null until its file exists.
            Assert.Null(server.AppRecord("2025", AppManifestRecords.Forms, false));
            Assert.Null(server.FormMasterMetadataRepository());

            // The file name joins the record's ServerFileName with its version 42, zero-padded.
            // The row with an empty MasterName is skipped, which leaves only W2 and SCHA.
            File.WriteAllText(Path.Combine(manifests, "Forms2025.full.00042"), "MasterName,Year,LatestRev\nW2,2025,3\n,2025,9\nSCHA,2025,1\n");
            var repository = server.FormMasterMetadataRepository();
            Assert.Equal(new[] { "W2", "SCHA" }, repository.Descriptors.Select(d => d.Id.AsString));
            Assert.Equal("3", Value(repository.GetDescriptorById((Variant)"W2").Metadata, FormMasterMetadata.LatestRevName));
        }

        /// <summary>
        /// Records each part of a formula as it is visited: "#" with the component count, values in
        /// prefixed form, references as type plus canonical id, functions as id number "/" argument
        /// count, and flow ops by name. Each visit returns null.
        /// </summary>
        class Recorder : IStaticFormulaVisitor
        {
            public readonly List<string> Parts = new List<string>();
            public void VisitFormula(int numComponents) { Parts.Add("#" + numComponents); }
            public FlowControl VisitValue(CalcValue value) { Parts.Add(RuntimeValueProxy<CalcValue>.Proxy.AsMxPrefixedString(value)); return null; }
            public FlowControl VisitReference(IReference reference) { Parts.Add(reference.ReferenceType + reference.ReferenceUniformId.ToCanonicalString()); return null; }
            public FlowControl VisitFunction(FunctionId functionId, int numArguments) { Parts.Add(functionId.IdNumber + "/" + numArguments); return null; }
            public FlowControl VisitFlowControl(FlowControl flow) { Parts.Add(flow.Op.ToString()); return null; }
        }
    }
}

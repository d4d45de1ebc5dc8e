/*
 * Tests that formset data survives each storage route: binary stream write and read, XML output,
 * legacy ATX delta files, delta application, and the packed binary form of static calc cells. Most
 * tests build a small formset through FormsetDataFactory, passing true to GetItem where an item is
 * new. They then push it through one writer/reader pair or applier. Equality is checked with
 * FormsetDataComparer or by reading single values back. The ToXml text is matched by substring,
 * and formulas are compared by the sequence of parts a visitor records.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Sollavo.Core.Collections;
using Sollavo.Core.IO;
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
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Data;
using Sollavo.Runtime.Structure.Forms.Data.Delta;
using Sollavo.Runtime.Structure.Forms.Data.LegacyAtxSerialization;
using Sollavo.Runtime.Structure.Forms.Data.Serialization;
using Sollavo.Runtime.Structure.Forms.Data.Standard;
using Sollavo.Runtime.Structure.Forms.Masters;
using Sollavo.Runtime.Structure.Forms.Static;
using Sollavo.Runtime.Structure.Forms.Static.Serialization;
using Sollavo.Runtime.Structure.Forms.Static.Standard;
using Sollavo.Runtime.Transformation;
using Xunit;

namespace SollavoRuntime.Forms.Tests
{
    public class FormsetDataTests
    {
        /// <summary>
        /// Uses the descriptor that MetadataTypeDescriptorRegistry.Parse returns for "TestStatus"
        /// and falls back to a dynamic Variant descriptor when Parse returns null, so the metadata
        /// tests run either way.
        /// </summary>
        static readonly MetadataTypeDescriptor Status =
            MetadataTypeDescriptorRegistry.Parse("TestStatus") ?? MetadataTypeDescriptorRegistry.GenerateDynamicDescriptor<Variant>("TestStatus");

        static CalcValue Number(double value) { return CalcValue.Create(value); }

        static string ToXml(IFormsetData formset)
        {
            var text = new StringBuilder();
            // The XML declaration is omitted so the text begins with the formset's own elements;
            // the using block disposes the writer, flushing its buffer before ToString is read.
            using (var xml = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
                new FormsetDataXmlWriter(xml).Write(formset);
            return text.ToString();
        }

        [Fact]
        public void FormsetData_WrittenAndReadBack_ComparesEqual()
        {
            var factory = new FormsetDataFactory();
            var formset = factory.Create("Sample");
            formset.MetadataValues.GetItem(Status, true).Value = Variant.Create("Ready");
            formset.Cells.GetItem("ClientName", true).Value = CalcValue.Create("Avery Lane");
            var form = formset.Forms.GetItem(FormKey.Create("W2", 2), true);
            form.MasterId = FormMasterId.Create(2025, "W2");
            form.Sheets.GetItem("Page1", true).Cells.GetItem("Wages", true).Value = Number(52000.5);

            // The stream must be rewound before reading, otherwise ReadFromStream would start at
            // its end.
            var stream = new MemoryStream();
            formset.WriteToStream(stream);
            stream.Position = 0;
            var copy = factory.Create("Sample");
            copy.ReadFromStream(stream, null);

            // DeeperCompare is required here; the next test shows the default comparer ignores
            // cell values, so without it a lost Wages value would still compare equal.
            Assert.Equal(0, new FormsetDataComparer { DeeperCompare = true }.Compare(formset, copy));
            var copyForm = copy.Forms.GetItem(FormKey.Create("W2", 2));
            Assert.Equal("W2", copyForm.MasterId.Name);
            Assert.Equal("Ready", copy.MetadataValues.GetItem(Status).Value.AsString);
            // The numeric entered value appears in XML with an R prefix before the number.
            Assert.Contains("<Cell Id=\"Wages\" EnteredValue=\"R52000.5\" />", ToXml(copy));
        }

        [Fact]
        public void FormsetDataComparer_ComparesCellsOnlyWhenDeeper()
        {
            var factory = new FormsetDataFactory();
            // Builds formsets that differ only in the Wages value of form W2 instance 1.
            IFormsetData Build(double wages)
            {
                var f = factory.Create("Sample");
                f.Forms.GetItem(FormKey.Create("W2", 1), true).Cells.GetItem("Wages", true).Value = Number(wages);
                return f;
            }

            // The shallow comparer sees both formsets as equal although Wages is 1 in one and 2 in
            // the other.
            Assert.Equal(0, new FormsetDataComparer().Compare(Build(1), Build(2)));
            Assert.NotEqual(0, new FormsetDataComparer { DeeperCompare = true }.Compare(Build(1), Build(2)));
        }

        /// <summary>
        /// Each val starts with a letter that the reader strips, as the assertions show: S for
        /// text, R for a number, B for a boolean; cv="T" puts Total's value into the calculated
        /// slot instead of the entered one.
        /// </summary>
        const string Atx = @"<?xml version=""1.0"" encoding=""windows-1252""?>
<mxReturn name=""Sample""><mxData>
  <mxBook book=""W2__02.VTS"" master=""W2.VTS"" year=""2025"" type=""vtd""><dlBookDelta>
    <dlCell name=""EmployerName"" val=""SNorth Bakery""/>
    <dlSheet name=""Page1"">
      <dlCell name=""Wages"" val=""R18250""/>
      <dlCell name=""Total"" val=""R18250.5"" cv=""T""/>
      <dlCell name=""Statutory"" val=""BT""/>
    </dlSheet>
  </dlBookDelta></mxBook>
</mxData></mxReturn>";

        [Fact]
        public void LegacyAtx_IsReadIntoFormsetData()
        {
            // The bytes are encoded in code page 1252 to match the encoding the document declares.
            var formset = new LegacyAtxDeltaReader().ReadFormsetFromStream(new MemoryStream(Encoding.GetEncoding(1252).GetBytes(Atx)), null);

            // The book name W2__02.VTS yields form key W2 instance 2, with the year taken from the
            // year attribute.
            var form = formset.Forms.GetItem(FormKey.Create("W2", 2));
            Assert.Equal(2025, form.MasterId.Year);
            Assert.Equal("North Bakery", form.Cells.GetItem("EmployerName").Value.AsString);
            var sheet = form.Sheets.GetItem("Page1");
            Assert.Equal(18250, sheet.Cells.GetItem("Wages").Value.AsInt32);
            Assert.True(sheet.Cells.GetItem("Statutory").Value.ActualValue<bool>());
            Assert.True(sheet.Cells.GetItem("Total").EnteredValue.IsUnset);
            Assert.Equal(18250.5, sheet.Cells.GetItem("Total").CalculatedValue.ActualValue<double>());
            Assert.Contains("<Form Name=\"W2\" Instance=\"2\">", ToXml(formset));
        }

        [Fact]
        public void LegacyAtx_BrokenFile_Throws()
        {
            var reader = new LegacyAtxDeltaReader();
            // Cutting the text in half ends it mid-element, which the XML parser rejects.
            var truncated = Encoding.GetEncoding(1252).GetBytes(Atx.Substring(0, Atx.Length / 2));
            Assert.ThrowsAny<XmlException>(() => reader.ReadFormsetFromStream(new MemoryStream(truncated), null));

            // An encrypted file whose cipher text is not whole 16-byte blocks.
            var encrypted = Encoding.ASCII.GetBytes(LegacyAtxTwoFishStreamReaderWriter.Tag + "0123456789");
            // ThrowsAny is used because only the message is checked, not the exception type.
            var e = Assert.ThrowsAny<Exception>(() => reader.ReadFormsetFromStream(new MemoryStream(encrypted), null));
            Assert.Equal("Error reading encrypted stream.", e.Message);
        }

        [Fact]
        public void FormsetDelta_AppliesMasterIdAndMetadata()
        {
            var formset = new FormsetDataFactory().Create("Sample");
            var kept = formset.Forms.GetItem(FormKey.Create("W2", 1), true);
            kept.MasterId = FormMasterId.Create(2024, "W2");

            var delta = new FormsetDataDelta<CalcValue>();
            delta.MetadataChanges.GetItem(Status, true).Value = Sollavo.Core.Optional.Create(Variant.Create("Filed"));
            // W2 is listed in the delta with no master id change, so its 2024 master id must stay;
            // an unset optional leaves the existing value alone.
            delta.FormChanges.GetItem(FormKey.Create("W2", 1), true);
            // SCHA is not in the formset yet; applying the delta must create the form with this
            // 2025 master id.
            delta.FormChanges.GetItem(FormKey.Create("SCHA", 1), true).FormMasterId = Sollavo.Core.Optional.Create(FormMasterId.Create(2025, "SCHA"));

            new FormsetDataDeltaApplier<CalcValue>().Apply(formset, delta);

            Assert.Equal("Filed", formset.MetadataValues.GetItem(Status).Value.AsString);
            Assert.Equal(2024, kept.MasterId.Year);
            Assert.Equal("SCHA", formset.Forms.GetItem(FormKey.Create("SCHA", 1)).MasterId.Name);
        }

        [Fact]
        public void FormsetDelta_AppliesSheetAndCellChanges()
        {
            var formset = new FormsetDataFactory().Create("Sample");
            var delta = new FormsetDataDelta<CalcValue>();
            var form = delta.FormChanges.GetItem(FormKey.Create("W2", 1), true);
            // EmployerName is changed at form level and Wages at sheet level, so both cell
            // collections are exercised.
            form.CellDataChanges.GetItem("EmployerName", true).ValueSlot.EnteredValue = Sollavo.Core.Optional.Create(CalcValue.Create("Acme Tools"));
            var sheet = form.SheetChanges.GetItem("Page1", true);
            sheet.MetadataChanges.GetItem(Status, true).Value = Sollavo.Core.Optional.Create(Variant.Create("Ready"));
            sheet.CellDataChanges.GetItem("Wages", true).ValueSlot.EnteredValue = Sollavo.Core.Optional.Create(Number(52000.5));
            // Only the calculated slot is set for Total, so the applier must route it there and
            // not into the entered value.
            sheet.CellDataChanges.GetItem("Total", true).ValueSlot.CalculatedValue = Sollavo.Core.Optional.Create(Number(58100.5));

            new FormsetDataDeltaApplier<CalcValue>().Apply(formset, delta);

            var w2 = formset.Forms.GetItem(FormKey.Create("W2", 1));
            Assert.Equal("Acme Tools", w2.Cells.GetItem("EmployerName").Value.AsString);
            var page = w2.Sheets.GetItem("Page1");
            Assert.Equal("Ready", page.MetadataValues.GetItem(Status).Value.AsString);
            Assert.Equal(52000.5, page.Cells.GetItem("Wages").EnteredValue.ActualValue<double>());
            Assert.Equal(58100.5, page.Cells.GetItem("Total").CalculatedValue.ActualValue<double>());
        }

        [Fact]
        public void StaticCalcForm_CellsWrittenAndReadBack()
        {
            var library = new LightFunctionLibrary<CalcValue>();
            var engine = new TransformationEngine();
            engine.SetContext("Source", "Destination");
            engine.ExecuteRules(new string[0]);
            var parsingHost = new EvaluationEngineParsingHost(engine, library, new FormsAstParser(), StaticModelReferenceCreator.Creator);
            var form = new StaticCalcForm(FormMasterId.Create(2025, "W2"));
            var sheet = form.Sheets.GetItem("Page1", true);
            var cell = sheet.SpreadsheetCells.GetOrCreateItem(new MatrixPos("B2"));
            // B2 is bound to the named cell Net of the current form; the binding id goes through
            // the same id table as the formula references.
            cell.DataBindingName = FormsetUniformId.CurrentForm.CreateChildId(FormsetUniformIdAxis.NamedCell, "Net");
            // Parse returns true when the formula text was accepted into the cell's formula
            // builder.
            Assert.True(parsingHost.Parse(cell, cell.PrimaryFormula.GetFormulaBuilder(), "=ROUND(Wages-Withheld,2)"));

            // The cache must hold every id before the table is written: the binding name is added
            // directly and the formula's references are gathered by the cache acting as a visitor.
            var cache = new UniformIdCache();
            cache.Add(cell.DataBindingName);
            cell.PrimaryFormula.Formula.Accept(cache);
            var stream = new MemoryStream();
            var writer = new PackedBinaryStreamWriter(new NoCloseBinaryWriter(stream), cache);
            // The table is written and reindexed before the cells, because the cells writer stores
            // ids as indices into that table.
            cache.WriteTableToStreamAndReindex(writer);
            new StaticCellsWriter(writer, cache).Write(sheet.SpreadsheetCells);

            stream.Position = 0;
            var copySheet = new StaticCalcForm(form.Id).Sheets.GetItem("Page1", true);
            var readCache = new UniformIdCache();
            // References read back are resolved relative to the copy sheet's uniform id.
            var reader = new PackedBinaryStreamReader(new NoCloseBinaryReader(stream), null,
                r => readCache.ReadReferenceFromBinaryReader(r, copySheet.UniformId));
            readCache.ReadTableFromStream(reader);
            Assert.Equal(cache.GetIndexForUniformId(cell.DataBindingName), readCache.GetIndexForUniformId(cell.DataBindingName));
            new StaticCellsReader(library, reader, readCache).Read(copySheet.SpreadsheetCells);

            var copy = copySheet.SpreadsheetCells.GetItem(new MatrixPos("B2"));
            Assert.True(copy.DataBindingName.IsEqualTo(cell.DataBindingName));
            // Formulas are compared by their recorded visit sequence rather than by object
            // equality.
            Assert.Equal(Components(cell.PrimaryFormula.Formula), Components(copy.PrimaryFormula.Formula));
        }

        static List<string> Components(IStaticFormula formula)
        {
            var recorder = new Recorder();
            formula.Accept(recorder);
            return recorder.Parts;
        }

        /// <summary>
        /// Records one string per visited part: the component count, each value as an integer,
        /// references as type plus canonical id, functions as id number and argument count, and
        /// flow-control ops. Every visit returns null.
        /// </summary>
        class Recorder : IStaticFormulaVisitor
        {
            public readonly List<string> Parts = new List<string>();
            public void VisitFormula(int numComponents) { Parts.Add("#" + numComponents); }
            public FlowControl VisitValue(CalcValue value) { Parts.Add(value.ActualValue<int>().ToString()); return null; }
            public FlowControl VisitReference(IReference reference) { Parts.Add(reference.ReferenceType + reference.ReferenceUniformId.ToCanonicalString()); return null; }
            public FlowControl VisitFunction(FunctionId functionId, int numArguments) { Parts.Add(functionId.IdNumber + "/" + numArguments); return null; }
            public FlowControl VisitFlowControl(FlowControl flow) { Parts.Add(flow.Op.ToString()); return null; }
        }
    }
}

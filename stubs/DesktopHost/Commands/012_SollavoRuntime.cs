using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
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
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Presentation.Delta;
using Sollavo.Runtime.Presentation.Records;
using Sollavo.Runtime.Presentation.Serialization;
using Sollavo.Runtime.Presentation.Standard;
using Sollavo.Runtime.Parser;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Structure.Forms;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Data;
using Sollavo.Runtime.Structure.Forms.Data.LegacyAtxSerialization;
using Sollavo.Runtime.Structure.Forms.Data.Serialization;
using Sollavo.Runtime.Structure.Forms.Data.Standard;
using Sollavo.Runtime.Structure.Forms.Static;
using Sollavo.Runtime.Structure.Forms.Static.Serialization;
using Sollavo.Runtime.Structure.Forms.Static.Standard;
using Sollavo.Runtime.Transformation;
using Sollavo.Runtime.Values.Proxy;
using Sollavo.Runtime.Structure.Forms.Masters;
using Sollavo.Runtime.Structure.Manifests.App;
using Sollavo.Runtime.Structure.Manifests.App.Storage.Csv;
using Sollavo.Runtime.Updating;
using Sollavo.Runtime.Updating.Server;
using Sollavo.Runtime.Updating.Server.Storage.Csv;

namespace DesktopHost
{
    /// <summary>
    /// The forms update of the forms runtime (Sollavo.Runtime.Forms): the desktop program hands
    /// the updaters its server list (a CSV of Year,Server,ServerType; the "http" entry names the
    /// update server, e.g. the stand-in stubs/FormsUpdateServer on 127.0.0.1) and its folders, and
    /// reports each download's progress and result.
    /// </summary>
    public static class SollavoRuntimeFormsCommands
    {
        private static readonly IProgress<Sollavo.Core.Download.DownloadEventArgs> Progress =
            new SynchronousProgress(e => Console.WriteLine("downloaded {0}/{1} {2}: {3}", e.Completed, e.Total, e.Item.Name, e.Item.Result));

        /// <summary>
        /// UpdateAppManifest serverList.csv year manifestName permanentDir workingDir: fetches the
        /// app manifest into the working folder; when it is newer than the permanent copy for the
        /// forms (FRMFT), commits it; prints the forms record.
        /// </summary>
        public static int UpdateAppManifest(string[] args)
        {
            var updater = new AppManifestUpdater(ServerInfo(args[0]), args[1], args[2], args[3], args[4]);
            var result = updater.GetLatest(CancellationToken.None, Progress);
            Console.WriteLine("GetLatest: " + result);
            if (result != UpdateResult.Success) return 1;
            var newer = updater.IsNewerManifestAvailable(args[1], AppManifestRecords.Forms);
            Console.WriteLine("IsNewerManifestAvailable: " + newer);
            if (newer) Console.WriteLine("CommitRecord: " + updater.CommitRecord(args[1], AppManifestRecords.Forms));
            var record = updater.Record(args[1], AppManifestRecords.Forms);
            foreach (var value in record.Metadata)
                Console.WriteLine("  {0} = {1}", value.Id.Name, value.Value.AsString);
            return 0;
        }

        /// <summary>
        /// UpdateFormsManifest serverList.csv year appManifest.csv formsDir: fetches the forms
        /// manifest that the app manifest's forms record names and unpacks it into formsDir.
        /// </summary>
        public static int UpdateFormsManifest(string[] args)
        {
            var updater = new FormsManifestUpdater(ServerInfo(args[0]), args[1], args[3]);
            var result = updater.GetLatest(FormsRecord(args[2], args[1]), CancellationToken.None, Progress);
            Console.WriteLine("GetLatest: " + result);
            return result == UpdateResult.Success ? 0 : 1;
        }

        /// <summary>
        /// UpdateForms serverList.csv year appManifest.csv formsDir NAME[:version][:original] ...:
        /// fetches each form (its revision, or its original version with ":original") into formsDir.
        /// </summary>
        public static int UpdateForms(string[] args)
        {
            var formIds = args.Skip(4).Select(a => a.Split(':')).Select(p => new UpdateFormMasterId
            {
                Id = FormMasterId.Create(int.Parse(args[1]), p[0], null, p.Length > 1 && p[1].Length > 0 ? int.Parse(p[1]) : (int?) null),
                IsOriginalVersion = p.Contains("original")
            }).ToList();
            var updater = new FormsUpdater(ServerInfo(args[0]), args[1], args[3]);
            Console.WriteLine("GetForms: " + updater.GetForms(FormsRecord(args[2], args[1]), formIds, CancellationToken.None, Progress));
            return 0;
        }

        /// <summary>
        /// FormsetDataRoundTrip formset.txt: builds a formset's data (forms, sheets, named cells,
        /// metadata) with the part's factory from the lines of the file, writes it in the packed
        /// binary format, reads it back into a new formset, compares the two and prints the copy
        /// as XML.
        /// </summary>
        public static int FormsetDataRoundTrip(string[] args)
        {
            var factory = new FormsetDataFactory();
            var formset = factory.Create(Path.GetFileNameWithoutExtension(args[0]));
            FillFormset(formset, File.ReadAllLines(args[0]));
            var stream = new MemoryStream();
            formset.WriteToStream(stream, true);
            Console.WriteLine("written: {0} bytes", stream.Length);
            stream.Position = 0;
            var copy = factory.Create(formset.Id);
            copy.ReadFromStream(stream, null);
            int compared = new FormsetDataComparer { DeeperCompare = true }.Compare(formset, copy);
            Console.WriteLine("read back; compared: {0}", compared == 0 ? "equal" : "different (" + compared + ")");
            Console.WriteLine("formset metadata: " + string.Join(", ", copy.MetadataValues.SortedItems.Select(m => m.Id.Name + "=" + m.Value.AsString)));
            foreach (var form in copy.Forms.SortedItems)
                Console.WriteLine("form {0}:{1} master {2}, metadata: {3}", form.Id.Name, form.Id.InstanceId, form.MasterId.Name,
                    string.Join(", ", form.MetadataValues.SortedItems.Select(m => m.Id.Name + "=" + m.Value.AsString)));
            PrintFormset(copy);
            return compared == 0 ? 0 : 1;
        }

        /// <summary>
        /// LegacyAtxToXml file.atx: reads a legacy ATX delta (plain or Twofish-encrypted) into a
        /// formset's data and prints it as XML.
        /// </summary>
        public static int LegacyAtxToXml(string[] args)
        {
            var formset = new LegacyAtxDeltaReader().ReadFormsetFromFile(new FileInfo(args[0]), null);
            PrintFormset(formset);
            return 0;
        }

        /// <summary>
        /// StaticCalcRoundTrip statics.txt: builds a static calc form ("master NAME YEAR", "sheet
        /// NAME", then "CELL name =formula" lines) whose formulas the formula language parses,
        /// writes its cells with StaticCellsWriter (after the table of the ids they name), reads
        /// them back with StaticCellsReader into a new form and prints each cell.
        /// </summary>
        public static int StaticCalcRoundTrip(string[] args)
        {
            var library = new LightFunctionLibrary<CalcValue>();
            var engine = new TransformationEngine();
            engine.SetContext("Source", "Destination");
            engine.ExecuteRules(new string[0]);
            var parsingHost = new EvaluationEngineParsingHost(engine, library, new FormsAstParser(), StaticModelReferenceCreator.Creator);

            StaticCalcForm form = null;
            IStaticCalcSheet sheet = null;
            foreach (var line in File.ReadAllLines(args[0]).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")))
            {
                var parts = line.Trim().Split(new[] { ' ' }, 3);
                if (parts[0] == "master") form = new StaticCalcForm(FormMasterId.Create(int.Parse(parts[2]), parts[1]));
                else if (parts[0] == "sheet") sheet = form.Sheets.GetItem(parts[1], true);
                else
                {
                    var cell = sheet.SpreadsheetCells.GetOrCreateItem(new MatrixPos(parts[0]));
                    cell.DataBindingName = FormsetUniformId.CurrentForm.CreateChildId(FormsetUniformIdAxis.NamedCell, parts[1]);
                    if (!parsingHost.Parse((INavigableByUniformId)cell, cell.PrimaryFormula.GetFormulaBuilder(), parts[2]))
                        Console.WriteLine("{0}: parse error in {1}", parts[0], parts[2]);
                }
            }

            // The id table comes first, so the reader knows every id a cell names.
            var cache = new UniformIdCache();
            foreach (var cell in sheet.SpreadsheetCells.Items)
            {
                cache.Add(cell.DataBindingName);
                cell.PrimaryFormula.Formula?.Accept(cache);
            }
            var stream = new MemoryStream();
            var writer = new PackedBinaryStreamWriter(new NoCloseBinaryWriter(stream), cache);
            cache.WriteTableToStreamAndReindex(writer);
            new StaticCellsWriter(writer, cache).Write(sheet.SpreadsheetCells);
            Console.WriteLine("written: {0} bytes, {1} cells", stream.Length, sheet.SpreadsheetCells.Items.Count());

            stream.Position = 0;
            var copy = new StaticCalcForm(form.Id);
            var copySheet = copy.Sheets.GetItem(sheet.Name, true);
            var readCache = new UniformIdCache();
            var reader = new PackedBinaryStreamReader(new NoCloseBinaryReader(stream), null,
                r => readCache.ReadReferenceFromBinaryReader(r, copySheet.UniformId));
            readCache.ReadTableFromStream(reader);
            new StaticCellsReader(library, reader, readCache).Read(copySheet.SpreadsheetCells);

            Console.WriteLine("{0} {1}, sheet {2}:", copy.Id.Name, copy.Id.Year, copySheet.Name);
            foreach (var cell in copySheet.SpreadsheetCells.Items)
            {
                var text = new StaticFormulaText();
                cell.PrimaryFormula.Formula?.Accept(text);
                Console.WriteLine("  {0} {1}: {2}", cell.Id, cell.DataBindingName.ToCanonicalString(), text);
            }
            return 0;
        }

        /// <summary>
        /// PresentationRoundTrip form.txt: builds a form's presentation with the part's factory
        /// from the lines of the file (sheets, row and column sizes, cells with their text, cell,
        /// text and value formats, merges, lines, images, print areas), writes it with
        /// FormPresentationStreamWriter (the sheets through SheetPresentationStreamWriter), reads
        /// it back into a new presentation, converts that to the Records model and reads the
        /// record's bytes back; compares both copies with the original. Then applies the lines
        /// after "changes" to another copy read from the stream and prints the delta of each cell
        /// and graphic that differs.
        /// </summary>
        public static int PresentationRoundTrip(string[] args)
        {
            var lines = File.ReadAllLines(args[0]).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")).Select(l => l.Trim()).ToList();
            int changes = lines.IndexOf("changes");
            var folder = Path.GetDirectoryName(Path.GetFullPath(args[0]));
            var factory = new StandardFormPresentationFactory();
            var form = factory.Create(Path.GetFileNameWithoutExtension(args[0]));
            FillPresentation(form, changes < 0 ? lines : lines.Take(changes), folder);

            var stream = new MemoryStream();
            new FormPresentationStreamWriter(new PackedBinaryStreamWriter(new NoCloseBinaryWriter(stream), null)).Write(form);
            stream.Position = 0;
            var read = factory.Create(null);
            new FormPresentationStreamReader(new PackedBinaryStreamReader(stream, null, null)).Read(read);
            var records = new MemoryStream();
            new FormPresentationRecordConverter().Convert(read).Write(records);
            var record = RecordBasedFormPresentationFactory.Create(records.ToArray());
            var compared = new[] { Compared(form, read), Compared(form, record) };
            Console.WriteLine("stream: {0} bytes, read back: {1}", stream.Length, compared[0]);
            Console.WriteLine("records: {0} bytes, read back: {1}", records.Length, compared[1]);

            stream.Position = 0;
            var changed = factory.Create(null);
            new FormPresentationStreamReader(new PackedBinaryStreamReader(stream, null, null)).Read(changed);
            FillPresentation(changed, changes < 0 ? new string[0] : lines.Skip(changes + 1), folder);
            Console.WriteLine("changed copy: {0}", Compared(form, changed));
            foreach (var sheet in form.Sheets.SortedItems)
            {
                var other = changed.GetSheet(sheet.Name, false);
                foreach (var cell in other.SpreadsheetCells.Items.Where(c => sheet.SpreadsheetCells.GetItem(c.CellPosition)?.CompareTo(c) != 0))
                {
                    Console.WriteLine("  {0}!{1}:", sheet.Name, cell.CellPosition);
                    PrintDelta("TextFormat", cell.TextFormat.ToDelta(), "    ");
                    PrintDelta("ValueFormat", cell.ValueFormat.ToDelta(), "    ");
                    if (cell.GetFormattedText(false) != null) PrintDelta("FormattedText", cell.GetFormattedText(false).ToDelta(), "    ");
                }
                foreach (var graphic in other.Graphics.Where(g => !sheet.Graphics.Any(o => o.CompareTo(g) == 0)))
                    PrintDelta(sheet.Name + " graphic " + graphic.Id, graphic is ILineGraphic line ? line.ToDelta() : (object)graphic.ToDelta(), "  ");
            }
            return compared.All(c => c == "equal") ? 0 : 1;
        }

        private static string Compared(IFormPresentation left, IFormPresentation right)
        {
            if (FormPresentationEqualityComparer.Default.Equals(left, right)) return "equal";
            var different = left.Sheets.SortedItems.Where(s => right.GetSheet(s.Name, false) == null || !SheetPresentationEqualityComparer.Default.Equals(s, right.GetSheet(s.Name, false)));
            return "different (" + string.Join(", ", different.Select(s => s.Name).DefaultIfEmpty("the form")) + ")";
        }

        /// <summary>
        /// Prints the members of a delta that carry a value (an Optional with a value), nested deltas
        /// indented.
        /// </summary>
        private static void PrintDelta(string name, object delta, string indent)
        {
            Console.WriteLine(indent + name + ":");
            foreach (var property in delta.GetType().GetProperties().Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(Sollavo.Core.Optional<>)))
            {
                dynamic optional = property.GetValue(delta);
                if (optional == null || !optional.HasValue) continue;
                object value = optional.Value;
                if (value != null && value.GetType().Namespace == typeof(CellPresentationDelta).Namespace)
                    PrintDelta(property.Name, value, indent + "  ");
                else
                    Console.WriteLine("{0}  {1} = {2}", indent, property.Name, Text(value));
            }
        }

        private static string Text(object value)
        {
            if (value is Array array) return string.Join(", ", array.Cast<object>().Select(Text));
            if (value is Sollavo.Core.Layout.Dimension size) return (size.FullPrecision / 20.0) + "pt";
            if (value is Sollavo.Core.Layout.PointDimension point) return "(" + Text(point.X) + ", " + Text(point.Y) + ")";
            return Convert.ToString(value);
        }

        /// <summary>
        /// Fills a form's presentation from lines; each applies to the sheet last named:
        /// "sheet NAME WIDTH HEIGHT" (points), "rows|cols FIRST LAST SIZE" (points), "cell A1 TEXT",
        /// "format A1 ALIGNMENT PATTERN PATTERNARGB BORDER BORDERARGB" (the border on all four
        /// sides; a pattern None stores no colour and reads back black), "font A1 FAMILY POINTS [bold] [italic]", "value A1 TYPE FORMAT", "bind A1 C4"
        /// (the calculation's cell it shows), "merge A1:B1", "line X1 Y1 X2 Y2 WIDTH ARGB", "image X Y
        /// WIDTH HEIGHT FILE", "printarea NAME A1:B9 PAPER TITLE".
        /// </summary>
        private static void FillPresentation(IFormPresentation form, IEnumerable<string> lines, string folder)
        {
            ISheetPresentation sheet = null;
            foreach (var line in lines)
            {
                var f = line.Split(' ');
                var cell = new[] { "cell", "format", "font", "value", "bind" }.Contains(f[0]) ? sheet.SpreadsheetCells.GetOrCreateItem(new MatrixPos(f[1])) : null;
                // The stream names a cell's format by its index in the form's table, which the
                // shared default format has no place in: a new cell takes the table's copy.
                if (cell != null && cell.CellFormat == form.DefaultCellFormat) cell.SetCellFormat(form.DefaultCellFormat);
                switch (f[0])
                {
                    case "sheet":
                        sheet = form.GetSheet(f[1], true);
                        sheet.Width = Points(f[2]);
                        sheet.Height = Points(f[3]);
                        break;
                    case "rows":
                        sheet.RowFormats.ApplyFormat(int.Parse(f[1]), int.Parse(f[2]), new RowFormat(Points(f[3])));
                        break;
                    case "cols":
                        sheet.ColFormats.ApplyFormat(int.Parse(f[1]), int.Parse(f[2]), new ColFormat(Points(f[3])));
                        break;
                    case "cell":
                        cell.GetFormattedText(true).Text = line.Split(new[] { ' ' }, 3)[2];
                        break;
                    case "format":
                        var border = CellBorders.Create(Parse<CellBorderStyle>(f[5]), Argb(f[6]));
                        cell.SetCellFormat(form.AddUniqueCellFormat(new MutableCellFormat
                        {
                            HorizontalAlignment = Parse<HorizontalAlignment>(f[2]), PatternStyle = Parse<CellPatternStyle>(f[3]),
                            PatternForegroundColor = Argb(f[4]), PatternBackgroundColor = Color.White,
                            LeftBorder = border, RightBorder = border, TopBorder = border, BottomBorder = border
                        }));
                        break;
                    case "font":
                        cell.ApplyTextFormat(new TextFormatDelta
                        {
                            Family = Sollavo.Core.Optional.Create(f[2]), Size = Sollavo.Core.Optional.Create(Points(f[3])),
                            Weight = Sollavo.Core.Optional.Create(f.Contains("bold") ? 700 : 400), Italic = Sollavo.Core.Optional.Create(f.Contains("italic"))
                        });
                        break;
                    case "value":
                        cell.ApplyValueFormat(new ValueFormatDelta().WithValueFormatType(Parse<Sollavo.Runtime.Calculation.Formatting.ValueFormatType>(f[2])).WithFormat(f[3]));
                        break;
                    case "bind":
                        cell.BoundCellId = new MatrixPosUniformId(new MatrixPos(f[2]), FormsetUniformIdAxis.MatrixCell);
                        break;
                    case "merge":
                        sheet.Merge(new MatrixRange(f[1]));
                        break;
                    case "line":
                        sheet.CreateLine(new Sollavo.Core.Layout.PointDimension(Points(f[1]), Points(f[2])), new Sollavo.Core.Layout.PointDimension(Points(f[3]), Points(f[4])), Points(f[5]), Argb(f[6]));
                        break;
                    case "image":
                        sheet.CreateImage(new Sollavo.Core.Layout.PointDimension(Points(f[1]), Points(f[2])), Points(f[3]), Points(f[4]), File.ReadAllBytes(Path.Combine(folder, f[5])));
                        break;
                    case "printarea":
                        var area = sheet.PrintAreas.GetItem(f[1], true);
                        area.PrintArea = new MatrixRange(f[2]);
                        area.PaperSize = Parse<PaperSize>(f[3]);
                        area.Title = line.Split(new[] { ' ' }, 5)[4];
                        break;
                }
            }
        }

        private static Sollavo.Core.Layout.Dimension Points(string text) => Sollavo.Core.Layout.Dimension.FromPoints(double.Parse(text, System.Globalization.CultureInfo.InvariantCulture));

        private static Color Argb(string hex) => Color.FromArgb(uint.Parse(hex, System.Globalization.NumberStyles.HexNumber));

        private static T Parse<T>(string name) => (T)Enum.Parse(typeof(T), name);

        /// <summary>
        /// Fills a formset from lines: "meta NAME=VALUE", "cell NAME=VALUE" (values in the legacy
        /// prefixed form: R number, S text, BT/BF, N empty), "form NAME INSTANCE MASTER" and
        /// "sheet NAME"; each line applies to the formset, form or sheet last named.
        /// </summary>
        private static void FillFormset(IFormsetData formset, IEnumerable<string> lines)
        {
            IFormData form = null;
            ISheetData sheet = null;
            foreach (var line in lines.Where(l => l.Trim().Length > 0 && !l.StartsWith("#")))
            {
                var parts = line.Trim().Split(new[] { ' ' }, 2);
                var pair = parts[1].Split(new[] { '=' }, 2);
                var value = pair.Length > 1 ? RuntimeValueProxy<CalcValue>.Proxy.CreateFromMxPrefixedString(pair[1]) : null;
                switch (parts[0])
                {
                    case "form":
                        var f = parts[1].Split(' ');
                        form = formset.Forms.GetItem(FormKey.Create(f[0], int.Parse(f[1])), true);
                        form.MasterId = FormMasterId.Create(2025, f[2]);
                        sheet = null;
                        break;
                    case "sheet":
                        sheet = form.Sheets.GetItem(parts[1], true);
                        break;
                    case "meta":
                        var key = MetadataTypeDescriptorRegistry.Parse(pair[0]) ?? MetadataTypeDescriptorRegistry.GenerateDynamicDescriptor<Variant>(pair[0]);
                        var metadata = sheet != null ? sheet.MetadataValues : form != null ? form.MetadataValues : formset.MetadataValues;
                        metadata.GetItem(key, true).Value = Variant.FromRawValue(value);
                        break;
                    case "cell":
                        var cell = sheet != null ? (INamedCellData)sheet.Cells.GetItem(pair[0], true)
                            : form != null ? (INamedCellData)form.Cells.GetItem(pair[0], true) : formset.Cells.GetItem(pair[0], true);
                        cell.Value = value;
                        break;
                }
            }
        }

        private static void PrintFormset(IFormsetData formset)
        {
            using (var xml = XmlWriter.Create(Console.Out, new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true }))
                new FormsetDataXmlWriter(xml).Write(formset);
            Console.WriteLine();
        }

        /// <summary>
        /// Writes a static formula's components in order as text.
        /// </summary>
        private class StaticFormulaText : IStaticFormulaVisitor
        {
            private readonly List<string> _parts = new List<string>();

            public void VisitFormula(int numComponents) { _parts.Add("[" + numComponents + "]"); }

            public FlowControl VisitValue(CalcValue value) { _parts.Add(RuntimeValueProxy<CalcValue>.Proxy.AsMxPrefixedString(value)); return null; }

            public FlowControl VisitReference(IReference reference) { _parts.Add(reference.ReferenceType + ":" + reference.ReferenceUniformId.ToCanonicalString()); return null; }

            public FlowControl VisitFunction(FunctionId functionId, int numArguments) { _parts.Add("fn" + functionId.IdNumber + "/" + numArguments); return null; }

            public FlowControl VisitFlowControl(FlowControl flow) { _parts.Add(flow.Op + "(" + flow.TrueSpan + "," + flow.FalseSpan + ")"); return null; }

            public override string ToString() { return string.Join(" ", _parts); }
        }

        private static ServerInfoAdapter ServerInfo(string serverList)
        {
            return new ServerInfoAdapter(new CsvServerInfoRepository(serverList));
        }

        private static Sollavo.Runtime.Structure.Generic.StoredItem.IStoredItemDescriptor FormsRecord(string appManifest, string year)
        {
            return new CsvAppManifestRepository(appManifest).Descriptors.First(d =>
                d.Metadata[AppManifestMetadata.Year].AsString == year && d.Metadata[AppManifestMetadata.Type].AsString == AppManifestRecords.Forms);
        }

        private sealed class SynchronousProgress : IProgress<Sollavo.Core.Download.DownloadEventArgs>
        {
            private readonly Action<Sollavo.Core.Download.DownloadEventArgs> _report;

            public SynchronousProgress(Action<Sollavo.Core.Download.DownloadEventArgs> report)
            {
                _report = report;
            }

            public void Report(Sollavo.Core.Download.DownloadEventArgs value)
            {
                _report(value);
            }
        }
    }
}

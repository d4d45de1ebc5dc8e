using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Authentication;
using System.Text;
using System.Threading;
using System.Xml;
using ActiveFormsEngine;
using ISheetData = Sollavo.Runtime.Structure.Forms.Data.ISheetData;
using Sollavo.Core;
using Sollavo.Core.Collections;
using Sollavo.Core.IO;
using Sollavo.Core.Layout;
using Sollavo.Core.Matrix;
using Sollavo.Core.Metadata;
using Sollavo.Core.Storage;
using Sollavo.Core.Storage.FileSystem;
using Sollavo.Core.Storage.Zip;
using Sollavo.Core.UniformId;
using Sollavo.Core.Values;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime;
using Sollavo.Runtime.ActiveModel;
using Sollavo.Runtime.Backup;
using Sollavo.Runtime.Backup.Forms.StoredFormset.Storage;
using Sollavo.Runtime.Backup.Generic.StoredItem.Storage;
using Sollavo.Runtime.Calculation.Formulas.Static;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Forms.Functions;
using Sollavo.Runtime.Forms.Parser;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Parser;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Presentation.Delta;
using Sollavo.Runtime.Presentation.Layout;
using Sollavo.Runtime.Presentation.Records;
using Sollavo.Runtime.Presentation.Rendering;
using Sollavo.Runtime.Presentation.Rendering.Standard;
using Sollavo.Runtime.Presentation.Serialization;
using Sollavo.Runtime.Presentation.Standard;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Structure.Forms;
using Sollavo.Runtime.Structure.Forms.Active;
using Sollavo.Runtime.Structure.Forms.Client;
using Sollavo.Runtime.Structure.Forms.Client.ActiveAdaptor;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Data;
using Sollavo.Runtime.Structure.Forms.Data.LegacyAtxSerialization;
using Sollavo.Runtime.Structure.Forms.Data.Serialization;
using Sollavo.Runtime.Structure.Forms.Data.Standard;
using Sollavo.Runtime.Structure.Forms.Masters;
using Sollavo.Runtime.Structure.Forms.Masters.Storage;
using Sollavo.Runtime.Structure.Forms.Static;
using Sollavo.Runtime.Structure.Forms.Static.Serialization;
using Sollavo.Runtime.Structure.Forms.Static.Standard;
using Sollavo.Runtime.Structure.Forms.StoredFormset;
using Sollavo.Runtime.Structure.Forms.StoredFormset.Storage;
using Sollavo.Runtime.Structure.Generic.StoredItem;
using Sollavo.Runtime.Structure.Generic.StoredItem.Storage;
using Sollavo.Runtime.Structure.Manifests;
using Sollavo.Runtime.Structure.Manifests.App;
using Sollavo.Runtime.Structure.Manifests.App.Storage.Csv;
using Sollavo.Runtime.UI.ViewModel;
using Sollavo.Runtime.UI.ViewModel.Sheet;
using Sollavo.Runtime.UI.ViewModel.Sheet.Elements;
using Sollavo.Runtime.UI.Views.Controls;
using Sollavo.Runtime.UI.Views.Interactivity;
using Sollavo.Runtime.Updating;
using Sollavo.Runtime.Updating.Server;
using Sollavo.Runtime.Updating.Server.Storage.Csv;
using Sollavo.Runtime.Values;
using Sollavo.Runtime.Values.Proxy;

namespace DesktopHost
{
    /// <summary>
    /// The forms update of the forms runtime (Sollavo.Runtime.Forms): the desktop program hands
    /// the updaters its server list (a CSV of Year,Server,ServerType; the "http" entry names the
    /// update server, e.g. the stand-in stubs/FormsUpdateServer on 127.0.0.1) and its folders, and
    /// reports each download's progress and result. It keeps the form masters in a folder of
    /// master folders or of ".sfsfmz" zip files and opens them through FormMasterRepositoryFactory;
    /// it keeps stored formsets and stored items in folders, one container (folder) a formset or
    /// item with its metadata in container.meta, and backs them up into zip containers.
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
                Id = FormMasterId.Create(int.Parse(args[1]), p[0], null, p.Length > 1 && p[1].Length > 0 ? int.Parse(p[1]) : null),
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
            var lines = File.ReadAllLines(args[0]);
            var master = lines.First(l => l.StartsWith("master ")).Split(' ');
            var form = new StaticCalcForm(FormMasterId.Create(int.Parse(master[2]), master[1]));
            var sheet = ParseStaticCells(form, lines, library);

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
        /// "format A1 ALIGNMENT PATTERN PATTERNARGB BORDER BORDERARGB [wrap]" (the border on all
        /// four sides; a pattern None stores no colour and reads back black; wrap: the text wraps
        /// at the cell's width), "font A1 FAMILY POINTS [bold] [italic]", "value A1 TYPE FORMAT", "bind A1 C4 [sheet]"
        /// (the calculation's cell it shows; "sheet": the cell of this sheet, stored as a master's
        /// design binds it, relative to the form, which the active sheet resolves), "tab A1 ORDER" (the
        /// cell takes entries, ORDER-th in the tab order), "merge A1:B1", "line X1 Y1 X2 Y2 WIDTH ARGB", "image X Y
        /// WIDTH HEIGHT FILE", "printarea NAME A1:B9 PAPER TITLE".
        /// </summary>
        private static void FillPresentation(IFormPresentation form, IEnumerable<string> lines, string folder)
        {
            ISheetPresentation sheet = null;
            foreach (var line in lines)
            {
                var f = line.Split(' ');
                var cell = new[] { "cell", "format", "font", "value", "bind", "tab" }.Contains(f[0]) ? sheet.SpreadsheetCells.GetOrCreateItem(new MatrixPos(f[1])) : null;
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
                            WordWrap = f.Contains("wrap"),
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
                        cell.BoundCellId = f.Length > 3 && f[3] == "sheet"
                            ? StaticModelReferenceCreator.ToStaticModelId(FormsetUniformId.CurrentForm.CreateChildId(FormsetUniformIdAxis.Sheet, sheet.Name).CreateChildId(FormsetUniformIdAxis.MatrixCell, new MatrixPos(f[2])), FormsetUniformId.CurrentForm)
                            : new MatrixPosUniformId(new MatrixPos(f[2]), FormsetUniformIdAxis.MatrixCell);
                        break;
                    case "tab":
                        cell.LockState = CellPresentationLockState.Unlocked;
                        cell.TabOrder = int.Parse(f[2]);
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
                if (parts[0] == "attach")
                {
                    formset.Attachments.GetItem(pair[0], true).WriteData(Encoding.UTF8.GetBytes(pair[1]));
                    continue;
                }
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

        /// <summary>
        /// MastersBuild masters.txt dir: builds each master of the file (its static calcs, its
        /// presentation and its descriptor) and saves it through the repositories of
        /// FormMasterRepositoryFactory, as master folders under dir/folder and as zip containers
        /// under dir/zip; prints the files written.
        /// </summary>
        public static int MastersBuild(string[] args)
        {
            var folder = Path.GetDirectoryName(Path.GetFullPath(args[0]));
            var library = new LightFunctionLibrary<CalcValue>();
            var repositories = new[]
            {
                FormMasterRepositoryFactory.CreateWithDirectoryMasters(Directory.CreateDirectory(Path.Combine(args[1], "folder")), library, null),
                FormMasterRepositoryFactory.CreateWithZipMasters(Directory.CreateDirectory(Path.Combine(args[1], "zip")), library, null)
            };
            var masters = new List<Tuple<FormMasterId, string[], IMetadata<Variant>>>();
            foreach (var line in File.ReadAllLines(args[0]).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")).Select(l => l.Trim()))
            {
                var f = line.Split(' ');
                if (f[0] == "master")
                    masters.Add(Tuple.Create(FormMasterId.Create(int.Parse(f[2]), f[1], int.Parse(f[3]), int.Parse(f[4])), new[] { f[5], f[6] }, (IMetadata<Variant>)new DictionaryMetadata<Variant>()));
                else if (f[0] == "meta")
                {
                    var pair = line.Substring(5).Split(new[] { '=' }, 2);
                    var key = MetadataTypeDescriptorRegistry.Parse(pair[0]) ?? MetadataTypeDescriptorRegistry.GenerateDynamicDescriptor<string>(pair[0]);
                    masters.Last().Item3.SetValue(key, (Variant)pair[1]);
                }
            }
            foreach (var m in masters)
            {
                var calcs = new StandardStaticCalcFactory().Create(m.Item1);
                ParseStaticCells(calcs, File.ReadAllLines(Path.Combine(folder, m.Item2[0])), library);
                var presentation = new StandardFormPresentationFactory().Create(m.Item1.Name);
                var file = Path.Combine(folder, m.Item2[1]);
                var lines = File.ReadAllLines(file).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")).Select(l => l.Trim());
                FillPresentation(presentation, lines.TakeWhile(l => l != "changes"), Path.GetDirectoryName(file));
                foreach (var repository in repositories)
                {
                    var master = repository.Masters.GetOrCreateItem(m.Item1, out _);
                    master.SaveStaticCalcs(calcs);
                    master.SaveFormPresentation(presentation);
                    master.UpdateDescriptor(new FormMasterDescriptorAdaptor(m.Item1, m.Item3));
                }
                Console.WriteLine("master {0}: {1} static cells, {2} presentation sheets", m.Item1,
                    calcs.Sheets.Items.Sum(s => s.SpreadsheetCells.Items.Count()), presentation.Sheets.Count);
            }
            foreach (var repository in repositories) repository.Dispose();
            foreach (var file in Directory.GetFiles(args[1], "*", SearchOption.AllDirectories).OrderBy(p => p, StringComparer.Ordinal))
                Console.WriteLine("  {0} ({1} bytes)", file.Substring(args[1].Length).TrimStart(Path.DirectorySeparatorChar), new FileInfo(file).Length);
            return 0;
        }

        /// <summary>
        /// MastersList dir: opens dir/folder with CreateWithDirectoryMasters and dir/zip with
        /// CreateWithZipMasters; lists each repository's descriptors, loads every master's static
        /// calcs and presentation and prints them, and resolves each master's calcs by name alone
        /// (any year, period and version) the way the formsets do.
        /// </summary>
        public static int MastersList(string[] args)
        {
            var library = new LightFunctionLibrary<CalcValue>();
            var repositories = new Dictionary<string, IFormMasterRepository>
            {
                { "folder", FormMasterRepositoryFactory.CreateWithDirectoryMasters(new DirectoryInfo(Path.Combine(args[0], "folder")), library, null) },
                { "zip", FormMasterRepositoryFactory.CreateWithZipMasters(new DirectoryInfo(Path.Combine(args[0], "zip")), library, null) }
            };
            foreach (var pair in repositories)
            {
                Console.WriteLine("{0}:", pair.Key);
                foreach (var descriptor in pair.Value.Descriptors.ToList().OrderBy(d => d.Id))
                    Console.WriteLine("  descriptor {0}: {1}", descriptor.Id,
                        string.Join(", ", descriptor.Metadata.OrderBy(m => m.Id.Name).Select(m => m.Id.Name + "=" + m.Value.AsString)));
                foreach (var master in pair.Value.Masters.Items.OrderBy(m => m.Id))
                {
                    var calcs = master.LoadStaticCalcs();
                    foreach (var sheet in calcs.Sheets.SortedItems)
                    {
                        Console.WriteLine("  {0} static sheet {1}:", master.Id.Name, sheet.Name);
                        foreach (var cell in sheet.SpreadsheetCells.ItemsWithPosition())
                        {
                            var text = new StaticFormulaText();
                            cell.Item.PrimaryFormula.Formula?.Accept(text);
                            Console.WriteLine("    {0} {1}: {2}", cell.Position, cell.Item.DataBindingName.ToCanonicalString(), text);
                        }
                    }
                    var presentation = master.LoadFormPresentation();
                    foreach (var sheet in presentation.Sheets.SortedItems)
                        Console.WriteLine("  {0} presentation sheet {1}: {2}", master.Id.Name, sheet.Name,
                            string.Join(" | ", sheet.SpreadsheetCells.ItemsWithPosition().Where(c => c.Item.GetFormattedText(false) != null)
                                .Select(c => c.Position + " " + c.Item.GetFormattedText(false).Text)));
                }
                var resolver = new DefaultMasterRepositoryStaticCalcFormResolver(pair.Value);
                foreach (var name in pair.Value.Masters.Items.Select(m => m.Id.Name.ToLowerInvariant()).OrderBy(n => n))
                {
                    var calcs = resolver.Resolve(FormMasterId.Create(0, name));
                    Console.WriteLine("  resolved {0}: {1}, {2} cells", name, calcs.Id, calcs.Sheets.Items.Sum(s => s.SpreadsheetCells.Items.Count()));
                }
                pair.Value.Dispose();
            }
            return 0;
        }

        /// <summary>
        /// ManifestServerList root year [manifestName]: the manifest server of the year (its
        /// manifests under root/Years/year/Manifests, the app manifest named manifestName,
        /// AppManifest.csv by default) prints the app manifest's forms record (current and
        /// working) and the form masters that the forms manifest of that record's version lists.
        /// </summary>
        public static int ManifestServerList(string[] args)
        {
            var server = new ManifestServer(args[1], args.Length > 2 ? args[2] : "AppManifest.csv", args[0]);
            foreach (var current in new[] { true, false })
            {
                var record = server.AppRecord(args[1], AppManifestRecords.Forms, current);
                Console.WriteLine("{0} forms record: {1}", current ? "current" : "working",
                    record == null ? "none" : string.Join(", ", record.Metadata.Select(m => m.Id.Name + "=" + m.Value.AsString)));
            }
            var repository = server.FormMasterMetadataRepository();
            if (repository == null)
            {
                Console.WriteLine("no forms manifest");
                return 1;
            }
            foreach (var descriptor in repository.Descriptors)
                Console.WriteLine("master {0}: {1}", descriptor.Id.AsString,
                    string.Join(", ", descriptor.Metadata.Select(m => m.Id.Name + "=" + m.Value.AsString)));
            return 0;
        }

        /// <summary>
        /// Fills a static calc form from lines: "sheet NAME", then one line a cell, "CELL name
        /// =formula" (the name its value is bound to; the formula parsed by the formula language;
        /// an entered cell has none); "master" lines are the caller's. Returns the sheet last named.
        /// </summary>
        private static IStaticCalcSheet ParseStaticCells(IStaticCalcForm form, IEnumerable<string> lines, LightFunctionLibrary<CalcValue> library)
        {
            var parsingHost = new StaticCalcParsingHost(library);
            IStaticCalcSheet sheet = null;
            foreach (var parts in lines.Where(l => l.Trim().Length > 0 && !l.StartsWith("#")).Select(l => l.Trim().Split(new[] { ' ' }, 3)))
            {
                if (parts[0] == "sheet") sheet = form.Sheets.GetItem(parts[1], true);
                else if (parts[0] != "master")
                {
                    var cell = sheet.SpreadsheetCells.GetOrCreateItem(new MatrixPos(parts[0]));
                    cell.DataBindingName = FormsetUniformId.CurrentForm.CreateChildId(FormsetUniformIdAxis.NamedCell, parts[1]);
                    if (parts.Length > 2 && !parsingHost.Parse(cell, cell.PrimaryFormula.GetFormulaBuilder(), parts[2]))
                        Console.WriteLine("{0}: parse error in {1}", parts[0], parts[2]);
                }
            }
            return sheet;
        }



        /// <summary>
        /// Parses a master's formulas as the forms designer stores them: a cell or range on the
        /// formula's own sheet (CurrentSheet), a name as the form's (CurrentForm), by the portable
        /// static-model references.
        /// </summary>
        private class StaticCalcParsingHost : ParsingHost
        {
            public StaticCalcParsingHost(LightFunctionLibrary<CalcValue> library)
                : base(library, new FormsAstParser(), StaticModelReferenceCreator.Creator)
            {
            }

            public override IReference CreateReference(INavigableByUniformId context, AstReference astReference, bool forcePortable)
            {
                var creator = StaticModelReferenceCreator.Creator;
                switch (astReference.ReferenceType)
                {
                    case AstReferenceType.LocalCell:
                        var cell = ((AstLocalCellReference)astReference).Cell;
                        return creator.CreateMatrixCellReference(context.UniformId,
                            FormsetUniformId.CurrentSheet.CreateChildId(FormsetUniformIdAxis.MatrixCell, cell.Position), cell.RowIsAbsolute, cell.ColumnIsAbsolute);
                    case AstReferenceType.LocalRange:
                        var range = (AstLocalRangeReference)astReference;
                        return creator.CreateRangeReference(context.UniformId, FormsetUniformId.CurrentSheet, range.Position,
                            range.Cell1.RowIsAbsolute, range.Cell1.ColumnIsAbsolute, range.Cell2.RowIsAbsolute, range.Cell2.ColumnIsAbsolute);
                    case AstReferenceType.LocalName:
                        return creator.CreateIndirectReference(context.UniformId,
                            FormsetUniformId.CurrentForm.CreateChildId(FormsetUniformIdAxis.GlobalName, ((AstSimpleNameReference)astReference).Name));
                    default:
                        throw new NotSupportedException("a master's formula names only its own sheet's cells and its form's names: " + astReference);
                }
            }
        }

        /// <summary>
        /// The formset store in a folder: a "Formset" container for each formset (a folder, or
        /// what the builder given makes), holding its "FormsetData" and an "Attachments" container
        /// of "AttachmentData" contents (the layout StoredFormsetContainerAdapter and
        /// AttachmentAdapter read and write).
        /// </summary>
        private static StoredFormsetRepositoryContainer OpenFormsetRepository(string folder, IContainerBuilder builder = null)
        {
            var folders = new FileBasedContainerBuilder();
            builder = builder ?? folders;
            var reader = builder.GetContainerMetadataReader("container.meta");
            var writer = builder.GetContainerMetadataWriter("container.meta");
            var attachments = new ContainerDefinition(builder.ContainerFactory, reader, writer);
            attachments.AddContentType("AttachmentData", new ContentDefinition(builder.SameContainerContentFactory));
            var formset = new ContainerDefinition(builder.ContainerFactory, reader, writer);
            formset.AddContentType("FormsetData", new ContentDefinition(builder.SameContainerContentFactory));
            formset.AddContainerType("Attachments", attachments);
            var formsets = new ContainerDefinition(folders.ContainerFactory, folders.GetContainerMetadataReader("container.meta"), folders.GetContainerMetadataWriter("container.meta"));
            formsets.AddContainerType("Formset", formset);
            var root = new Container(null, ContainerKey.Create("Formsets", "Formsets"), new ContainerContext((Variant)folder, false), formsets);
            return new StoredFormsetRepositoryContainer(new FormsetDataFactory(), root, folders.GetContainerObservableSubjectHost(root), null);
        }

        /// <summary>
        /// FormsetStore formsets.txt folder password: saves each formset of the file into the
        /// store in the folder and gives it the password, lists the stored formsets, loads each
        /// back with the password and prints it; a wrong password is refused.
        /// </summary>
        public static int FormsetStore(string[] args)
        {
            var factory = new FormsetDataFactory();
            using (var repository = OpenFormsetRepository(args[1]))
            {
                repository.ItemsAdded.Subscribe(id => Console.WriteLine("added {0}", id));
                foreach (var block in Blocks(File.ReadAllLines(args[0]), "formset"))
                {
                    var id = FormsetId.New();
                    var data = factory.Create(id.ToString());
                    FillFormset(data, block);
                    repository.Save(new PersistableFormsetData(id, data));
                    var descriptor = repository.GetDescriptorById(id);
                    descriptor.SetPassword(null, args[2]);
                    repository.UpdateFormsetDescriptor(descriptor);
                }
                foreach (var descriptor in repository.FormsetDescriptors.ToList().OrderBy(d => Text(d.Metadata, "ClientName")))
                    Console.WriteLine("stored {0}: {1}, saved {2} times", descriptor.Id, Text(descriptor.Metadata, "ClientName"), Text(descriptor.Metadata, "SavedCount"));
                int refused = 0;
                foreach (var stored in repository.StoredFormsets.Items.ToList())
                {
                    var data = stored.Load(args[2]);
                    Console.WriteLine("loaded {0}: {1}; cells {2}; attachments {3}", stored.Id, Text(data.AsMetadata(), "ClientName"),
                        string.Join(", ", data.Cells.SortedItems.Select(c => c.Id + "=" + Variant.FromRawValue(c.Value).AsString)),
                        string.Join(", ", data.Attachments.Items.Select(a => a.Id.AsString + " (" + Encoding.UTF8.GetString(a.ReadData()) + ")")));
                    try
                    {
                        stored.Load(args[2] + "?");
                        Console.WriteLine("wrong password accepted for {0}", stored.Id);
                    }
                    catch (InvalidCredentialException)
                    {
                        refused++;
                    }
                }
                Console.WriteLine("wrong password refused for {0} of {1}", refused, repository.StoredFormsets.Count);
                return refused == repository.StoredFormsets.Count ? 0 : 1;
            }
        }

        /// <summary>
        /// StoredItems preparers.txt folder: saves each preparer of the file as a stored item
        /// (StoredItemRepositoryFactory), lists the descriptors, changes one descriptor's value and
        /// loads that item (which takes the change in), then deletes the other items.
        /// </summary>
        public static int StoredItems(string[] args)
        {
            // The program registers its metadata keys, so that values read back by name are these.
            MetadataTypeDescriptorRegistry.RegisterDescriptors(typeof(PreparerMetadata).GetFields()
                .Select(f => f.GetValue(null)).OfType<MetadataTypeDescriptor>().ToList());
            var builder = new FileBasedContainerBuilder(path => true);
            var repository = StoredItemRepositoryFactory<BasicStoredItem>.Create("Preparer", new ContainerContext((Variant)args[1], false), builder, builder);
            repository.ItemsAdded.Subscribe(id => Console.WriteLine("added {0}", id.AsString));
            repository.ItemsDeleted.Subscribe(id => Console.WriteLine("deleted {0}", id.AsString));
            foreach (var block in Blocks(File.ReadAllLines(args[0]), "item"))
            {
                var item = new BasicStoredItem();
                foreach (var pair in block.Select(l => l.Split(new[] { '=' }, 2)))
                    item.MetadataValues.GetItem(MetadataTypeDescriptorRegistry.Parse(pair[0]), true).Value = Value(pair[1]);
                bool created;
                repository.Items.GetOrCreateItem(item.Id, out created).Save(item);
            }
            var descriptors = repository.Descriptors.ToList().OrderBy(d => d.GetValue(PreparerMetadata.PreparerLastNameName).AsString).ToList();
            foreach (var descriptor in descriptors)
                Console.WriteLine("stored {0}: {1} {2}, ERO {3}, DCN {4}", descriptor.Id.AsString, descriptor.GetValue(PreparerMetadata.PreparerFirstNameName).AsString,
                    descriptor.GetValue(PreparerMetadata.PreparerLastNameName).AsString, descriptor.GetValue(PreparerMetadata.PreparerIsEROName).AsString,
                    descriptor.GetValue(PreparerMetadata.PreparerDCNCounterName).AsString);
            Console.WriteLine("EROs: {0}", string.Join(", ", repository.Descriptors.Where(d => d.Equals(PreparerMetadata.PreparerIsEROName, true))
                .Select(d => d.GetValue(PreparerMetadata.PreparerLastNameName).AsString)));

            var first = repository.GetDescriptorById(descriptors[0].Id);
            first.Metadata[PreparerMetadata.PreparerDCNCounter] = first.Metadata[PreparerMetadata.PreparerDCNCounter].AsInt32 + 1;
            repository.UpdateDescriptor(first);
            var loaded = repository.Items.GetItem(first.Id).Load();
            Console.WriteLine("loaded {0}: {1}", loaded.Id, string.Join(", ", loaded.MetadataValues.SortedItems.Select(v => v.Id.Name + "=" + v.Value.AsString)));
            foreach (var descriptor in descriptors.Skip(1))
                repository.Items.GetItem(descriptor.Id).Delete();
            Console.WriteLine("items left: {0}", repository.Descriptors.Count());
            return 0;
        }

        /// <summary>
        /// The lines after each line that is the word given (comments and blank lines left out).
        /// </summary>
        private static IEnumerable<List<string>> Blocks(IEnumerable<string> lines, string start)
        {
            List<string> block = null;
            foreach (var line in lines.Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
            {
                if (line == start || line.StartsWith(start + " "))
                {
                    if (block != null) yield return block;
                    block = new List<string>();
                }
                else block.Add(line);
            }
            if (block != null) yield return block;
        }


        private static Variant Value(string text)
        {
            bool flag;
            int number;
            if (bool.TryParse(text, out flag)) return flag;
            if (int.TryParse(text, out number)) return number;
            return text;
        }

        private static string Text(IMetadata<Variant> metadata, string name)
        {
            var key = MetadataTypeDescriptorRegistry.Parse(name);
            return key != null && metadata.HasValue(key) ? metadata.GetValue(key).AsString : "";
        }


        /// <summary>
        /// FormsetBackup folder backupFolder [id...]: backs up the formsets with the ids (their
        /// Guids as FormsetStore prints them), or, with no id, those that need backing up; prints
        /// each result and then the backups kept.
        /// </summary>
        public static int FormsetBackup(string[] args)
        {
            var service = BuildService(args[0], args[1]);
            var ids = args.Length > 2
                ? args.Skip(2).Select(a => new FormsetId(Guid.Parse(a))).ToList()
                : service.NeedsBackingUp.Select(d => d.Id).ToList();
            service.Backup(ids);
            PrintResults(service.Results, Describe);
            foreach (var backup in service.AvailableForRestoreOrderedGrouped.OrderBy(g => g.First().Id.Id).SelectMany(g => g))
                Console.WriteLine("backup {0} \"{1}\" version {2}", backup.Id, ((FormsetBackupId)backup.Id).Name, ((FormsetBackupId)backup.Id).Version);
            return service.Results.All(r => (bool)r.Result) ? 0 : 1;
        }

        /// <summary>
        /// FormsetRestore folder backupFolder restore|copy|skip|cancel id[:version]...: restores the
        /// newest backup (or the version given) of each formset; where the formset is still in the
        /// store the second argument says what to do (overwrite it, restore a copy under a new
        /// id and name, skip it, cancel it). Prints each result and then the formsets stored.
        /// </summary>
        public static int FormsetRestore(string[] args)
        {
            var service = BuildService(args[0], args[1]);
            var action = Actions[args[2]];
            service.DuplicatingRestore += (sender, e) =>
            {
                Console.WriteLine("{0} \"{1}\" is in the store: {2}", e.ItemType, e.ItemName, action);
                e.Action = action;
            };
            var backups = service.AvailableForRestore.ToList();
            var ids = new List<FormsetId>();
            foreach (var arg in args.Skip(3))
            {
                var parts = arg.Split(':');
                var guid = Guid.Parse(parts[0]);
                var versions = backups.Select(d => (FormsetBackupId)d.Id).Where(i => i.Id == guid).OrderBy(i => i.Version).ToList();
                var id = parts.Length > 1 ? versions.FirstOrDefault(i => i.Version == int.Parse(parts[1])) : versions.LastOrDefault();
                // An id with no backup is handed on as it is, and the service reports it.
                ids.Add(id ?? new FormsetId(guid));
            }
            service.Restore(ids);
            PrintResults(service.Results, Describe);
            var live = OpenFormsetRepository(args[0]);
            foreach (var stored in live.StoredFormsets.Items.ToList().OrderBy(f => f.Id.Id))
            {
                var data = stored.LoadSecure();
                Console.WriteLine("stored {0} \"{1}\", saved {2} times; cells {3}", stored.Id, Text(data.AsMetadata(), StandardMetadataTypes.NameName), data.AsMetadata().GetValue(StorageMetadata.SavedCount).AsString,
                    string.Join(", ", data.Cells.SortedItems.Select(c => c.Id + "=" + Variant.FromRawValue(c.Value).AsString)));
            }
            return service.Results.All(r => (bool)r.Result || r.Action == ServiceAction.RestoreCancel) ? 0 : 1;
        }

        /// <summary>
        /// StoredItemBackup folder backupFolder [id...]: backs up the preparers (stored items) that
        /// StoredItems keeps in the folder (ClientStoredItemBackupService; all that need it when
        /// no id is given), each backup a zip container in the backup folder, three kept an item;
        /// prints each result and then the backups kept.
        /// </summary>
        public static int StoredItemBackup(string[] args)
        {
            var service = ItemService(args[0], args[1]);
            var ids = args.Length > 2 ? args.Skip(2).Select(a => (Variant)a).ToList() : service.NeedsBackingUp.Select(d => d.Id).ToList();
            service.Backup(ids);
            PrintResults(service.Results, id => id.AsString);
            foreach (var backup in service.AvailableForRestore.OrderBy(d => d.Id.AsString))
                Console.WriteLine("backup {0} of {1}", backup.Id.AsString, BackupOf(backup));
            return service.Results.All(r => (bool)r.Result) ? 0 : 1;
        }

        /// <summary>
        /// StoredItemRestore folder backupFolder restore|copy|skip|cancel id[:version]...: restores
        /// the newest backup (or the version given) of each stored item, as FormsetRestore does;
        /// prints each result and then the items stored.
        /// </summary>
        public static int StoredItemRestore(string[] args)
        {
            var service = ItemService(args[0], args[1]);
            var action = Actions[args[2]];
            service.DuplicatingRestore += (sender, e) =>
            {
                Console.WriteLine("{0} {1} is in the store: {2}", e.ItemType, e.Data.AsString, action);
                e.Action = action;
            };
            var backups = service.AvailableForRestore.ToList();
            var ids = new List<Variant>();
            foreach (var arg in args.Skip(3))
            {
                var parts = arg.Split(':');
                var versions = backups.Where(d => d.Metadata.GetValue(StorageMetadata.BackupId).AsString == parts[0])
                    .OrderBy(d => d.Metadata.GetValue(StorageMetadata.BackupVersionCount).AsInt32).ToList();
                var backup = parts.Length > 1
                    ? versions.FirstOrDefault(d => d.Metadata.GetValue(StorageMetadata.BackupVersionCount).AsInt32 == int.Parse(parts[1]))
                    : versions.LastOrDefault();
                ids.Add(backup != null ? backup.Id : (Variant)arg);
            }
            service.Restore(ids);
            PrintResults(service.Results, id => id.AsString);
            foreach (var descriptor in service.AvailableForBackup.OrderBy(d => d.Id.AsString))
                Console.WriteLine("stored {0}, saved {1} times", descriptor.Id.AsString, descriptor.Metadata.GetValue(StorageMetadata.SavedCount).AsString);
            return service.Results.All(r => (bool)r.Result || r.Action == ServiceAction.RestoreCancel) ? 0 : 1;
        }

        private static ClientStoredItemBackupService<BasicStoredItem> ItemService(string folder, string backupFolder)
        {
            var folders = new FileBasedContainerBuilder();
            var items = StoredItemRepositoryFactory<BasicStoredItem>.Create("Preparer", new ContainerContext((Variant)folder, false), folders, folders);
            var backups = StoredItemRepositoryFactory<BasicStoredItem>.Create("Preparer", new ContainerContext((Variant)backupFolder, false), folders, new ZipBasedContainerBuilder());
            return new ClientStoredItemBackupService<BasicStoredItem>("Preparer", new BackupServiceConfiguration(3), items, backups);
        }

        private static string BackupOf(IStoredItemDescriptor backup)
        {
            return backup.Metadata.GetValue(StorageMetadata.BackupId).AsString + ", version " + backup.Metadata.GetValue(StorageMetadata.BackupVersionCount).AsString;
        }

        private static readonly Dictionary<string, ServiceAction> Actions = new Dictionary<string, ServiceAction>
        {
            { "restore", ServiceAction.Restore },
            { "copy", ServiceAction.RestoreCopy },
            { "skip", ServiceAction.RestoreSkip },
            { "cancel", ServiceAction.RestoreCancel }
        };

        private static IBackupService<IFormsetDescriptor, FormsetId> BuildService(string folder, string backupFolder)
        {
            // The program registers the standard metadata keys, so that a formset's Name reads
            // back as the Name the backups are keyed and named by.
            if (MetadataTypeDescriptorRegistry.Parse(StandardMetadataTypes.NameName) == null)
                MetadataTypeDescriptorRegistry.RegisterDescriptor(StandardMetadataTypes.Name);
            var builder = new FormsetBackupServiceBuilder(folder);
            builder.Build(backupFolder);
            return builder.BackupService;
        }

        private static void PrintResults<TId>(IEnumerable<ServiceResult<TId, object>> results, Func<TId, string> describe)
            where TId : IComparable<TId>, IEquatable<TId>
        {
            foreach (var result in results)
                Console.WriteLine("{0} {1}{2}: {3}", result.Action, describe(result.Id), string.IsNullOrEmpty(result.Name) ? "" : " \"" + result.Name + "\"",
                    result.Result.Match(message => message.ToString(), exception => "failed, " + exception.Message));
        }

        private static string Describe(FormsetId id)
        {
            var backupId = id as FormsetBackupId;
            return backupId == null ? id.ToString() : id + " version " + backupId.Version;
        }

        /// <summary>
        /// The desktop program's builder of the formset backup service: the store is FormsetStore's
        /// folder, the configuration names the backup folder. Each backup version is a zip
        /// archive in that folder, laid out as the store's formsets are.
        /// </summary>
        private sealed class FormsetBackupServiceBuilder : BackupServiceBuilderBase<IFormsetDescriptor, FormsetId>
        {
            private readonly string _folder;

            public FormsetBackupServiceBuilder(string folder)
            {
                _folder = folder;
            }

            protected override int MaxVersionCount
            {
                get { return 3; }
            }

            protected override IBackupService<IFormsetDescriptor, FormsetId> BuildService(string configuration)
            {
                return new ClientStoredFormsetBackupService("Formset", ServiceConfiguration,
                    OpenFormsetRepository(_folder), OpenFormsetRepository(configuration, Builder));
            }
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

        /// <summary>
        /// FormsetOpen store id masters [cell=value ...]: opens the stored formset (LoadStored),
        /// wraps it in FormsetAdapter and prints each form's cells (formula and value); watches
        /// each form's names with ObserveCellValue; sets each cell given (a cell is
        /// "[FORM]SHEET!A1", a value is in the legacy prefixed form: R number, S text, BT/BF
        /// yes/no; an empty value takes the entry away), printing the named cells notified; then
        /// prints the recalculated cells.
        /// </summary>
        public static int FormsetOpen(string[] args)
        {
            return LoadStored(args, (active, engine) =>
            {
                var formset = new FormsetAdapter(active);
                Console.WriteLine("opened {0}: {1} forms", formset.Id, formset.FormCount);
                PrintCells(formset);
                var watches = formset.Forms.Select(form => formset
                    .ObserveCellValue(form.FormKey, ((FormAdapter)form).Inner.NamedReferences.Items.Select(n => n.Name).ToList())
                    .Subscribe(cell => Console.WriteLine("  notified {0}: {1}", CellText(cell), ValueText(cell.Value)))).ToList();
                foreach (var pair in args.Skip(3).Select(a => a.Split(new[] { '=' }, 2)))
                {
                    var cell = formset.GetCell(pair[0]);
                    Console.WriteLine("set {0} to {1}", CellText(cell), pair[1].Length == 0 ? "(no entry)" : pair[1]);
                    cell.Value = pair[1].Length == 0 ? RuntimeValue.Unset
                        : RuntimeValue.FromRawValue(RuntimeValueProxy<CalcValue>.Proxy.CreateFromMxPrefixedString(pair[1]));
                }
                watches.ForEach(w => w.Dispose());
                Console.WriteLine("recalculated:");
                PrintCells(formset);
            });
        }

        /// <summary>
        /// Loads the stored formset with the id args[1] from the store FormsetStore made in args[0]
        /// (with the password its descriptor keeps) through FormsetLoader over the engine stand-in
        /// and the masters MastersBuild made in args[2] (a folder of master folders), and hands it
        /// and the engine to the job; an id not in the store is refused.
        /// </summary>
        private static int LoadStored(string[] args, Action<IActiveFormset, ActiveFormsetFactory> job)
        {
            // The program runs the forms runtime's initializer at its start (its reference naming).
            ModuleInitializer.Run();
            using (var masters = FormMasterRepositoryFactory.CreateWithDirectoryMasters(new DirectoryInfo(args[2]), new LightFunctionLibrary<CalcValue>(), null))
            using (var repository = OpenFormsetRepository(args[0]))
            {
                var stored = repository.StoredFormsets.GetItem(FormsetId.Parse(args[1]));
                if (stored == null)
                {
                    Console.Error.WriteLine("no stored formset {0}", args[1]);
                    return 1;
                }
                var engine = new ActiveFormsetFactory(masters);
                job(new FormsetLoader(engine).Load(stored), engine);
                return 0;
            }
        }

        private static void PrintCells(IFormset formset)
        {
            foreach (var form in formset.Forms.OrderBy(f => f.FormKey))
                foreach (var sheet in form.Sheets.OrderBy(s => s.Id))
                    foreach (var cell in sheet.Cells.OrderBy(c => c.Pos))
                        Console.WriteLine("  {0} {1}: {2}", CellText(cell), cell.Formula.Length == 0 ? "(no formula)" : "=" + cell.Formula, ValueText(cell.Value));
        }

        private static string CellText(ICell cell)
        {
            return "[" + cell.Sheet.Form.FormKey.Name + "]" + cell.Sheet.Name + "!" + cell.Pos.ToString(false, false);
        }

        private static string ValueText(RuntimeValue value)
        {
            return value.RawValue.IsSet ? Variant.FromRawValue(value.RawValue).AsString : "(unset)";
        }

        /// <summary>
        /// FormsetDuplicate store id masters: loads the stored formset (LoadStored), copies it with
        /// ActiveFormsetDuplicator into the program's formset host, and prints the copy's cells
        /// (values and formulas) and its data.
        /// </summary>
        public static int FormsetDuplicate(string[] args)
        {
            return LoadStored(args, (source, engine) =>
            {
                var copy = new ActiveFormsetDuplicator().DuplicateFormset(source, new ActiveFormsetHost(engine));
                Console.WriteLine("loaded {0}: {1} forms; copied to {2}", args[1], source.Forms.Count, copy.Name);
                foreach (var form in copy.Forms.SortedItems)
                    foreach (var sheet in form.Sheets.SortedItems)
                        foreach (var cell in sheet.SpreadsheetCells.Items)
                            Console.WriteLine("  {0} {1} {2}: entered {3}, calculated {4}, formula {5}", form.Id, sheet.Name, cell.Position,
                                RuntimeValueProxy<CalcValue>.Proxy.ToDebugString(cell.EnteredValue), RuntimeValueProxy<CalcValue>.Proxy.ToDebugString(cell.CalculatedValue),
                                cell.FormulaSlot.Formula == null ? "none" : cell.UnparseFormula());
                PrintFormset(copy.Data);
            });
        }

        /// <summary>
        /// RenderSheet masters form sheet out.png|out.html [store id]: lays out the sheet of the
        /// form master's presentation (masters: a folder of master folders, MastersBuild's
        /// dir/folder) with SheetLayout, its cells' values from the stored formset given (opened as
        /// FormsetOpen opens it, through ActiveModelCalcModelAdaptor over the form's active sheet),
        /// else empty (EmptySheetCalcModelAdaptor), and renders the whole page with
        /// StaticSheetRenderer: to a PNG through the GDI+ target at 96 dpi, or to HTML.
        /// </summary>
        public static int RenderSheet(string[] args)
        {
            if (args.Length < 6)
                return Render(args, new EmptySheetCalcModelAdaptor());
            int result = 1;
            int loaded = LoadStored(new[] { args[4], args[5], args[0] }, (active, engine) =>
            {
                var form = active.Forms.Items.FirstOrDefault(f => string.Equals(f.Id.Name, args[1], StringComparison.OrdinalIgnoreCase));
                var sheet = form?.Sheets.GetItem(args[2]);
                if (sheet == null)
                    Console.Error.WriteLine("no sheet {0} of a form {1} in the formset", args[2], args[1]);
                else
                    result = Render(args, new ActiveModelCalcModelAdaptor(sheet));
            });
            return loaded != 0 ? loaded : result;
        }

        private static int Render(string[] args, ICalcModelAdaptor values)
        {
            using (var masters = FormMasterRepositoryFactory.CreateWithDirectoryMasters(new DirectoryInfo(args[0]), new LightFunctionLibrary<CalcValue>(), null))
            {
                var master = masters.Masters.Items.FirstOrDefault(m => string.Equals(m.Id.Name, args[1], StringComparison.OrdinalIgnoreCase));
                var sheet = master?.LoadFormPresentation().GetSheet(args[2], false);
                if (sheet == null)
                {
                    Console.Error.WriteLine("no sheet {0} of a master {1}", args[2], args[1]);
                    return 1;
                }
                // The whole page, at 96 dpi.
                var mapping = ViewportMapping.Create(sheet.Width, sheet.Height, 96, 96);
                IStaticSheetRenderer renderer = StaticSheetRenderer.Default;
                if (args[3].EndsWith(".html", StringComparison.OrdinalIgnoreCase))
                    renderer.Render(new HtmlStaticRenderTarget(new FileInfo(args[3]), sheet.Width, sheet.Height, 96, 96), mapping, sheet, values, new DefaultValueFormattingServices());
                else
                    using (var image = new System.Drawing.Bitmap(mapping.DeviceViewport.Width, mapping.DeviceViewport.Height))
                    {
                        image.SetResolution(96, 96);
                        using (var graphics = System.Drawing.Graphics.FromImage(image))
                            graphics.Clear(System.Drawing.Color.White);
                        renderer.Render(new ImageStaticRenderTarget(image), mapping, sheet, values, new DefaultValueFormattingServices());
                        image.Save(args[3], System.Drawing.Imaging.ImageFormat.Png);
                    }
                Console.WriteLine("rendered {0} {1} ({2} x {3} pixels at 96 dpi): {4}, {5} bytes", master.Id, sheet.Name,
                    mapping.DeviceViewport.Width, mapping.DeviceViewport.Height, args[3], new FileInfo(args[3]).Length);
                return 0;
            }
        }

        /// <summary>
        /// SheetDrive masters store id form sheet action...: opens the stored formset (as
        /// FormsetOpen does) and the form's sheet view over it, then runs the actions in order:
        /// "A1=text" selects the cell, begins an edit, types the text and commits it; "tab",
        /// "shift-tab" (the tab order commands, else the Tab key's handler), "up", "down", "left",
        /// "right" (the arrow keys' handler), "goto:B3" (SetCell), "print" (active cell, selection, editing state,
        /// the cell's text as the view shows it), "show:B5" (a cell's text as the view shows it).
        /// After each action it prints what changed. The view is made as the desktop program
        /// makes it: a formset view (FormsetViewModelBase) whose form views (FormViewModelBase) get
        /// their sheet views (HierarchicalSheetViewModel) from a form view manager
        /// (FormViewManager) over the form's presentation and its cells (CalcModelAdaptor), with the
        /// default services and an element factory that makes its RichEditViewModel cell editor;
        /// keys go through the view model's commands and its key handler
        /// (ClientAppSheetUiEventHandler).
        /// </summary>
        public static int SheetDrive(string[] args)
        {
            int result = 1;
            int loaded = LoadStored(new[] { args[1], args[2], args[0] }, (active, engine) =>
            {
                using (var masters = FormMasterRepositoryFactory.CreateWithDirectoryMasters(new DirectoryInfo(args[0]), new LightFunctionLibrary<CalcValue>(), null))
                {
                    var formset = new FormsetAdapter(active);
                    var form = formset.Forms.FirstOrDefault(f => string.Equals(f.FormKey.Name, args[3], StringComparison.OrdinalIgnoreCase));
                    var view = form == null ? null : CreateSheetView(formset, key => masters.Masters.Items.FirstOrDefault(m => string.Equals(m.Id.Name, key.Name, StringComparison.OrdinalIgnoreCase))?.LoadFormPresentation(), form.FormKey, args[4]);
                    if (view == null)
                    {
                        Console.Error.WriteLine("no sheet {0} of a form {1} in the formset and its master", args[4], args[3]);
                        return;
                    }
                    Console.WriteLine("opened {0} {1}: {2} cell elements", form.FormKey, view.Name, view.Cells.Count());
                    var state = State(view);
                    foreach (var action in args.Skip(5))
                    {
                        Run(view, action);
                        var now = State(view);
                        Console.WriteLine("{0}: {1}", action, string.Join(", ", now.Where(p => !state.TryGetValue(p.Key, out var old) || old != p.Value || action == "print")
                            .Select(p => p.Key + " " + p.Value).DefaultIfEmpty("no change")));
                        state = now;
                    }
                    view.Dispose();
                    result = 0;
                }
            });
            return loaded != 0 ? loaded : result;
        }

        /// <summary>
        /// The sheet view as the program makes it: a formset view over the formset opens a form
        /// view for each form that has a presentation (none: its master is missing), whose view manager builds a sheet view for each sheet of the
        /// form's presentation (its cells through CalcModelAdaptor over the form's sheet, the
        /// default services with the cell editor); the form's sheet is made active, shown (laid
        /// out) and activated (the first cell that takes entries is selected).
        /// </summary>
        public static SheetViewModel CreateSheetView(IFormset formset, Func<FormKey, IFormPresentation> presentations, FormKey formKey, string sheetName)
        {
            var formsetView = new HostFormsetView(formset, presentations);
            formsetView.InitializeViewModel();
            var formView = formsetView.GetFormView(formKey);
            var view = formView?.SheetViews.FirstOrDefault(v => string.Equals(v.Name, sheetName, StringComparison.OrdinalIgnoreCase));
            if (view == null)
                return null;
            formsetView.ActiveSheetView = view;
            view.SheetUiEventHandler = new ClientAppSheetUiEventHandler();
            view.IsVisible = true;
            view.Activate();
            return view;
        }

        private sealed class HostFormsetView : FormsetViewModelBase<IFormset, IForm, HostFormsetView, HostFormView, HostSheetView>
        {
            private readonly Func<FormKey, IFormPresentation> _presentations;

            public HostFormsetView(IFormset formset, Func<FormKey, IFormPresentation> presentations) : base(formset)
            {
                _presentations = presentations;
            }

            public override void AddForm(FormMasterId id) => throw new NotSupportedException("forms are added to the formset, not through its view");
            public override void Recalculate() => ActiveSheetView?.Recalculate();
            public override Guid GetFormsetGuid(IFormset formset) => Guid.Empty;
            public override FormKey GetFormKey(IForm form) => form.FormKey;
            public override bool AutoOpenForm(IForm form) => _presentations(form.FormKey) != null;
            public override HostFormView CreateFormView(IForm form, IFormViewManager<HostFormView> formViewManager) => new HostFormView(this, form, formViewManager);
            public override IEnumerable<IForm> GetFormsFromFormset(IFormset formset) => formset.Forms;
            public override IFormViewManager<HostFormView> GetFormViewManager(FormKey formKey) => new HostFormViewManager(Formset.GetForm(formKey), formKey, _presentations(formKey));
            public override IEnumerable<Sollavo.Runtime.Reference.IReference> GetCellPrecedents(ICellBase cell, string navigationMode) => Enumerable.Empty<Sollavo.Runtime.Reference.IReference>();
            protected override ICellBase GetCell(FormKey formKey, string definedName) => null;
            protected override ICellBase GetCell(Sollavo.Core.UniformId.IUniformId cellUniformId) => null;
            protected override FormKey GetFormKeyFromName(Sollavo.Core.UniformId.IUniformId context, string formName) => Formset.Forms.First(f => f.FormKey.Name == formName).FormKey;
        }

        private sealed class HostFormView : FormViewModelBase<IFormset, IForm, HostFormsetView, HostFormView, HostSheetView>, IInternalViewModel
        {
            public HostFormView(HostFormsetView parent, IForm form, IFormViewManager<HostFormView> formViewManager) : base(parent, form, formViewManager)
            {
            }

            public override FormKey FormKey => Form.FormKey;

            public void SetIndex(int idx)
            {
            }

            protected override Sollavo.Core.UniformId.INavigableByUniformId GetViewContextForSheet(ISheetViewInfo view) =>
                Form.Sheets.FirstOrDefault(s => string.Equals(s.Name, view.DisplayName, StringComparison.OrdinalIgnoreCase));

            protected override bool AutoOpenView(Sollavo.Core.UniformId.INavigableByUniformId viewContext, IFormViewManager<HostFormView> formViewManager, out Guid viewId)
            {
                viewId = Guid.Empty;
                return false;
            }

            protected override HostSheetView CreateView(Guid viewInfoId, Sollavo.Core.UniformId.INavigableByUniformId viewContext, IFormViewManager<HostFormView> formViewManager) =>
                (HostSheetView)formViewManager.CreateView(this, viewInfoId, viewContext);

            protected override IEnumerable<Sollavo.Core.UniformId.INavigableByUniformId> GetAllViewContexts(IForm form) => form.Sheets.Cast<Sollavo.Core.UniformId.INavigableByUniformId>();
        }

        private sealed class HostSheetView : HierarchicalSheetViewModel<IFormset, IForm, HostFormsetView, HostFormView, HostSheetView>
        {
            public HostSheetView(HostFormView parent, ISheetViewInfo viewInfo, Sollavo.Core.UniformId.INavigableByUniformId viewContext, ISheetPresentation presentation,
                ICalcModelAdaptor calcModelAdaptor, ISheetViewModelServices services, IWatermarkProvider watermarkProvider)
                : base(parent, viewInfo, viewContext, presentation, calcModelAdaptor, services, watermarkProvider, null)
            {
            }
        }

        private sealed class HostFormViewManager : FormViewManager<HostFormView, IForm>
        {
            public HostFormViewManager(IForm form, FormKey formKey, IFormPresentation formPresentation) : base(form, formKey, formPresentation)
            {
            }

            public override void SetActiveFormInformation(FormKey activeForm)
            {
            }

            public override void SetPriorActiveInformation(FormKey priorActiveForm)
            {
            }

            protected override SheetViewInfoFlags GetSheetViewInfoFlags(ISheetPresentation sheetPresentation) => SheetViewInfoFlags.Page;

            protected override Sollavo.Core.UniformId.IUniformId FindContextBySheetName(string displayName) =>
                ((Sollavo.Core.UniformId.IHasUniformId)Form.Sheets.FirstOrDefault(s => string.Equals(s.Name, displayName, StringComparison.OrdinalIgnoreCase)))?.UniformId;

            protected override ISimpleSheetViewModel BuildViewWithAdaptor(HostFormView owner, ISheetViewInfo viewInfo, Sollavo.Core.UniformId.INavigableByUniformId viewContext,
                ISheetPresentation presentation, ICalcModelAdaptor adaptor, ISheetViewModelServices services) =>
                new HostSheetView(owner, viewInfo, viewContext, presentation, adaptor, services, WatermarkProvider);

            protected override ISheetViewModelServices GetSheetViewModelServices(HostFormView owner, Sollavo.Core.UniformId.INavigableByUniformId viewContext) => new EditingSheetViewModelServices();

            protected override ICalcModelAdaptor GetCalcModelAdaptor(Sollavo.Core.UniformId.INavigableByUniformId viewContext) => new CalcModelAdaptor((ISheet)viewContext);
        }

        /// <summary>
        /// Runs one action (see SheetDrive).
        /// </summary>
        public static void Run(SheetViewModel view, string action)
        {
            var keys = (ClientAppSheetUiEventHandler)view.SheetUiEventHandler;
            var pair = action.Split(new[] { '=' }, 2);
            if (pair.Length == 2)
            {
                if (view.EditingState == EditingState.Editing) view.CommitEdit();
                if (!view.SetCell(pair[0]))
                    Console.WriteLine("  {0} can't be edited", pair[0]);
                else
                {
                    foreach (var c in pair[1]) view.ActiveEditControl.SendChar(c);
                    if (!view.CommitEdit()) Console.WriteLine("  commit refused: {0}", pair[1]);
                }
                return;
            }
            switch (action)
            {
                case "tab":
                case "shift-tab":
                    var before = view.ActiveViewPosition;
                    // The commands take the active cell's element (the active cell model's CellElement only the view's bindings set).
                    view.ExecuteCommand(action == "tab" ? SheetViewModelCommands.NextCellInTabOrder : SheetViewModelCommands.PrevCellInTabOrder, Cell(view, before.PresentationModelPosition));
                    // Not moved (at either end of the tab order, or no cell has one): the Tab key's handler, in the sheet's TabOrder.
                    if (!view.ActiveViewPosition.Equals(before))
                        Console.WriteLine("  moved by the tab order command");
                    else
                    {
                        if (action == "tab") keys.NavigateTabForward(view); else keys.NavigateTabBackward(view);
                        Console.WriteLine("  moved by the Tab key's handler");
                    }
                    break;
                case "up": keys.NavigateUp(view); break;
                case "down": keys.NavigateDown(view); break;
                case "left": keys.NavigateLeft(view); break;
                case "right": keys.NavigateRight(view); break;
                case "print":
                    break;
                default:
                    if (action.StartsWith("goto:"))
                    {
                        if (view.EditingState == EditingState.Editing) view.CommitEdit();
                        view.SetCell(action.Substring(5));
                    }
                    else if (action.StartsWith("show:"))
                        Console.WriteLine("  {0} shows \"{1}\"", action.Substring(5), CellText(view, new MatrixPos(action.Substring(5))));
                    else
                        Console.WriteLine("  unknown action {0}", action);
                    break;
            }
        }

        /// <summary>Active cell, selection, editing state and the active cell's text as the view shows it.</summary>
        public static Dictionary<string, string> State(SheetViewModel view)
        {
            var range = (view.Selection.ActiveRange as SelectedRangeViewModel)?.Range;
            var pos = view.ActiveViewPosition.PresentationModelPosition;
            return new Dictionary<string, string>
            {
                { "active", view.Selection.ActiveCell == null ? "none" : pos.ToString(false, false) },
                { "selection", range == null ? "none" : range.Value.ToString() },
                { "editing", view.EditingState.ToString() },
                { "text", view.Selection.ActiveCell == null ? "" : "\"" + CellText(view, pos) + "\"" },
            };
        }

        /// <summary>The text of the cell element at POS (what the sheet shows), or "" with none.</summary>
        public static string CellText(SheetViewModel view, MatrixPos pos) => Cell(view, pos)?.DisplayValue ?? "";

        private static CellElement Cell(SheetViewModel view, MatrixPos pos) =>
            view.Cells.FirstOrDefault(c => (c.CellPresentation as IMatrixCellPresentation)?.MergedRange.Contains(pos) == true);

        /// <summary>
        /// The program's services: the defaults, with an element factory whose cell editor is the
        /// RichEditViewModel (the default factory makes none, so no cell could be edited).
        /// </summary>
        private sealed class EditingSheetViewModelServices : DefaultSheetViewModelServices
        {
            public override IViewModelElementFactory GetViewModelElementFactory()
            {
                return new EditingViewModelElementFactory();
            }
        }

        private sealed class EditingViewModelElementFactory : DefaultViewModelElementFactory, IViewModelElementFactory
        {
            public new IEditControlView CreateCellEditControl(SheetViewModel viewModel, ICellBase element, ICellPresentation cellPresentation, ISheetViewModelServices services, bool isSubCellElement)
            {
                return new RichEditViewModel(viewModel, services) { CellPresentation = cellPresentation, Cell = element, IsSubCellElement = isSubCellElement };
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Sollavo.Core.Collections;
using Sollavo.Core.Matrix;
using Sollavo.Core.Metadata;
using Sollavo.Core.UniformId;
using Sollavo.Core.Values;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Calculation.Formulas.Static;
using Sollavo.Runtime.Forms.Functions;
using Sollavo.Runtime.Forms.Parser;
using Sollavo.Runtime.Parser;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Presentation.Standard;
using Sollavo.Runtime.Structure.Forms;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Masters;
using Sollavo.Runtime.Structure.Forms.Masters.Storage;
using Sollavo.Runtime.Structure.Forms.Static;
using Sollavo.Runtime.Structure.Forms.Static.Standard;
using Sollavo.Runtime.Structure.Manifests;
using Sollavo.Runtime.Structure.Manifests.App;
using Sollavo.Runtime.Transformation;

namespace DesktopHost
{
    /// <summary>
    /// The form masters of the forms runtime: the desktop program keeps them in a folder of
    /// master folders, or of ".sfsfmz" zip files, and opens them through FormMasterRepositoryFactory;
    /// the manifest server tells which masters a year's forms manifest lists.
    /// </summary>
    public static class SollavoRuntimeMastersCommands
    {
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
                var calcs = BuildStaticCalcs(m.Item1, File.ReadAllLines(Path.Combine(folder, m.Item2[0])), library);
                var presentation = new StandardFormPresentationFactory().Create(m.Item1.Name);
                var file = Path.Combine(folder, m.Item2[1]);
                var lines = File.ReadAllLines(file).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")).Select(l => l.Trim());
                Shared("FillPresentation").Invoke(null, new object[] { presentation, lines.TakeWhile(l => l != "changes"), Path.GetDirectoryName(file) });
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
                            var text = (IStaticFormulaVisitor)Activator.CreateInstance(typeof(SollavoRuntimeFormsCommands).GetNestedType("StaticFormulaText", BindingFlags.NonPublic));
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
        /// Builds a master's static calcs from the lines of StaticCalcRoundTrip's format ("sheet
        /// NAME", then "CELL name =formula"), parsed by the formula language.
        /// </summary>
        private static IStaticCalcForm BuildStaticCalcs(FormMasterId id, IEnumerable<string> lines, LightFunctionLibrary<CalcValue> library)
        {
            var engine = new TransformationEngine();
            engine.SetContext("Source", "Destination");
            engine.ExecuteRules(new string[0]);
            var parsingHost = new EvaluationEngineParsingHost(engine, library, new FormsAstParser(), StaticModelReferenceCreator.Creator);
            var form = new StandardStaticCalcFactory().Create(id);
            IStaticCalcSheet sheet = null;
            foreach (var parts in lines.Where(l => l.Trim().Length > 0 && !l.StartsWith("#")).Select(l => l.Trim().Split(new[] { ' ' }, 3)))
            {
                if (parts[0] == "sheet") sheet = form.Sheets.GetItem(parts[1], true);
                else if (parts[0] != "master")
                {
                    var cell = sheet.SpreadsheetCells.GetOrCreateItem(new MatrixPos(parts[0]));
                    cell.DataBindingName = FormsetUniformId.CurrentForm.CreateChildId(FormsetUniformIdAxis.NamedCell, parts[1]);
                    if (!parsingHost.Parse((INavigableByUniformId)cell, cell.PrimaryFormula.GetFormulaBuilder(), parts[2]))
                        Console.WriteLine("{0}: parse error in {1}", parts[0], parts[2]);
                }
            }
            return form;
        }

        /// <summary>
        /// The presentation lines are read by the forms commands' own reader (PresentationRoundTrip's
        /// format), shared rather than repeated.
        /// </summary>
        private static MethodInfo Shared(string name)
        {
            return typeof(SollavoRuntimeFormsCommands).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static);
        }
    }
}

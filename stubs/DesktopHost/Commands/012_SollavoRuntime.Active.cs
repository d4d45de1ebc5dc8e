using System;
using System.IO;
using ActiveFormsEngine;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime;
using Sollavo.Runtime.Values.Proxy;
using Sollavo.Runtime.Forms.Functions;
using Sollavo.Runtime.Structure.Forms.Active;
using Sollavo.Runtime.Structure.Forms.Client;
using Sollavo.Runtime.Structure.Forms.Masters;
using Sollavo.Runtime.Structure.Forms.Masters.Storage;

namespace DesktopHost
{
    /// <summary>
    /// The active formsets of the forms runtime: the desktop program hands FormsetLoader its
    /// calculation engine (here the stand-in stubs/ActiveFormsEngine, over the form masters) and
    /// holds the active formsets in its formset host.
    /// </summary>
    public static partial class SollavoRuntimeFormsCommands
    {
        /// <summary>
        /// FormsetDuplicate store id masters: loads the stored formset with that id from the store
        /// FormsetStore made (with the password its descriptor keeps) through FormsetLoader over
        /// the masters MastersBuild made (a folder of master folders), copies it with
        /// ActiveFormsetDuplicator into the program's formset host, and prints the copy's cells (values
        /// and formulas) and its data.
        /// </summary>
        public static int FormsetDuplicate(string[] args)
        {
            // The program runs the forms runtime's initializer at its start (its reference naming).
            ModuleInitializer.Run();
            var masters = FormMasterRepositoryFactory.CreateWithDirectoryMasters(new DirectoryInfo(args[2]), new LightFunctionLibrary<CalcValue>(), null);
            var engine = new ActiveFormsetFactory(masters);
            using (var repository = OpenFormsetRepository(args[0]))
            {
                var stored = repository.StoredFormsets.GetItem(FormsetId.Parse(args[1]));
                if (stored == null)
                {
                    Console.Error.WriteLine("no stored formset {0}", args[1]);
                    return 1;
                }
                var source = new FormsetLoader(engine).Load(stored);
                var copy = new ActiveFormsetDuplicator().DuplicateFormset(source, new ActiveFormsetHost(engine));
                Console.WriteLine("loaded {0}: {1} forms; copied to {2}", args[1], source.Forms.Count, copy.Name);
                foreach (var form in copy.Forms.SortedItems)
                    foreach (var sheet in form.Sheets.SortedItems)
                        foreach (var cell in sheet.SpreadsheetCells.Items)
                            Console.WriteLine("  {0} {1} {2}: entered {3}, calculated {4}, formula {5}", form.Id, sheet.Name, cell.Position,
                                RuntimeValueProxy<CalcValue>.Proxy.ToDebugString(cell.EnteredValue), RuntimeValueProxy<CalcValue>.Proxy.ToDebugString(cell.CalculatedValue),
                                cell.FormulaSlot.Formula == null ? "none" : cell.UnparseFormula());
                PrintFormset(copy.Data);
            }
            masters.Dispose();
            return 0;
        }
    }
}

using System;
using System.IO;
using System.Linq;
using ActiveFormsEngine;
using Sollavo.Core.Values;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Forms.Functions;
using Sollavo.Runtime.Structure.Forms.Active;
using Sollavo.Runtime.Structure.Forms.Client;
using Sollavo.Runtime.Structure.Forms.Client.ActiveAdaptor;
using Sollavo.Runtime.Structure.Forms.Masters;
using Sollavo.Runtime.Structure.Forms.Masters.Storage;
using Sollavo.Runtime.Values;
using Sollavo.Runtime.Values.Proxy;

namespace DesktopHost
{
    /// <summary>
    /// The client facade of the forms runtime: the desktop program opens a stored formset through
    /// FormsetLoader with its calculation engine (here the stand-in stubs/ActiveFormsEngine) and
    /// works on it through FormsetAdapter, the IFormset its applications see.
    /// </summary>
    public static partial class SollavoRuntimeFormsCommands
    {
        /// <summary>
        /// FormsetOpen store id masters [cell=value ...]: opens the stored formset with that id from
        /// the store FormsetStore made (with the password its descriptor keeps) through
        /// FormsetLoader over the engine stand-in and the masters MastersBuild made (a folder of
        /// master folders), wraps it in FormsetAdapter and prints each form's cells (formula and
        /// value); watches each form's names with ObserveCellValue; sets each cell given (a cell
        /// is "[FORM]SHEET!A1", a value is in the legacy prefixed form: R number, S text, BT/BF
        /// yes/no; an empty value takes the entry away), printing the named cells notified; then
        /// prints the recalculated cells.
        /// </summary>
        public static int FormsetOpen(string[] args)
        {
            var masters = FormMasterRepositoryFactory.CreateWithDirectoryMasters(new DirectoryInfo(args[2]), new LightFunctionLibrary<CalcValue>(), null);
            using (var repository = OpenFormsetRepository(args[0]))
            {
                var stored = repository.StoredFormsets.GetItem(FormsetId.Parse(args[1]));
                if (stored == null)
                {
                    Console.Error.WriteLine("no stored formset {0}", args[1]);
                    return 1;
                }
                var formset = new FormsetAdapter(new FormsetLoader(new ActiveFormsetFactory(masters)).Load(stored));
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
            }
            masters.Dispose();
            return 0;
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
    }
}

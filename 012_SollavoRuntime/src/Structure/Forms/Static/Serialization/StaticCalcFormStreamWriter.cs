using System.Linq;
using Sollavo.Core.Collections;
using Sollavo.Core.Collections.Serialization;
using Sollavo.Core.IO;
using Sollavo.Core.Metadata;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.Structure.Forms.Static.Serialization
{
    /// <summary>
    /// Writes a whole static calc form: the table of the ids it names, its key name, metadata,
    /// sheet presentation names and named references, then each sheet (name, metadata, named
    /// references, cells). StaticCalcFormStreamReader reads it back in the same order.
    /// </summary>
    public class StaticCalcFormStreamWriter
    {
        private readonly IStreamWriter<RawValue> _writer;

        public StaticCalcFormStreamWriter(IStreamWriter<RawValue> writer)
        {
            _writer = writer;
        }

        /// <summary>
        /// The cache must be the one the packed writer was given, so the references inside
        /// formulas and named references are written with the indices of the table written here.
        /// </summary>
        public void Write(IStaticCalcForm form, UniformIdCache cache)
        {
            BuildUniformIdCache(form, cache);

            _writer.WriteDbgStart("StaticCalcForm");
            cache.WriteTableToStreamAndReindex(_writer);
            _writer.Write(form.FormKeyName);
            new MetadataStreamWriter(new VariantWriterAdaptor(_writer)).Write(form.MetadataValues);
            _writer.Write(form.PresentationNames.Count);
            foreach (var name in form.PresentationNames.Names)
                _writer.Write(name);
            WriteNamedReferences(form.NamedReferences);

            _writer.Write(form.Sheets.Count);
            foreach (var sheet in form.Sheets.SortedItems)
            {
                _writer.WriteDbgStart("Sheet: ");
                _writer.Write(sheet.Name);
                new MetadataStreamWriter(new VariantWriterAdaptor(_writer)).Write(sheet.MetadataValues);
                WriteNamedReferences(sheet.NamedReferences);
                new StaticCellsWriter(_writer, cache).Write(sheet.SpreadsheetCells);
                _writer.WriteDbgEnd();
            }
            _writer.WriteDbgEnd();
        }

        private static void BuildUniformIdCache(IStaticCalcForm form, UniformIdCache cache)
        {
            AddReferences(cache, form.NamedReferences);
            foreach (var sheet in form.Sheets.Items)
            {
                AddReferences(cache, sheet.NamedReferences);
                foreach (var cell in sheet.SpreadsheetCells.Items)
                {
                    cache.Add(cell.DataBindingName);
                    cell.PrimaryFormula.Formula?.Accept(cache);
                }
            }
        }

        private static void AddReferences(UniformIdCache cache, IItemProvider<string, IStaticCalcNamedReference> names)
        {
            foreach (var name in names.Items.Where(n => n.Reference != null))
                cache.Add(name.Reference);
        }

        /// <summary>
        /// Each name is followed by a flag and, when it has one, its reference as a packed value,
        /// the way the formula writer stores the references of a formula.
        /// </summary>
        private void WriteNamedReferences(IItemProvider<string, IStaticCalcNamedReference> names)
        {
            _writer.Write(names.Count);
            foreach (var name in names.SortedItems)
            {
                _writer.Write(name.Id);
                _writer.Write(name.Reference != null);
                if (name.Reference != null)
                    _writer.Write(RuntimeValueProxy.Proxy.CreateValue(name.Reference));
            }
        }
    }
}

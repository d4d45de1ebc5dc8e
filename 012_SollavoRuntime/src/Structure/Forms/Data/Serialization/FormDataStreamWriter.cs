/*
 * Writes one form's key and contents for the owning FormsetDataStreamWriter. Metadata, named cells
 * and sheets are delegated to the owner's shared writers, which use the same underlying writer.
 */
using Sollavo.Core.Collections.Serialization;
using Sollavo.Core.Metadata;
using Sollavo.Core.Values;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Data;
using Sollavo.Runtime.Structure.Forms.Masters;

namespace Sollavo.Runtime.Structure.Forms.Data.Serialization
{
    public class FormDataStreamWriter : ItemProviderStreamWriterBase<RawValue, FormKey, IFormData>
    {
        private readonly FormsetDataStreamWriter _owner;

        public FormDataStreamWriter(FormsetDataStreamWriter owner) :
            base(owner.Writer)
        {
            _owner = owner;
        }

        /// <summary>
        /// The key is written as the name, then the instance id; reading has to take them in that
        /// order.
        /// </summary>
        public override void WriteKey(FormKey key)
        {
            Writer.Write(key.Name);
            Writer.Write(key.InstanceId);
        }

        public override void WriteItem(IFormData form)
        {
            // The field order is master id, metadata, cells, sheets, and any reader of this format
            // consumes them in the same sequence.
            WriteFormMasterId(form.MasterId);
            _owner.MetadataWriter.Write(form.MetadataValues);
            _owner.NamedCellDataWriter.Write(form.Cells);
            _owner.SheetWriter.Write(form.Sheets);
        }

        private void WriteFormMasterId(FormMasterId id)
        {
            Writer.Write(id.Name);
            Writer.Write(id.Year);
            // A missing Period or Version is written as int.MinValue; the packed writer's cast to
            // uint turns that into 2147483648.
            Writer.Write(id.Period ?? int.MinValue);
            Writer.Write(id.Version ?? int.MinValue);
        }
    }
}

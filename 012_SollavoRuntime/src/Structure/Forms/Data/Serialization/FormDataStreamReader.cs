/*
 * Reads one form from the stream in a fixed order. The key is a name string and then a version
 * int. The item is the master id, then metadata, named cells and sheets, each through the owning
 * formset reader's sub-readers. This order must match the writer's.
 */
namespace Sollavo.Runtime.Structure.Forms.Data.Serialization {
    using Core.Collections.Serialization;
    using Core.IO;
    using Core.Metadata;
    using Core.Values;
    using Forms.Common;
    using Masters;

    public class FormDataStreamReader : ItemProviderStreamReaderBase<RawValue, FormKey, IFormData> {
        private readonly FormsetDataStreamReader _owner;

        public FormDataStreamReader(FormsetDataStreamReader owner) : base(owner.Reader) {
            _owner = owner;
        }

        public override FormKey ReadKey() {
            var name = Reader.ReadString();
            var version = Reader.ReadInt();
            return new FormKey(name, version);
        }

        public override void ReadItem(IFormData form) {
            form.MasterId = ReadFormMasterId();
            _owner.MetadataReader.Read(form.MetadataValues);
            _owner.NamedCellDataReader.Read(form.Cells);
            _owner.SheetReader.Read(form.Sheets);
        }

        private FormMasterId ReadFormMasterId() {
            var result = new FormMasterId();
            result.Name = Reader.ReadString();
            result.Year = Reader.ReadInt();
            var periodValue = Reader.ReadInt();
            var versionValue = Reader.ReadInt();
            // int.MinValue marks a missing period or version and becomes null. Through the packed
            // reader, the unsigned value 2147483648 casts to int.MinValue.
            result.Period = periodValue == int.MinValue ? null : periodValue;
            result.Version = versionValue == int.MinValue ? null : versionValue;
            return result;
        }
    }
}

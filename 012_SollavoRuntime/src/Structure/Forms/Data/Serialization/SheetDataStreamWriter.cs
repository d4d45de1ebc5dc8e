/*
 * Writes a sheet as its string key, then its metadata and named cells through the owner's
 * sub-writers, all on the owner's shared stream.
 */
namespace Sollavo.Runtime.Structure.Forms.Data.Serialization {
    using Core.Collections.Serialization;
    using Core.Values;

    public class SheetDataStreamWriter : ItemProviderStreamWriterBase<RawValue, string, ISheetData> {
        private readonly FormsetDataStreamWriter _owner;

        public SheetDataStreamWriter(FormsetDataStreamWriter owner) : base(owner.Writer) {
            _owner = owner;
        }

        public override void WriteKey(string key) {
            Writer.Write(key);
        }

        public override void WriteItem(ISheetData sheet) {
            _owner.MetadataWriter.Write(sheet.MetadataValues);
            _owner.NamedCellDataWriter.Write(sheet.Cells);
        }
    }
}

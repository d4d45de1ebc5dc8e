/*
 * Reads one named cell: a string key, then an int of flags. Each flagged part follows in the order
 * metadata, entered value, calculated value.
 */
namespace Sollavo.Runtime.Structure.Forms.Data.Serialization {
    using Core.Collections.Serialization;
    using Core.IO;
    using Core.Metadata;
    using Core.Values;

    public class NamedCellDataStreamReader : ItemProviderStreamReaderBase<RawValue, string, INamedCellData> {
        private readonly FormsetDataStreamReader _owner;

        public NamedCellDataStreamReader(FormsetDataStreamReader owner) : base(owner.Reader) {
            _owner = owner;
        }

        public override string ReadKey() {
            return Reader.ReadString();
        }

        public override void ReadItem(INamedCellData cell) {
            // Any part whose flag is clear is not read, and the cell keeps its current value for
            // it. For example, flags Metadata|CalculatedValue read the metadata and then a single
            // value into CalculatedValue, leaving Value unchanged.
            var contents = (NamedCellDataStreamWriter.CellContents)Reader.ReadInt();
            if ((contents & NamedCellDataStreamWriter.CellContents.Metadata) != 0) {
                _owner.MetadataReader.Read(cell.MetadataValues);
            }
            if ((contents & NamedCellDataStreamWriter.CellContents.EnteredValue) != 0)
                cell.Value = Reader.ReadValue();
            if ((contents & NamedCellDataStreamWriter.CellContents.CalculatedValue) != 0)
                cell.CalculatedValue = Reader.ReadValue();
        }
    }
}

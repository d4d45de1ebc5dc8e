/*
 * Reads one sheet: its key is a string, and then its metadata and its named cells are filled, in
 * that order, by the owner's shared readers.
 */
using Sollavo.Core.Collections.Serialization;
using Sollavo.Core.Values;

namespace Sollavo.Runtime.Structure.Forms.Data.Serialization
{
    public class SheetDataStreamReader : ItemProviderStreamReaderBase<RawValue, string, ISheetData>
    {
        private readonly FormsetDataStreamReader _owner;

        public SheetDataStreamReader(FormsetDataStreamReader owner)
            : base(owner.Reader)
        {
            _owner = owner;
        }

        public override string ReadKey()
        {
            return Reader.ReadString();
        }

        public override void ReadItem(ISheetData sheet)
        {
            // Fetched from the owner at read time, because the owner assigns these readers after
            // it constructs this one.
            _owner.MetadataReader.Read(sheet.MetadataValues);
            _owner.NamedCellDataReader.Read(sheet.Cells);
        }
    }
}

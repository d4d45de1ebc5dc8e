/*
 * Reads a formset saved in the packed format. Read checks the format number, then fills the
 * formset's metadata, forms and named cells in that order. One instance of each item reader is
 * created here and shared, together with the stream reader, with the sub-readers through the
 * properties, so all of them advance one stream position.
 */
using System.IO;
using Sollavo.Core.Collections.Serialization;
using Sollavo.Core.IO;
using Sollavo.Core.Values;
using Sollavo.Runtime.Calculation.Values.Services;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Data;
using Sollavo.Core.Metadata;

namespace Sollavo.Runtime.Structure.Forms.Data.Serialization
{
    public class FormsetDataStreamReader
    {
        /// <summary>
        /// Only format 4 is accepted. Any other number, older or newer, ends the read with
        /// FileFormatException before anything is filled.
        /// </summary>
        private const int ExpectedFormsetDataFormat = 4;

        private readonly IStreamReader<RawValue> _reader;
        private readonly IIdentifiableItemReader<string, INamedValue<RawValue>> _namedValueReader;
        private readonly IIdentifiableItemReader<FormKey, IFormData> _formReader;
        private readonly IIdentifiableItemReader<string, ISheetData> _sheetReader;
        private readonly IIdentifiableItemReader<string, INamedCellData> _namedCellDataReader;
        private readonly IIdentifiableItemReader<MetadataKey, IMetadataValue> _metadataReader;
        private int _formsetDataFmt;

        public FormsetDataStreamReader(IStreamReader<RawValue> reader)
        {
            // Assigned first because the sub-readers built next, such as SheetDataStreamReader,
            // pass owner.Reader to their base constructors. SheetDataStreamReader reaches
            // MetadataReader and NamedCellDataReader only in ReadItem, so those readers may be
            // assigned after it.
            _reader = reader;
            _formReader = new FormDataStreamReader(this);
            _sheetReader = new SheetDataStreamReader(this);
            _namedCellDataReader = new NamedCellDataStreamReader(this);
            _namedValueReader = new NamedValueProviderStreamReader(this);
            // Metadata is read as Variant values through an adaptor over the same stream reader.
            _metadataReader = new MetadataStreamReader(new VariantReaderAdaptor(_reader));
        }

        public IIdentifiableItemReader<string, INamedValue<RawValue>> NamedValueReader
        {
            get { return _namedValueReader; }
        }

        public IIdentifiableItemReader<string, INamedCellData> NamedCellDataReader
        {
            get { return _namedCellDataReader; }
        }

        public IIdentifiableItemReader<string, ISheetData> SheetReader
        {
            get { return _sheetReader; }
        }

        public IIdentifiableItemReader<MetadataKey, IMetadataValue> MetadataReader
        {
            get { return _metadataReader; }
        }

        public IStreamReader<RawValue> Reader
        {
            get { return _reader; }
        }

        public void Read(IFormsetData formsetData)
        {
            _formsetDataFmt = Reader.ReadInt();
            if (_formsetDataFmt != ExpectedFormsetDataFormat)
            {
                throw new FileFormatException("Corrupt or obsolete FormsetDataFormat (need to delete/resave form sets?)");
            }
            // The top-level order is metadata, forms, then formset-wide named cells; the writer
            // must use the same order.
            _metadataReader.Read(formsetData.MetadataValues);
            _formReader.Read(formsetData.Forms);
            _namedCellDataReader.Read(formsetData.Cells);
        }
    }
}

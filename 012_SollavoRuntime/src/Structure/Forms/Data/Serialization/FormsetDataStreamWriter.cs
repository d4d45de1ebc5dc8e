/*
 * Writes a whole formset: a format number, then the formset metadata, the forms and the named
 * cells. Sub-writers are built in the constructor and receive this object, so they share its
 * stream and reach sibling writers through its properties.
 */
namespace Sollavo.Runtime.Structure.Forms.Data.Serialization {
    using Calculation.Values;
    using Calculation.Values.Services;
    using Core.Collections.Serialization;
    using Core.IO;
    using Core.Metadata;
    using Core.Values;

    public class FormsetDataStreamWriter {
        /// <summary>
        /// The format number is written first; LatestFormsetDataFmt exposes the same value
        /// publicly.
        /// </summary>
        private const int FormsetDataFmt1 = 4;
        public const int LatestFormsetDataFmt = FormsetDataFmt1;

        private readonly IStreamWriter<RawValue> _writer;
        private readonly IIdentifiableItemWriter<string, INamedValue<RawValue>> _namedValueWriter;
	    private readonly IIdentifiableItemWriter<Forms.Common.FormKey, IFormData> _formWriter;
        private readonly IIdentifiableItemWriter<string, ISheetData> _sheetWriter;
        private readonly IIdentifiableItemWriter<string,INamedCellData> _namedCellDataWriter;
        private readonly IIdentifiableItemWriter<MetadataKey, IMetadataValue> _metadataWriter;

        public FormsetDataStreamWriter(IStreamWriter<RawValue> writer, bool saveCalcs) {
            // The stream writer is assigned first because sub-writers such as
            // SheetDataStreamWriter read owner.Writer in their constructors.
            _writer = writer;
            _formWriter = new FormDataStreamWriter(this);
            _sheetWriter = new SheetDataStreamWriter(this);
            // saveCalcs goes only to the named-cell writer.
            _namedCellDataWriter = new NamedCellDataStreamWriter(this,saveCalcs);
            _namedValueWriter = new NamedValueProviderStreamWriter(this);
            // Metadata goes through a VariantWriterAdaptor around the same stream rather than
            // receiving this owner.
            _metadataWriter = new MetadataStreamWriter(new VariantWriterAdaptor(_writer));
        }

        public IIdentifiableItemWriter<string, INamedValue<RawValue>> NamedValueWriter {
            get { return _namedValueWriter; }
        }

        public IIdentifiableItemWriter<string,INamedCellData> NamedCellDataWriter {
            get { return _namedCellDataWriter; }
        }

        public IIdentifiableItemWriter<string, ISheetData> SheetWriter {
            get { return _sheetWriter; }
        }

        public IStreamWriter<RawValue> Writer {
            get { return _writer; }
        }

        public IIdentifiableItemWriter<MetadataKey, IMetadataValue> MetadataWriter {
            get { return _metadataWriter; }
        }

        public void Write(IFormsetData formsetData) {
            Writer.Write(FormsetDataFmt1);
            _metadataWriter.Write(formsetData.MetadataValues);
            _formWriter.Write(formsetData.Forms);
            _namedCellDataWriter.Write(formsetData.Cells);
        }
    }
}

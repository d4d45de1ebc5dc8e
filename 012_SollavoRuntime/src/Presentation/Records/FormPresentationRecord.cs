/*
 * Top-level record for a whole form's presentation data: a signature, a name, default format
 * indexes and sizes, then arrays of sheets, borders, formats, watermarks, drop tables and a byte
 * array. Read and Write walk the fields in one shared order. Each nested array is handed to
 * RecordHelper, which calls the element type's own Read or Write, so the form is written as a tree
 * of records, depth first. Static helpers let callers test a byte buffer for the signature before
 * a full read, or load from a stream or a byte array.
 */
using Sollavo.Core;
using System;
using System.IO;
using System.Text;

namespace Sollavo.Runtime.Presentation.Records
{
    public struct FormPresentationRecord : IRecordReader, IRecordWriter
    {
        private const string Signature = "SIGNGFP.01";

        /// <summary>
        /// Built once in the static constructor, so signature checks do not re-encode the constant
        /// on every call.
        /// </summary>
        private static readonly byte[] SignatureBytes;

        static FormPresentationRecord()
        {
            SignatureBytes = System.Text.Encoding.ASCII.GetBytes(Signature);
        }

        /// <summary>
        /// Returns false for null or for a buffer shorter than the signature; otherwise it compares
        /// the leading bytes one by one, so data after the signature is ignored.
        /// </summary>
        public static bool StartsWithSignature(byte[] data)
        {
            if (data == null || data.Length < SignatureBytes.Length)
            {
                return false;
            }
            for (int i = 0; i < SignatureBytes.Length; i++)
            {
                if (data[i] != SignatureBytes[i])
                {
                    return false;
                }
            }
            return true;
        }

        private static void WriteSignature(BinaryWriter writer)
        {
            writer.Write(SignatureBytes);
        }

        private static void VerifySignature(BinaryReader reader)
        {
            // ReadBytes returns fewer bytes at end of stream, and the length check in
            // StartsWithSignature turns that into a failed match rather than an index error.
            byte[] signatureBytes1 = reader.ReadBytes(SignatureBytes.Length);
            if (!FormPresentationRecord.StartsWithSignature(signatureBytes1))
            {
                // A mismatch stops the read before any field is filled, so the static Read methods
                // return no record for data in another format.
                throw new Exception("Data does not contain required signature.");
            }
        }

        public void Write(Stream stream)
        {
            // The writer wraps the caller's stream and is not disposed here, so the stream is left
            // open.
            this.Write(new BinaryWriter(stream));
        }

        public static FormPresentationRecord Read(Stream stream)
        {
            FormPresentationRecord record = new FormPresentationRecord();
            // Read fills this local struct in place, and the filled copy is then returned by
            // value.
            record.Read(new BinaryReader(stream));
            return record;
        }

        public static FormPresentationRecord Read(byte[] data)
        {
            FormPresentationRecord record = new FormPresentationRecord();
            // The memory stream is disposed once the read finishes; any bytes past the end of the
            // record are ignored.
            using (MemoryStream ms = new MemoryStream(data))
            {
                record.Read(new BinaryReader(ms));
            }
            return record;
        }

        public void Read(BinaryReader reader)
        {
            // The signature check runs first, so every read below assumes the stream sits just
            // past the signature.
            VerifySignature(reader);
            this.Name = reader.ReadString();
            this.DefaultCellFormat = reader.Read7BitEncodedInt();
            this.DefaultValueFormat = reader.Read7BitEncodedInt();
            this.DefaultTextFormat = reader.Read7BitEncodedInt();
            this.DefaultColWidth = reader.ReadDimension();
            this.DefaultRowHeight = reader.ReadDimension();
            // Each array is read through RecordHelper using its element's Read; the sequence from
            // Sheets to UniformIds must mirror the WriteArray calls in Write.
            this.Sheets = RecordHelper.ReadArray<SheetPresentationRecord>(reader);
            this.Borders = RecordHelper.ReadArray<CellBorderRecord>(reader);
            this.CellFormats = RecordHelper.ReadArray<CellFormatRecord>(reader);
            this.ValueFormats = RecordHelper.ReadArray<ValueFormatRecord>(reader);
            this.TextFormats = RecordHelper.ReadArray<TextFormatRecord>(reader);
            this.FormatTuples = RecordHelper.ReadArray<FormatTupleRecord>(reader);
            this.Watermarks = RecordHelper.ReadArray<WatermarkRecord>(reader);
            this.DropTables = RecordHelper.ReadArray<DropTableRecord>(reader);
            // UniformIds is a plain byte array, read through the non-generic RecordHelper overload
            // rather than an element record type.
            this.UniformIds = RecordHelper.ReadArray(reader);
        }

        public void Write(BinaryWriter writer)
        {
            // Writing the signature first is what lets StartsWithSignature and VerifySignature
            // recognise this output.
            WriteSignature(writer);
            // A null Name is written as an empty string, because BinaryWriter.Write rejects null.
            if (this.Name == null)
            {
                writer.Write(string.Empty);
            }
            else
            {
                writer.Write(this.Name);
            }
            writer.Write7BitEncodedInt(this.DefaultCellFormat);
            writer.Write7BitEncodedInt(this.DefaultValueFormat);
            writer.Write7BitEncodedInt(this.DefaultTextFormat);
            writer.Write(this.DefaultColWidth);
            writer.Write(this.DefaultRowHeight);
            RecordHelper.WriteArray(writer, this.Sheets);
            RecordHelper.WriteArray(writer, this.Borders);
            RecordHelper.WriteArray(writer, this.CellFormats);
            RecordHelper.WriteArray(writer, this.ValueFormats);
            RecordHelper.WriteArray(writer, this.TextFormats);
            RecordHelper.WriteArray(writer, this.FormatTuples);
            RecordHelper.WriteArray(writer, this.Watermarks);
            RecordHelper.WriteArray(writer, this.DropTables);
            RecordHelper.WriteArray(writer, this.UniformIds);
        }

        public string Name;
        public int DefaultCellFormat;
        public int DefaultValueFormat;
        public int DefaultTextFormat;
        public Sollavo.Core.Layout.Dimension DefaultColWidth;
        public Sollavo.Core.Layout.Dimension DefaultRowHeight;
        
        public SheetPresentationRecord[] Sheets;
        public CellBorderRecord[] Borders;
        public CellFormatRecord[] CellFormats;
        public ValueFormatRecord[] ValueFormats;
        public TextFormatRecord[] TextFormats;       
        public FormatTupleRecord[] FormatTuples;
        public WatermarkRecord[] Watermarks;
        public DropTableRecord[] DropTables;
        public byte[] UniformIds;
    }
}

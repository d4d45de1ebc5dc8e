/*
 * Serializes a barcode entry as binding id, format, code and display flag; Read consumes the
 * fields in exactly the order Write emits them.
 */
using System.IO;

namespace Sollavo.Runtime.Presentation.Records
{

    public struct BarcodeRecord : IRecordReader, IRecordWriter
    {

        public void Read(BinaryReader reader)
        {
            this.BindingId = reader.Read7BitEncodedInt();
            this.Format = reader.Read7BitEncodedInt();
            this.Code = reader.ReadString();
            this.DisplayCode = reader.ReadBoolean();
        }

        public void Write(BinaryWriter writer)
        {
            writer.Write7BitEncodedInt(this.BindingId);
            writer.Write7BitEncodedInt(this.Format);
            // BinaryWriter.Write throws on a null string, so a null Code is stored as empty and
            // reads back as an empty string, not null.
            writer.Write(this.Code ?? string.Empty);
            writer.Write(this.DisplayCode);
        }

        public int BindingId;
        public int Format;
        public string Code;
        public bool DisplayCode;
    }
}

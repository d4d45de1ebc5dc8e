/*
 * Pairs a format string with a ValueFormatType and serializes the string first, then the type as a
 * 7-bit encoded int.
 */
using System.IO;

namespace Sollavo.Runtime.Presentation.Records
{

    public struct ValueFormatRecord : IRecordReader, IRecordWriter
    {

        public void Read(BinaryReader reader)
        {
            this.Format = reader.ReadString();
            // The type is cast from an int without checking that it names a defined member.
            this.ValueFormatType = (Sollavo.Runtime.Calculation.Formatting.ValueFormatType)reader.Read7BitEncodedInt();
        }

        public void Write(BinaryWriter writer)
        {
            // A null Format is written as an empty string, since the writer rejects null.
            if (this.Format == null)
            {
                writer.Write(string.Empty);
            }
            else
            {
                writer.Write(this.Format);
            }
            writer.Write7BitEncodedInt((int)this.ValueFormatType);
        }

        public string Format;
        public Sollavo.Runtime.Calculation.Formatting.ValueFormatType ValueFormatType;
    }
}

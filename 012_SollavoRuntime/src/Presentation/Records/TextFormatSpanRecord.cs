/*
 * Applies a text format, given by index, to a Start-to-End range, stored as three 7-bit encoded
 * ints; FormattedTextRecord carries these as its Formatting array.
 */
using System.IO;

namespace Sollavo.Runtime.Presentation.Records
{

    public struct TextFormatSpanRecord : IRecordReader, IRecordWriter
    {


        public void Read(BinaryReader reader)
        {
            this.Start = reader.Read7BitEncodedInt();
            this.End = reader.Read7BitEncodedInt();
            this.TextFormat = reader.Read7BitEncodedInt();
        }

        public void Write(BinaryWriter writer)
        {
            writer.Write7BitEncodedInt(this.Start);
            writer.Write7BitEncodedInt(this.End);
            writer.Write7BitEncodedInt(this.TextFormat);
        }

        public int Start;
        public int End;
        public int TextFormat;
    }
}

/*
 * Describes formatting for a column span from Start to End: a hidden flag and a width. The ints
 * are 7-bit encoded, so values 0 to 127 take one byte and an index of 300 takes two (0xAC 0x02).
 */
using System.IO;
using Sollavo.Core.Layout;

namespace Sollavo.Runtime.Presentation.Records
{
    public struct ColFormatRecord : IRecordReader, IRecordWriter
    {

        public void Read(BinaryReader reader)
        {
            this.Start = reader.Read7BitEncodedInt();
            this.End = reader.Read7BitEncodedInt();
            this.Hidden = reader.ReadBoolean();
            this.Width = reader.ReadDimension();
        }

        public void Write(BinaryWriter writer)
        {
            writer.Write7BitEncodedInt(this.Start);
            writer.Write7BitEncodedInt(this.End);
            writer.Write(this.Hidden);
            writer.Write(this.Width);
        }

        public int Start;
        public int End;
        public bool Hidden;
        public Dimension Width;
    }
}

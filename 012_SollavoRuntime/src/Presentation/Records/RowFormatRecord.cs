/*
 * Row counterpart of ColFormatRecord: a Start-to-End row span with a hidden flag and a height,
 * written in the same field order with Height in place of Width.
 */
using System.IO;
using Sollavo.Core.Layout;

namespace Sollavo.Runtime.Presentation.Records
{

    public struct RowFormatRecord : IRecordReader, IRecordWriter
    {

        /// <summary>
        /// Start and End are read back as written; nothing here enforces Start &lt;= End.
        /// </summary>
        public void Read(BinaryReader reader)
        {
            this.Start = reader.Read7BitEncodedInt();
            this.End = reader.Read7BitEncodedInt();
            this.Hidden = reader.ReadBoolean();
            this.Height = reader.ReadDimension();
        }

        public void Write(BinaryWriter writer)
        {
            writer.Write7BitEncodedInt(this.Start);
            writer.Write7BitEncodedInt(this.End);
            writer.Write(this.Hidden);
            writer.Write(this.Height);
        }

        public int Start;
        public int End;
        public bool Hidden;
        public Dimension Height;
    }
}

/*
 * Pairs an index with an action string, serialized as a 7-bit encoded int followed by a
 * length-prefixed string.
 */
using System.IO;

namespace Sollavo.Runtime.Presentation.Records
{

    public struct FormatActionRecord : IRecordReader, IRecordWriter
    {


        public void Read(BinaryReader reader)
        {
            this.Index = reader.Read7BitEncodedInt();
            this.Action = reader.ReadString();
        }

        public void Write(BinaryWriter writer)
        {
            writer.Write7BitEncodedInt(this.Index);
            // A null Action is stored as an empty string, since BinaryWriter.Write rejects null.
            if (this.Action == null)
            {
                writer.Write(string.Empty);
            }
            else
            {
                writer.Write(this.Action);
            }
        }

        public int Index;
        public string Action;
    }
}

/*
 * Ties a binding id to a text format index, written as two 7-bit encoded ints;
 * FormPresentationRecord keeps these in its Watermarks array.
 */
using System.IO;

namespace Sollavo.Runtime.Presentation.Records
{

    public struct WatermarkRecord : IRecordReader, IRecordWriter
    {

        public void Read(BinaryReader reader)
        {
            this.BindingId = reader.Read7BitEncodedInt();
            this.TextFormat = reader.Read7BitEncodedInt();
        }

        public void Write(BinaryWriter writer)
        {
            writer.Write7BitEncodedInt(this.BindingId);
            writer.Write7BitEncodedInt(this.TextFormat);
        }

        public int BindingId;
        public int TextFormat;
    }
}

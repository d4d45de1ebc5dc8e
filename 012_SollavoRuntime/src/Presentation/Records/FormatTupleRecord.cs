/*
 * Bundles three format indexes into one record. The wire order is cell, text, value, which differs
 * from FormPresentationRecord's defaults order of cell, value, text; keep Read and Write aligned
 * with each other, not with other records.
 */
using System.IO;

namespace Sollavo.Runtime.Presentation.Records
{

    public struct FormatTupleRecord : IRecordReader, IRecordWriter
    {

        public void Read(BinaryReader reader)
        {
            this.CellFormat = reader.Read7BitEncodedInt();
            this.TextFormat = reader.Read7BitEncodedInt();
            this.ValueFormat = reader.Read7BitEncodedInt();
        }

        public void Write(BinaryWriter writer)
        {
            writer.Write7BitEncodedInt(this.CellFormat);
            writer.Write7BitEncodedInt(this.TextFormat);
            writer.Write7BitEncodedInt(this.ValueFormat);
        }

        public int CellFormat;
        public int TextFormat;
        public int ValueFormat;
    }
}

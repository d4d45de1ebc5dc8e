/*
 * Links one row or column, chosen by Axis and Index, to a binding number. The axis enum is stored
 * as its int value and cast back on read without validation.
 */
using System.IO;

namespace Sollavo.Runtime.Presentation.Records
{

    public struct RowColVisibilityRecord : IRecordReader, IRecordWriter
    {


        public void Read(BinaryReader reader)
        {
            this.Axis = (Sollavo.Core.Matrix.MatrixAxis)reader.Read7BitEncodedInt();
            this.Index = reader.Read7BitEncodedInt();
            this.Binding = reader.Read7BitEncodedInt();
        }

        public void Write(BinaryWriter writer)
        {
            writer.Write7BitEncodedInt((int)this.Axis);
            writer.Write7BitEncodedInt(this.Index);
            writer.Write7BitEncodedInt(this.Binding);
        }

        public Sollavo.Core.Matrix.MatrixAxis Axis;
        public int Index;
        public int Binding;
    }
}

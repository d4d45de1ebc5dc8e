using Sollavo.Core.IO;
using Sollavo.Core.Layout;
using Sollavo.Core.Matrix;

namespace System.IO
{
    /// <summary>
    /// The record formats' small values on a BinaryReader/BinaryWriter: 7-bit encoded ints,
    /// lengths as their full-precision int, a point as X then Y, a matrix position as row then
    /// column, a range as its two corners.
    /// </summary>
    public static class RecordBinaryExtensions
    {
        /// <summary>
        /// A negative value takes five bytes.
        /// </summary>
        public static void Write7BitEncodedInt(this BinaryWriter writer, int value)
        {
            writer.Write7BitEncodedUInt((uint)value);
        }

        public static int Read7BitEncodedInt(this BinaryReader reader)
        {
            return (int)reader.Read7BitEncodedUInt();
        }

        public static void Write(this BinaryWriter writer, Dimension dimension)
        {
            writer.Write(dimension.FullPrecision);
        }

        public static Dimension ReadDimension(this BinaryReader reader)
        {
            return Dimension.FromFullPrecision(reader.ReadInt32());
        }

        public static void Write(this BinaryWriter writer, PointDimension point)
        {
            writer.Write(point.X);
            writer.Write(point.Y);
        }

        public static PointDimension ReadPointDimension(this BinaryReader reader)
        {
            var x = reader.ReadDimension();
            return new PointDimension(x, reader.ReadDimension());
        }

        public static void Write(this BinaryWriter writer, MatrixPos pos)
        {
            writer.Write(pos.Row);
            writer.Write(pos.Column);
        }

        public static MatrixPos ReadMatrixPos(this BinaryReader reader)
        {
            var row = reader.ReadInt32();
            return new MatrixPos(row, reader.ReadInt32());
        }

        public static void Write(this BinaryWriter writer, MatrixRange range)
        {
            writer.Write(range.Cell1);
            writer.Write(range.Cell2);
        }

        public static MatrixRange ReadMatrixRange(this BinaryReader reader)
        {
            var cell1 = reader.ReadMatrixPos();
            return new MatrixRange(cell1, reader.ReadMatrixPos());
        }
    }
}

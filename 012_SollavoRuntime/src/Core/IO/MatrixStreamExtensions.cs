/*
 * Each reader mirrors its writer field for field, so a stream written with these Write overloads
 * must be read back with the matching Read calls in the same order.
 */
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core.Matrix;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.DataModel.Serialization;

namespace Sollavo.Core.IO
{
    /// <summary>
    /// Matrix ranges on a value stream: a range as Row1, Column1, Row2, Column2; a list of them
    /// after its count.
    /// </summary>
    public static class MatrixStreamExtensions
    {
        public static void Write(this IStreamWriter<CalcValue> writer, MatrixRange range)
        {
            writer.Write(range.Row1);
            writer.Write(range.Column1);
            writer.Write(range.Row2);
            writer.Write(range.Column2);
        }

        public static MatrixRange ReadMatrixRange(this IStreamReader<CalcValue> reader)
        {
            // The reads must follow the write order Row1, Column1, Row2, Column2; the fourth is
            // read inline as the last argument.
            int row1 = reader.ReadInt();
            int column1 = reader.ReadInt();
            int row2 = reader.ReadInt();
            return new MatrixRange(row1, column1, row2, reader.ReadInt());
        }

        public static void Write(this IStreamWriter<CalcValue> writer, IEnumerable<MatrixRange> ranges)
        {
            // The sequence is materialized once, so the count written matches the ranges that
            // follow.
            var list = ranges.ToList();
            writer.Write(list.Count);
            foreach (var range in list)
                writer.Write(range);
        }

        public static IEnumerable<MatrixRange> ReadMatrixRanges(this IStreamReader<CalcValue> reader)
        {
            int count = reader.ReadInt();
            // The count written first sizes the list; a count of 0 gives an empty list.
            var ranges = new List<MatrixRange>(count);
            for (int i = 0; i < count; i++)
                ranges.Add(reader.ReadMatrixRange());
            return ranges;
        }
    }
}

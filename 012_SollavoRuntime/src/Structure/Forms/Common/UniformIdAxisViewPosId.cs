/*
 * A uniform id axis whose values are ViewPosId positions, each made of six ints: the section,
 * index and record of the row position, then the same three of the column position. The value is
 * encoded four ways: as a six-part RawValue array, as bracketed text, as 7-bit encoded ints on a
 * BinaryWriter and as ints on a stream writer. Every reader takes the fields back in that same
 * row-then-column order. Values arrive as object and are cast to ViewPosId, so any other type
 * throws InvalidCastException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Sollavo.Core.IO;
using System.Linq;
using System.Text;
using Sollavo.Core.Collections.Serialization;
using Sollavo.Core.Layout;
using Sollavo.Core.UniformId;
using Sollavo.Core.Values;

namespace Sollavo.Runtime.Structure.Forms.Common
{
    public class UniformIdAxisViewPosId : UniformIdAxis
    {
        public UniformIdAxisViewPosId(int id, string axisName, string keyName)
            : base(id, axisName, keyName)
        {
        }

        public override bool IsRelative
        {
            get { return false; }
        }

        public override RawValue ToRawVariant(object value)
        {
            ViewPosId v = (ViewPosId)value;
            RawValue[] parts = new[]
            {
                RawValue.Create(v.RowPos.Section),
                RawValue.Create(v.RowPos.Index),
                RawValue.Create(v.RowPos.Record),
                RawValue.Create(v.ColPos.Section),
                RawValue.Create(v.ColPos.Index),
                RawValue.Create(v.ColPos.Record),
            };

            return RawValue.Create(parts);
        }

        public override Object FromRawVariant(RawValue value)
        {
            // Expects the six-part layout made by ToRawVariant. An array with fewer than six parts
            // throws IndexOutOfRangeException, and any extra parts are ignored.
            RawValue[] parts = value.ActualValue<IEnumerable<RawValue>>().ToArray();
            RowColId rowPos = new RowColId(parts[0].ActualValue<int>(), parts[1].ActualValue<int>(), parts[2].ActualValue<int>());
            RowColId colPos = new RowColId(parts[3].ActualValue<int>(), parts[4].ActualValue<int>(), parts[5].ActualValue<int>());
            return new ViewPosId(rowPos, colPos);
        }

        /// <summary>
        /// Writes the six fields comma-separated in brackets; for example, row (1,2,0) and column
        /// (0,5,3) become "[1,2,0,0,5,3]".
        /// </summary>
        public override void ValueString(object value, StringBuilder dest)
        {
            ViewPosId v = (ViewPosId)value;
            dest.Append("[");
            dest.Append(v.RowPos.Section);
            dest.Append(",");
            dest.Append(v.RowPos.Index);
            dest.Append(",");
            dest.Append(v.RowPos.Record);
            dest.Append(",");
            dest.Append(v.ColPos.Section);
            dest.Append(",");
            dest.Append(v.ColPos.Index);
            dest.Append(",");
            dest.Append(v.ColPos.Record);
            dest.Append("]");
        }

        public override int GetValueHashCode(object value)
        {
            ViewPosId r = (ViewPosId)value;
            // The seed mixes AxisId into a fixed constant, so equal positions on axes with
            // different ids usually start from different seeds. The int multiply wraps under the
            // default unchecked context before the cast to uint.
            uint hash = (uint)((-2128831035 ^ AxisId) * 16777619);
            return (int)r.CombineHashCode(hash);
        }

        public override void WriteValue(BinaryWriter writer, object value)
        {
            ViewPosId v = (ViewPosId)value;
            // Small non-negative values take fewer bytes, while negative values take the full five
            // bytes.
            writer.Write7BitEncodedInt(v.RowPos.Section);
            writer.Write7BitEncodedInt(v.RowPos.Index);
            writer.Write7BitEncodedInt(v.RowPos.Record);
            writer.Write7BitEncodedInt(v.ColPos.Section);
            writer.Write7BitEncodedInt(v.ColPos.Index);
            writer.Write7BitEncodedInt(v.ColPos.Record);
        }

        public override Object ReadValue(BinaryReader reader)
        {
            // C# evaluates arguments left to right, so the first ReadRowColId call reads the row
            // position and the second reads the column position, matching the write order.
            return new ViewPosId(ReadRowColId(reader), ReadRowColId(reader));
        }

        public override void WriteValueToStream(IStreamWriter<RawValue> writer, object value)
        {
            ViewPosId v = (ViewPosId)value;
            writer.Write(v.RowPos.Section);
            writer.Write(v.RowPos.Index);
            writer.Write(v.RowPos.Record);
            writer.Write(v.ColPos.Section);
            writer.Write(v.ColPos.Index);
            writer.Write(v.ColPos.Record);
        }

        public override Object ReadValueFromStream(IStreamReader<RawValue> reader)
        {
            return new ViewPosId(ReadRowColId(reader), ReadRowColId(reader));
        }

        private static RowColId ReadRowColId(IStreamReader<RawValue> reader)
        {
            int section = reader.ReadInt();
            int index = reader.ReadInt();
            int record = reader.ReadInt();
            return new RowColId(section, index, record);
        }

        private static RowColId ReadRowColId(BinaryReader reader)
        {
            int section = reader.Read7BitEncodedInt();
            int index = reader.Read7BitEncodedInt();
            int record = reader.Read7BitEncodedInt();
            return new RowColId(section, index, record);
        }
    }
}

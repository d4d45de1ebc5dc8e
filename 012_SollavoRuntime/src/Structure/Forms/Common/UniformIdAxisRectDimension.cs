/*
 * Defines a uniform-id axis whose values are RectDimension rectangles. It converts them to and
 * from raw variants, binary data and RawValue streams, and it prints and hashes them. Every method
 * casts the value to RectDimension, so any other type throws InvalidCastException. The raw-variant
 * and stream formats put the edges in different orders, so each reader must be paired with its own
 * writer.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Sollavo.Core.IO;
using Sollavo.Core.Layout;
using Sollavo.Core.UniformId;
using Sollavo.Core.Values;



namespace Sollavo.Runtime.Structure.Forms.Common
{
   /// <summary>
   /// A UniformIdAxis whose values are RectDimension; determines how to store, read and print them
   /// </summary>
   public class UniformIdAxisRectDimension : UniformIdAxis
   {


      public UniformIdAxisRectDimension(int id, string axisName, string keyName)
         : base(id, axisName, keyName)
      {
      }




      public override bool IsRelative
      {
         get { return false; }
      }




      public override RawValue ToRawVariant(object value)
      {
         RectDimension rd = (RectDimension)value;
         // The raw variant is a four-element list in Top, Left, Width, Height order, each element
         // holding the full-precision integer.
         RawValue[] elements =
         {
            RawValue.Create(rd.Top.FullPrecision),
            RawValue.Create(rd.Left.FullPrecision),
            RawValue.Create(rd.Width.FullPrecision),
            RawValue.Create(rd.Height.FullPrecision)
         };
         return RawValue.Create(elements);
      }




      public override object FromRawVariant(RawValue value)
      {
         List<RawValue> values = value.ActualValue<IEnumerable<RawValue>>().ToList();
         // Create takes left first, as in ReadValueFromStream, so element 1 (written as Left) is
         // passed before element 0 (written as Top). A list with fewer than four elements throws
         // on indexing.
         return RectDimension.Create(Dimension.FromFullPrecision(values[1].AsInt32), Dimension.FromFullPrecision(values[0].AsInt32), Dimension.FromFullPrecision(values[2].AsInt32), Dimension.FromFullPrecision(values[3].AsInt32));
      }




      public override void ValueString(object value, StringBuilder dest)
      {
         RectDimension rd = (RectDimension)value;
         // The text form follows the raw-variant order, for example "[top,left,width,height]",
         // using each Dimension's own string form.
         dest.Append('[');
         dest.Append(rd.Top);
         dest.Append(',');
         dest.Append(rd.Left);
         dest.Append(',');
         dest.Append(rd.Width);
         dest.Append(',');
         dest.Append(rd.Height);
         dest.Append(']');
      }




      public override int GetValueHashCode(object value)
      {
         RectDimension rd = (RectDimension)value;
         // The seed mixes the axis id into one constant and multiplies it by another. The
         // unchecked arithmetic lets overflow wrap instead of throwing, so equal rectangles on the
         // same axis always hash alike.
         uint seed = unchecked((uint)((-2128831035 ^ AxisId) * 16777619));
         return (int)rd.CombineHashCode(seed);
      }




      public override void WriteValue(BinaryWriter writer, object value)
      {
         RectDimension rect = (RectDimension)value;
         // The binary layout comes from the BinaryWriter extension for RectDimension; ReadValue
         // reads it back with ReadRectDimension.
         writer.Write(rect);
      }




      public override object ReadValue(BinaryReader reader)
      {
         return reader.ReadRectDimension();
      }




      public override void WriteValueToStream(IStreamWriter<RawValue> writer, object value)
      {
         RectDimension rect = (RectDimension)value;
         // The stream order is Left, Top, Width, Height, unlike ToRawVariant, which puts Top
         // first; ReadValueFromStream reads the same four integers in this order.
         writer.Write(rect.Left.FullPrecision);
         writer.Write(rect.Top.FullPrecision);
         writer.Write(rect.Width.FullPrecision);
         writer.Write(rect.Height.FullPrecision);
      }




      public override object ReadValueFromStream(IStreamReader<RawValue> reader)
      {
         int left = reader.ReadInt();
         int top = reader.ReadInt();
         int width = reader.ReadInt();
         int height = reader.ReadInt();
         return RectDimension.Create(Dimension.FromFullPrecision(left), Dimension.FromFullPrecision(top), Dimension.FromFullPrecision(width), Dimension.FromFullPrecision(height));
      }


   }



}

/*
 * Converts text formats and colors to and from a stream of raw values, field by field and with no
 * names or length markers, so reading depends entirely on matching the write order. Writing takes
 * a complete TextFormat. Reading returns a TextFormatDelta whose fields are each wrapped with
 * Optional.Create, so a format read back arrives in delta form. A color travels as a single int
 * holding its ARGB value.
 */
namespace Sollavo.Runtime.Presentation.Serialization
{
    using Sollavo.Core;
    using Sollavo.Core.Collections.Serialization;
    using Sollavo.Core.IO;
    using Sollavo.Core.Layout;
    using Sollavo.Core.Values;
    using Sollavo.Runtime.Presentation.Delta;

    //serialization
    public static class PresentationSerializationExtensions
    {
        /// <summary>
        /// Reads a TextFormat, wrapping each field as an optional value.
        /// </summary>
        public static TextFormatDelta ReadTextFormat(this IStreamReader<RawValue> reader)
        {
            // Fields are read in exactly the order WriteTextFormat writes them. Reordering either
            // side alone shifts every later field onto the wrong type.
            return new TextFormatDelta
                  {
                      Family = Optional.Create(reader.ReadString()),
                      Size = Optional.Create(reader.ReadDimension()),
                      Stretch = Optional.Create(reader.ReadInt()),
                      Weight = Optional.Create(reader.ReadInt()),
                      Italic = Optional.Create(reader.ReadBool()),
                      Underline = Optional.Create(reader.ReadBool()),
                      Strikethrough = Optional.Create(reader.ReadBool()),
                      TextColor = Optional.Create(ReadColor(reader))
                  };
        }

        /// <summary>
        /// Reads a color
        /// </summary>
        public static Color ReadColor(this IStreamReader<RawValue> reader)
        {
            // The int is cast back to uint, which keeps the bit pattern in the default unchecked
            // context. For example, 0xFF000000 is stored as -16777216 and reads back as
            // 0xFF000000.
            return Color.FromArgb((uint)reader.ReadInt());
        }

        /// <summary>
        /// Writes the values of the textFormat
        /// </summary>
        public static void WriteTextFormat(this IStreamWriter<RawValue> writer, TextFormat textFormat)
        {
            // This order is the wire format and must stay in step with ReadTextFormat.
            writer.Write(textFormat.Family);
            writer.Write(textFormat.Size);
            writer.Write(textFormat.Stretch);
            writer.Write(textFormat.Weight);
            writer.Write(textFormat.Italic);
            writer.Write(textFormat.Underline);
            writer.Write(textFormat.Strikethrough);
            writer.WriteColor(textFormat.TextColor);
        }

        /// <summary>
        /// Writes the color
        /// </summary>
        public static void WriteColor(this IStreamWriter<RawValue> writer, Color color)
        {
            // Argb is stored as a signed int so that ReadColor can recover it with a single
            // ReadInt.
            writer.Write((int)color.Argb);
        }
    }
}

/*
 * Describes one font style: family, italic, size, stretch, strikethrough, color, underline and
 * weight. Most ints use 7-bit encoding, but the color is a fixed four-byte unsigned value.
 */
using System.IO;
using Sollavo.Core.Layout;

namespace Sollavo.Runtime.Presentation.Records
{

    public struct TextFormatRecord : IRecordReader, IRecordWriter
    {


        public void Read(BinaryReader reader)
        {
            this.Family = reader.ReadString();
            this.Italic = reader.ReadBoolean();
            this.Size = reader.ReadDimension();
            this.Stretch = reader.Read7BitEncodedInt();
            this.Strikethrough = reader.ReadBoolean();
            // The color is read as a four-byte unsigned value and rebuilt with Color.FromArgb;
            // Write stores Argb, so the two sides match.
            this.TextColor = Color.FromArgb(reader.ReadUInt32());
            this.Underline = reader.ReadBoolean();
            this.Weight = reader.Read7BitEncodedInt();
        }

        public void Write(BinaryWriter writer)
        {
            // A null Family is stored as an empty string, so after a round trip it reads back
            // empty.
            if (this.Family == null)
            {
                writer.Write(string.Empty);
            }
            else
            {
                writer.Write(this.Family);
            }
            writer.Write(this.Italic);
            writer.Write(this.Size);
            writer.Write7BitEncodedInt(this.Stretch);
            writer.Write(this.Strikethrough);
            writer.Write(this.TextColor.Argb);
            writer.Write(this.Underline);
            writer.Write7BitEncodedInt(this.Weight);
        }

        public string Family;
        public bool Italic;
        public Dimension Size;
        public int Stretch;
        public bool Strikethrough;
        public Color TextColor;
        public bool Underline;
        public int Weight;
    }
}

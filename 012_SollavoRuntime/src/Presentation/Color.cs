/*
 * Holds a colour as one packed 32-bit ARGB value: the constructor shifts alpha, red, green and
 * blue into the top, second, third and low bytes of Argb, and every channel property shifts them
 * back out. The other forms are built from those channels: Bgr (used as the OLE colour), Abgr,
 * Rgba and the "#RRGGBB" Html string. Equality, ordering and hashing all use Argb alone. The
 * factories unpack a given byte order back into constructor arguments.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Sollavo.Runtime.Presentation
{
    [DataContract]
    public struct Color : IComparable<Color>, IEquatable<Color>
    {
        public static Color Black = new Color(0, 0, 0, 255);
        public static Color White = new Color(255, 255, 255, 255);
        public readonly uint Argb;
        /// <summary>
        /// Channels are not masked, so each must be 0–255 for the bytes to round-trip; for example
        /// Color(0x12, 0x34, 0x56) gives Argb 0xFF123456.
        /// </summary>
        public Color(int r, int g, int b, int alpha = 255)
        {
            Argb = (uint) ((alpha << 24) | (r << 16) | (g << 8) | b);
        }
        public byte Alpha
        { get { return (byte)((Argb >> 24) & 0xff); } }
        public byte Red
        { get { return (byte)((Argb >> 16) & 0xff); } }
        public byte Green
        { get { return (byte)((Argb >> 8) & 0xff); } }
        public byte Blue
        { get { return (byte)((Argb >> 0) & 0xff); } }
        public uint Rgb
        { get { return Argb & 0xFFFFFF; } }
        /// <summary>
        /// Reverses the low three bytes: Argb 0xFF123456 gives Bgr 0x563412.
        /// </summary>
        public uint Bgr
        { get { return (uint) (Blue << 16 | Green << 8 | Red); } }
        public uint Abgr
        { get { return (uint) (Alpha << 24 | Blue << 16 | Green << 8 | Red); } }
        public uint Rgba
        { get { return (uint) (Red << 24 | Green << 16 | Blue << 8 | Alpha); } }
        public string Html
        { get { return "#" + this.Rgb.ToString("X6"); }}

        /// <summary>
        /// OLE colours keep red in the low byte, so they are the Bgr form.
        /// </summary>
        public uint OleColor { get { return this.Bgr; } }
        public uint OleColorWithAlpha { get { return this.Abgr; } }
        // Comparison
        public int CompareTo(Color other) { return Argb.CompareTo(other.Argb); }
        public bool Equals(Color other) { return Argb == other.Argb; }
        /// <summary>
        /// Unlike Html, includes alpha as eight hex digits, e.g. "#FF123456", which Parse reads
        /// back to the same value.
        /// </summary>
        public override string ToString()
        { return "#" + Argb.ToString("X8"); }

        // Factories
        public static Color FromArgb(uint argb)
        {
            return new Color(
                (int) (argb >> 16) & 0xff,
                (int) (argb >> 8) & 0xff,
                (int) (argb >> 0) & 0xff,
                (int) (argb >> 24) & 0xff
                );
        }
        /// <summary>
        /// Reads red from the low byte and blue from the third; the top byte is ignored and alpha
        /// is always 255.
        /// </summary>
        public static Color FromOlecolor(uint bgr)
        { return new Color(
                (int) (bgr >> 0) & 0xff,
                (int) (bgr >> 8) & 0xff,
                (int) (bgr >> 16) & 0xff
                ); }

        /// <summary>
        /// Skips the first character and reads the rest as hex ARGB, so a six-digit "#123456"
        /// parses with alpha 0, not 255; an empty string throws from Substring.
        /// </summary>
        public static Color Parse(string text)
        {
            return FromArgb(uint.Parse(text.Substring(1), NumberStyles.HexNumber));
        }

        public static bool operator ==(Color c1, Color c2)
        { return c1.Argb == c2.Argb; }
        public static bool operator !=(Color c1, Color c2)
        { return c1.Argb != c2.Argb; }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (obj.GetType() != typeof(Color)) return false;
            return Argb == ((Color) obj).Argb;
        }

        public override int GetHashCode()
        {
            return Argb.GetHashCode();
        }
        /// <summary>
        /// Ignores the top byte of rgb and always sets alpha to 255.
        /// </summary>
        public static Color FromRgb(uint rgb)
        {
            return new Color(
                (int) (rgb >> 16) & 0xff,
                (int) (rgb >> 8) & 0xff,
                (int) (rgb >> 0) & 0xff
                );
        }
    }
}

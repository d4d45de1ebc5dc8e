/*
 * A cell border made of a color and a style, ordered by style and then by color, and stored in a
 * fixed binary layout. Read and Write must keep the same order: the color as a 32-bit ARGB value,
 * then the style as a 7-bit encoded integer.
 */
using System;
using System.IO;
using Sollavo.Core;
using Sollavo.Core.IO;
using Sollavo.Runtime.Calculation.Formatting;

namespace Sollavo.Runtime.Presentation.Records
{
    public struct CellBorderRecord : IRecordReader, IRecordWriter, ICellBorder
    {
        private Color _color;
        private CellBorderStyle _style;

        public int Size
        {
            get { return Style.Size(); }
        }

        public bool Equals(ICellBorder other)
        {
            // Equal when color and style both match, whatever concrete ICellBorder type the other
            // border is.
            return other.Color.Equals(_color) && Equals(other.Style, _style);
        }

        public int CompareTo(ICellBorder other)
        {
            // A null border sorts after this one, since -1 puts this instance first.
            if (ReferenceEquals(null, other))
                return -1;

            // Style is the primary key and color only breaks ties, so two borders of the same
            // style are ordered by their colors.
            var styleResult = Style.CompareTo(other.Style);

            return styleResult != 0? styleResult : Color.CompareTo(other.Color);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;

            // Only a boxed CellBorderRecord can be equal here; another ICellBorder type with the
            // same color and style returns false, unlike Equals(ICellBorder).
            return obj.GetType() == typeof (CellBorderRecord) && Equals((CellBorderRecord) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Color hash times 397, XOR the style hash; unchecked lets the multiplication wrap
                // instead of throwing on overflow.
                return (Color.GetHashCode()*397) ^ Style.GetHashCode();
            }
        }

        /// <summary>
        /// create a border with the given color and style
        /// </summary>
        public static CellBorderRecord Create(Color color, CellBorderStyle style)
        {
            return new CellBorderRecord {_color = color, _style = style};
        }

        #region IRecordReader Members

        #region ICellBorder Members

        public Color Color
        {
            get { return _color; }
        }

        public CellBorderStyle Style
        {
            get { return _style; }
        }

        #endregion

        /// <summary>
        /// Reads the entity information from the reader.
        /// </summary>
        /// <param name="reader">The reader to read the information from.</param>
        public void Read(BinaryReader reader)
        {
            _color = Color.FromArgb(reader.ReadUInt32());
            _style = (CellBorderStyle)reader.Read7BitEncodedInt();
        }

        #endregion

        #region IRecordWriter Members

        /// <summary>
        /// Writes the entity information into the writer.
        /// </summary>
        /// <param name="writer">The writer to write the information to.</param>
        public void Write(BinaryWriter writer)
        {
            writer.Write(_color.Argb);
            writer.Write7BitEncodedInt((int) _style);
            
        }

        #endregion
    }
}

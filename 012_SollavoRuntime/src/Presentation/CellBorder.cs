using System;

namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// Immutable border value made of a style and a colour. Instances come only from RawCreate.
    /// </summary>
    internal class CellBorder : ICellBorder
    {
        public Color Color { get; private set; }
        public CellBorderStyle Style { get; private set; }

        CellBorder(CellBorderStyle style, Color color)
        {
            Color = color;
            Style = style;
        }

        public int Size
        {
            get { return Style.Size(); }
        }

        #region Implementation of IComparable<in CellBorder>

        /// <summary>
        /// Compares the current object with another object of the same type.
        /// </summary>
        /// <returns>
        /// A value that indicates the relative order of the objects being compared. The return value has the following meanings: 
        ///                     Value 
        ///                     Meaning 
        ///                     Less than zero
        ///                     This instance is less than <paramref name="other"/>. 
        ///                     Zero
        ///                     This instance is equal to <paramref name="other"/>. 
        ///                     Greater than zero
        ///                     This instance is greater than <paramref name="other"/>. 
        /// </returns>
        /// <param name="other">An object to compare with this object.</param>
        public int CompareTo(ICellBorder other)
        {
            // A null border sorts after any real border, so in an ascending sort nulls go last.
            if (ReferenceEquals(null, other))
            {
                return -1;
            }

            if (ReferenceEquals(this, other))
            {
                return 0;
            }
            // Ordering is by style first, with colour only breaking ties.
            var result = Style.CompareTo(other.Style);
            if (result != 0)
            {
                return result;
            }

            return Color.CompareTo(other.Color);
        }

        #endregion

        #region Overrides of Object

        /// <summary>
        /// Determines whether the specified <see cref="CellBorder"/> is equal to this instance.
        /// </summary>
        /// <returns>
        /// true if the specified <see cref="object"/> is equal to this instance; otherwise, false.
        /// </returns>
        /// <param name="obj">The <see cref="Object"/> to compare with this instance.</param>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (!(obj is ICellBorder))
            {
                return false;
            }
            return Equals((ICellBorder)obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="CellBorder"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // Packs the ARGB colour and shifts the style into the top byte. ARGB already uses all
            // 32 bits, so the style bits are ORed over the alpha byte. Equal borders still get
            // equal hashes. Example: style 2 with ARGB 0x00FF0000 gives 0x02FF0000.
            return (int)Color.Argb | ((int)Style) << 24;
        }

        internal static ICellBorder RawCreate(CellBorderStyle style, Color color)
        {
            return new CellBorder(style, color);
        }

        public bool Equals(ICellBorder other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Style and colour are the only things that decide equality, which matches CompareTo.
            return Equals(other.Style, Style) && other.Color.Equals(Color);
        }

        #endregion
    }
}

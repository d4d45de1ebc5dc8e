using System;
using System.Windows;

namespace Sollavo.Runtime.Presentation.Standard
{
    /// <summary>
    /// Immutable cell format value. Only the index can change after construction, and only through
    /// SetIndex. Equality and ordering both come from CellFormatComparer.
    /// </summary>
    public class CellFormat : ICellFormat
    {
        private readonly VerticalAlignment _verticalAlignment;
        private readonly HorizontalAlignment _horizontalAlignment;
        private readonly Color _patternBackgroundColor;
        private readonly Color _patternForegroundColor;
        private readonly CellPatternStyle _patternStyle;
        private readonly ICellBorder _rightBorder;
        private readonly ICellBorder _topBorder;
        private readonly ICellBorder _bottomBorder;
        private readonly ICellBorder _leftBorder;
        private readonly bool _wordWrap;
        private readonly bool _ocrAlignment;
        private int _index;

        #region Defaults

        // unexposed - will not know if they were set or not
        public static readonly Color DefaultForegroundColor = Color.Black;
        public static readonly Color DefaultBackgroundColor = Color.White;
        public static readonly HorizontalAlignment DefaultHorizontalAlignment = HorizontalAlignment.General;
        public static readonly VerticalAlignment DefaultVerticalAlignment = VerticalAlignment.Bottom;

        #endregion


        /// <summary>
        /// Shared default instance; its index stays at -1 unless it is registered somewhere.
        /// </summary>
        public static readonly ICellFormat DefaultCellFormat = new CellFormat();

        /// <summary>
        /// With no source, every member gets its default. Otherwise it copies all visible members
        /// from the source, which can also be a delta. The index is never copied and always starts
        /// at -1.
        /// </summary>
        internal CellFormat(ICellFormat other = null)
        {
            _index = -1;
            if (other == null) // default options
            {
                _wordWrap = false;
                _ocrAlignment = false;
                _leftBorder = CellBorders.None;
                _bottomBorder = CellBorders.None;
                _topBorder = CellBorders.None;
                _rightBorder = CellBorders.None;
                _patternStyle = CellPatternStyle.None;
                _patternForegroundColor = DefaultForegroundColor;
                _patternBackgroundColor = DefaultBackgroundColor;
                _horizontalAlignment = DefaultHorizontalAlignment;
                _verticalAlignment = DefaultVerticalAlignment;

            } else
            {
                _wordWrap = other.WordWrap;
                _ocrAlignment = other.OcrAlignment;
                _leftBorder = other.LeftBorder;
                _bottomBorder = other.BottomBorder;
                _topBorder = other.TopBorder;
                _rightBorder = other.RightBorder;
                _patternStyle = other.PatternStyle;
                _patternForegroundColor = other.PatternForegroundColor;
                _patternBackgroundColor = other.PatternBackgroundColor;
                _horizontalAlignment = other.HorizontalAlignment;
                _verticalAlignment = other.VerticalAlignment;
            }
        }

        internal CellFormat(
            HorizontalAlignment horizontalAlignment,
            VerticalAlignment verticalAlignment,
            bool wordWrap,
            bool ocrAlign,
            ICellBorder topBorder,
            ICellBorder leftBorder,
            ICellBorder bottomBorder,
            ICellBorder rightBorder,
            CellPatternStyle patternStyle,
            Color patternForegroundColor,
            Color patternBackgroundColor)
        {
            _index = -1;
            _horizontalAlignment = horizontalAlignment;
            _verticalAlignment = verticalAlignment;
            _wordWrap = wordWrap;
            _ocrAlignment = ocrAlign;
            _topBorder = topBorder;
            _leftBorder = leftBorder;
            _bottomBorder = bottomBorder;
            _rightBorder = rightBorder;
            _patternStyle = patternStyle;
            _patternForegroundColor = patternForegroundColor;
            _patternBackgroundColor = patternBackgroundColor;
        }

        /// <summary>
        /// Records where this format sits in a format table. It does not take part in comparison.
        /// </summary>
        internal void SetIndex(int idx)
        {
            _index = idx;
        }

        public int Index
        {
            get { return _index; }
        }

        public HorizontalAlignment HorizontalAlignment
        {
            get { return _horizontalAlignment; }
        }

        public VerticalAlignment VerticalAlignment
        {
            get { return _verticalAlignment; }
        }

        public bool WordWrap
        {
            get { return _wordWrap; }
        }

        public bool OcrAlignment
        {
            get { return _ocrAlignment; }
        }

        public Color PatternBackgroundColor
        {
            get { return _patternBackgroundColor; }
        }

        public Color PatternForegroundColor
        {
            get { return _patternForegroundColor; }
        }

        public CellPatternStyle PatternStyle
        {
            get { return _patternStyle; }
        }

        public ICellBorder LeftBorder
        {
            get { return _leftBorder; }
        }

        public ICellBorder RightBorder
        {
            get { return _rightBorder; }
        }

        public ICellBorder TopBorder
        {
            get { return _topBorder; }
        }

        public ICellBorder BottomBorder
        {
            get { return _bottomBorder; }
        }


        #region Implementation of IComparable<in CellFormat>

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
        public int CompareTo(ICellFormat other)
        {
            return CellFormatComparer.Default.Compare(this, other);
        }

        #endregion

        #region Implementation of IEquatable<CellFormat>

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
        /// </returns>
        /// <param name="other">An object to compare with this object.</param>
        public bool Equals(ICellFormat other)
        {
            // Equality is defined as comparer order equal to zero, so Equals and CompareTo always
            // agree.
            return CompareTo(other) == 0;
        }

        #endregion

        #region Overrides of Object

        /// <summary>
        /// Determines whether the specified <see cref="CellFormat"/> is equal to this instance.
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
            if (!(obj is ICellFormat))
            {
                return false;
            }
            return Equals((ICellFormat)obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="CellFormat"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // Hash comes from the shared ComputeHashCode helper over the format members, so it
            // stays in step with comparer equality.
            return this.ComputeHashCode();
        }

        #endregion
    }
}

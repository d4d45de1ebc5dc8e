/*
 * A mutable set of cell-format values in which every property setter also records, in a flag word,
 * which value was set, so a consumer can tell a deliberate value from a default. The constructor
 * fills every field with the same defaults a standard CellFormat uses and clears all flags.
 * Setting a property, even to the value it already holds, turns its flag on, and nothing in this
 * class turns a flag off. Ordering and equality go through the shared cell-format comparer, so a
 * delta compares against any ICellFormat by its values.
 */
using System;
using System.Windows;

namespace Sollavo.Runtime.Presentation.Delta
{
    public class CellFormatDelta : ICellFormatDelta
    {
        private Color _patternBackgroundColor;
        private Color _patternForegroundColor;
        private CellPatternStyle _patternStyle;
        private ICellBorder _rightBorder;
        private ICellBorder _topBorder;
        private ICellBorder _bottomBorder;
        private ICellBorder _leftBorder;
        private HorizontalAlignment _horizontalAlignment;
        private bool _wordWrap;
        private bool _ocrAlignment;
        private VerticalAlignment _verticalAlignment;
        /// <summary>
        /// Bit set of CellFormatDeltaFlags; each setter ORs in its own bit, so bits only accumulate
        /// over the object's life.
        /// </summary>
        private CellFormatDeltaFlags _flags;

        public CellFormatDelta()
        {
            // HasNone marks a fresh delta as carrying no changes; the values assigned below are
            // defaults, not changes, because their flags stay clear.
            _flags = CellFormatDeltaFlags.HasNone;
            _leftBorder = CellBorders.None;
            _bottomBorder = CellBorders.None;
            _topBorder = CellBorders.None;
            _rightBorder = CellBorders.None;
            _patternStyle = CellPatternStyle.None;
            _patternForegroundColor = Color.Black;
            _patternBackgroundColor = Color.White;
            _horizontalAlignment = HorizontalAlignment.General;
            _verticalAlignment = VerticalAlignment.Bottom;
        } // ctor

        #region Implementation of ICellFormat

        public int Index
        {
            // Always -1: a delta holds no slot index, and a standard CellFormat likewise reports
            // -1 until SetIndex assigns one.
            get { return -1; }
        }

        public HorizontalAlignment HorizontalAlignment
        {
            get { return _horizontalAlignment; }
            set
            {
                // The value and its flag are set together, which is what lets a consumer checking
                // Flags see the change; assigning the same value as before still sets the flag.
                _horizontalAlignment = value; _flags |= CellFormatDeltaFlags.HasHorizontalAlignment;
            }
        }

        public VerticalAlignment VerticalAlignment
        {
            get { return _verticalAlignment; }
            set
            {
                _verticalAlignment = value;
                _flags |= CellFormatDeltaFlags.HasVerticalAlignment;
            }
        }

        public bool WordWrap
        {
            get { return _wordWrap; }
            set
            {
                _wordWrap = value; _flags |= CellFormatDeltaFlags.HasWordWrap;
            }
        }

        public bool OcrAlignment
        {
            get { return _ocrAlignment; }
            set
            {
                _ocrAlignment = value; _flags |= CellFormatDeltaFlags.HasOcrAlignment;
            }
        }

        public Color PatternBackgroundColor
        {
            get { return _patternBackgroundColor; }
            set
            {
                _patternBackgroundColor = value; _flags |= CellFormatDeltaFlags.HasPatternBackgroundColor;
            }
        }

        public Color PatternForegroundColor
        {
            get { return _patternForegroundColor; }
            set
            {
                _patternForegroundColor = value; _flags |= CellFormatDeltaFlags.HasPatternForegroundColor;
            }
        }

        public CellPatternStyle PatternStyle
        {
            get { return _patternStyle; }
            set
            {
                _patternStyle = value; _flags |= CellFormatDeltaFlags.HasPatternStyle;
            }
        }

        public ICellBorder LeftBorder
        {
            get { return _leftBorder; }
            set
            {
                _leftBorder = value; _flags |= CellFormatDeltaFlags.HasLeftBorder;
            }
        }

        public ICellBorder RightBorder
        {
            get { return _rightBorder; }
            set
            {
                _rightBorder = value; _flags |= CellFormatDeltaFlags.HasRightBorder;
            }
        }

        public ICellBorder TopBorder
        {
            get { return _topBorder; }
            set
            {
                _topBorder = value; _flags |= CellFormatDeltaFlags.HasTopBorder;
            }
        }

        public ICellBorder BottomBorder
        {
            get { return _bottomBorder; }
            set
            {
                _bottomBorder = value; _flags |= CellFormatDeltaFlags.HasBottomBorder;
            }
        }
        #endregion

        #region Implementation of IComparable<in ICellFormat>

        /// <summary>
        /// Delegates to CellFormatComparer.Default, so deltas and standard CellFormat instances are
        /// ordered by the same rules and can be compared with each other.
        /// </summary>
        public int CompareTo(ICellFormat other)
        {
            return CellFormatComparer.Default.Compare(this, other);
        }

        #endregion

        #region Implementation of IEquatable<CellFormat>

        public bool Equals(ICellFormat other)
        {
            return CompareTo(other) == 0;
        }

        #endregion

        #region Overrides of Object

        /// <summary>
        /// Determines whether the specified <see cref="CellFormatDelta"/> is equal to this instance.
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
            // Any ICellFormat is accepted, not just another delta, so a delta can equal a
            // CellFormat that holds the same values.
            var other = obj as ICellFormat;
            if (other == null)
            {
                return false;
            }
            return CompareTo(other) == 0;
        }

        public override int GetHashCode()
        {
            int hash = this.ComputeHashCode();
            // Flags stay out of the hash because Equals ignores them, so equal deltas hash alike.
            return hash;
        }

        #endregion

        /// <summary>
        /// Read-only view of the accumulated bits; for example, after setting WordWrap and then
        /// LeftBorder it holds HasWordWrap | HasLeftBorder and no other bit.
        /// </summary>
        public CellFormatDeltaFlags Flags
        {
            get { return _flags; }
        }
    }
}

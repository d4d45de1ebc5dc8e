/*
 * Immutable height and hidden flag for one row, compared by value. DisplayHeight gives the space
 * the row takes on screen, zero while hidden. Apply and ToDelta convert to and from
 * RowFormatDelta.
 */
using System;
using Sollavo.Core.Layout;
using Sollavo.Runtime.Presentation.Delta;

namespace Sollavo.Runtime.Presentation
{
    public class RowFormat : IComparable<RowFormat>, IEquatable<RowFormat>
    {
        public RowFormat(Dimension height, bool hidden = false)
        {
            _height = height;
            _hidden = hidden;
        }

        private readonly Dimension _height;
        public Dimension Height
        { get { return _height; } }

        /// <summary>
        /// A hidden row keeps its Height, so unhiding restores the size.
        /// </summary>
        public Dimension DisplayHeight
        {
            get { return Hidden ? Dimension.Zero : _height; }
        }

        private readonly bool _hidden;
        public bool Hidden
        { get { return _hidden; } }

        /// <summary>
        /// Builds a new instance on every access, 0.25 inches and visible.
        /// </summary>
        public static RowFormat Default
        {
            get { return new RowFormat(DefaultHeight, false); }
        }

        public static Dimension DefaultHeight = Dimension.FromInches(0.25);

        /// <summary>
        /// Gives no ordering: unequal formats return -1 whichever way round they are compared.
        /// </summary>
        public int CompareTo(RowFormat other)
        {
            return Equals(other) ? 0 : -1;
        }

        public bool Equals(RowFormat other)
        {
            return !ReferenceEquals(null, other) && (ReferenceEquals(this, other) || (other.Height.Equals(Height) && other.Hidden.Equals(Hidden)));
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof (RowFormat)) return false;
            return Equals((RowFormat) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Multiplying by 397 before the XOR keeps height and flag from cancelling each
                // other's bits.
                return (Height.GetHashCode()*397) ^ Hidden.GetHashCode();
            }
        }

        /// <summary>
        /// Fields absent from the delta fall back to DefaultHeight and visible, not to this row's
        /// own values, so the result depends only on the delta.
        /// </summary>
        public RowFormat Apply(RowFormatDelta delta)
        {
            return new RowFormat(
                       delta.Height.HasValue ? delta.Height.Value : DefaultHeight,
                       delta.Hidden.HasValue ? delta.Hidden.Value : false);
        }

        /// <summary>
        /// Both fields are always set, so applying the result to any row reproduces this one.
        /// </summary>
        public RowFormatDelta ToDelta()
        {
            return 
                new RowFormatDelta
                {
                    Height = Core.Optional.Create(Height),
                    Hidden = Core.Optional.Create(Hidden),
                };
        }
    }
}

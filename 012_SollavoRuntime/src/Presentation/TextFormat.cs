/*
 * An immutable description of a font: weight, size, family, italic, underline, strikethrough,
 * stretch and colour, with static defaults and a ready-built default format. Equals and
 * GetHashCode use the same eight properties, so equal formats hash alike. The ordering is
 * delegated to TextFormatComparer.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Sollavo.Core.Layout;

namespace Sollavo.Runtime.Presentation
{
    // not mutable to be hashable
    public class TextFormat : IComparable<TextFormat>, IEquatable<TextFormat>
    {
        /// <summary>
        /// Weight and stretch are stored as OpenType numbers taken from WPF's Normal values.
        /// </summary>
        public static int DefaultWeight = FontWeights.Normal.ToOpenTypeWeight();
        public static Dimension DefaultSize = Dimension.FromPoints(9);
        public static string DefaultFamily = "Arial";
        public static int DefaultStretch = FontStretches.Normal.ToOpenTypeStretch();
        public static Color DefaultTextColor = Colors.Black.ToRuntimePresentationColor();
        /// <summary>
        /// Static fields initialise in textual order, so this line must stay below the five
        /// defaults it reads.
        /// </summary>
        public static TextFormat DefaultFormat = new TextFormat(DefaultWeight, DefaultSize, DefaultFamily,
                                                                         false, false, false, DefaultStretch,
                                                                         DefaultTextColor);

        private readonly string _family;
        private readonly bool _italic;
        private readonly Dimension _size;
        private readonly int _stretch;
        private readonly bool _strikethrough;
        private readonly Color _textColor;
        private readonly bool _underline;
        private readonly int _weight;

        public TextFormat(
            int weight,
            Dimension size,
            string family,
            bool italic,
            bool underline,
            bool strikethrough,
            int stretch,
            Color textColor)
        {
            _weight = weight;
            _textColor = textColor;

            _stretch = stretch;
            _strikethrough = strikethrough;
            _underline = underline;
            _italic = italic;
            _family = family;
            _size = size;
        }

        public int Weight { get { return _weight; } }

        public Dimension Size { get { return _size; } }

        public string Family { get { return _family; } }

        public bool Italic { get { return _italic; } }

        public bool Underline { get { return _underline; } }

        public bool Strikethrough { get { return _strikethrough; } }

        public int Stretch { get { return _stretch; } }

        public Color TextColor { get { return _textColor; } }

        public int CompareTo(TextFormat other)
        {
            // The ordering lives in TextFormatComparer; this method only forwards to its Default
            // instance.
            return TextFormatComparer.Default.Compare(this, other);
        }

        #region IEquatable<TextFormat> Members

        public bool Equals(TextFormat other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;

            // Family goes through static object.Equals, so a null family equals only another null
            // family.
            return other.Weight == Weight && 
                other.Size.Equals(Size) 
                && Equals(other.Family, Family) 
                && other.Italic.Equals(Italic) 
                && other.Underline.Equals(Underline) 
                && other.Strikethrough.Equals(Strikethrough) 
                && other.Stretch == Stretch 
                && other.TextColor.Equals(TextColor);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact type check means an instance of a derived class never equals a TextFormat.
            if (obj.GetType() != typeof(TextFormat)) return false;
            return Equals((TextFormat)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int result = Weight;
                // Each step multiplies the running value by 397 and XORs in the next property;
                // overflow wraps under unchecked. A null family contributes 0.
                result = (result * 397) ^ Size.GetHashCode();
                result = (result * 397) ^ (Family != null ? Family.GetHashCode() : 0);
                result = (result * 397) ^ Italic.GetHashCode();
                result = (result * 397) ^ Underline.GetHashCode();
                result = (result * 397) ^ Strikethrough.GetHashCode();
                result = (result * 397) ^ Stretch;
                result = (result * 397) ^ TextColor.GetHashCode();
                return result;
            }
        }

        #endregion
    }
}

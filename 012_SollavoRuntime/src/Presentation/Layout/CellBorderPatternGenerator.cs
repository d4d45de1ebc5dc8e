/*
 * Turns a cell border style into one repeat of a dash pattern, made of inked and blank segments,
 * and works out its total width. The one-argument overload supplies default sizes in inches and
 * passes them to the full overload. The full overload materializes the segments from
 * GenerateWidths and then sums their widths into RepeatWidth.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core.Layout;

namespace Sollavo.Runtime.Presentation.Layout
{
    internal class CellBorderPatternGenerator
    {
        /// <summary>
        /// Defaults are dot and space 1/32 inch, dash 3/32 inch, and hair dot and gap 1/96 inch
        /// each. With these, ThinDot repeats every 2/32 inch and ThinDash every 4/32 inch.
        /// </summary>
        public ICellBorderPattern CreatePattern(CellBorderStyle style)
        {
            return CreatePattern(style, 
                Dimension.FromInches(1/32.0),
                Dimension.FromInches(3/32.0),
                Dimension.FromInches(1/32.0),
                Dimension.FromInches(1/96.0),
                Dimension.FromInches(1/96.0)
                );
        }

        public ICellBorderPattern CreatePattern(CellBorderStyle style, 
            Dimension dot, Dimension dash, Dimension space, 
            Dimension smallDot, Dimension smallSpace)
        {
            var pattern = new CellBorderPattern()
            {
                Segments = GenerateWidths(style, dot, dash, space, 
                    smallDot, smallSpace).ToList()
            };
            // Aggregate is seeded with zero, so CellBorderStyle.None yields an empty pattern
            // with a zero repeat width.
            pattern.RepeatWidth = pattern.Segments
                .Select(w => w.Item2)
                .Aggregate(Dimension.FromInches(0), (a, b) => a + b);
            return pattern;
        }

        /// <summary>
        /// Yields the (inked, width) pairs of one repeat. Double and the solid styles yield a
        /// single inked dash, so their repeat width equals the dash width. An unlisted style throws
        /// ArgumentOutOfRangeException only when the sequence is enumerated, which the ToList call
        /// in CreatePattern does.
        /// </summary>
        private static IEnumerable<Tuple<bool,Dimension>> GenerateWidths(
            CellBorderStyle style, Dimension dot, Dimension dash, Dimension space, 
            Dimension smallDot, Dimension smallSpace)
        {
            switch (style)
            {
                case CellBorderStyle.None:
                    break;
                case CellBorderStyle.Double:
                case CellBorderStyle.ThickSolid:
                case CellBorderStyle.MediumSolid:
                case CellBorderStyle.ThinSolid:
                    yield return Tuple.Create(true, dash);
                    break;
                case CellBorderStyle.Hair:
                    yield return Tuple.Create(true, smallDot);
                    yield return Tuple.Create(false, smallSpace);
                    break;
                case CellBorderStyle.MediumDash:
                case CellBorderStyle.ThinDash:
                    yield return Tuple.Create(true, dash);
                    yield return Tuple.Create(false, space);
                    break;
                case CellBorderStyle.ThinDot:
                    yield return Tuple.Create(true, dot);
                    yield return Tuple.Create(false, space);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("style");
            }            
        }
    }
}

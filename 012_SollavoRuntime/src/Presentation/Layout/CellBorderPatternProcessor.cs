/*
 * Lays a border pattern along a cell edge, starting at the pattern phase given by an absolute
 * coordinate. GenerateWidths turns a pattern and a start offset into an endless stream of segment
 * widths. The two stripe methods walk that stream across a rectangle's width or height. Each width
 * becomes a sub-rectangle, and the segment that crosses the far edge is clipped and ends the
 * sequence.
 */
using System;
using System.Collections.Generic;
using Sollavo.Core.Layout;

namespace Sollavo.Runtime.Presentation.Layout
{
    internal class CellBorderPatternProcessor
    {
        /// <summary>
        /// The sequence never finishes by itself, so the caller must stop enumerating.
        /// </summary>
        public IEnumerable<Tuple<bool, Dimension>> GenerateWidths(ICellBorderPattern pattern, Dimension start)
        {
            Dimension partialPattern;
            // Only the remainder is kept, which is how far into a repeat start falls. For example,
            // with a repeat of 4/32 and a start of 9/32 the remainder is 1/32, so a 3/32 dash is
            // first yielded as a 2/32 piece.
            start.DivideWithRemainder(pattern.RepeatWidth, out partialPattern);
            var skipWidth = partialPattern > Dimension.Zero;

            while (true)
            {
                foreach (var segment in pattern.Segments)
                {                
                    if (skipWidth)
                    {
                        // A segment no wider than the remaining offset is skipped whole. If the
                        // offset ends exactly on a segment boundary, it drops to zero and the next
                        // segment is yielded at full width.
                        if (segment.Item2 <= partialPattern)
                        {
                            partialPattern = partialPattern - segment.Item2;
                            continue;
                        }

                        var remainingSegmentWidth = segment.Item2 - partialPattern;
                        yield return Tuple.Create(segment.Item1, remainingSegmentWidth);
                        skipWidth = false;
                        continue;
                    }

                    yield return segment;
                }
            }
        }

        public IEnumerable<Tuple<bool, RectDimension>> GenerateVerticalStripes(ICellBorderPattern pattern, RectDimension bounds)
        {
            var x = bounds.Left;
            var right = bounds.Right();
            // Using bounds.Left as the start ties the phase to absolute x, not to where this cell
            // begins.
            foreach (var width in GenerateWidths(pattern, bounds.Left))
            {
                var segmentRectangle = new RectDimension()
                {
                    Left = x,
                    Top = bounds.Top,
                    Height = bounds.Height,
                    Width = width.Item2
                };

                // The first segment that runs past the right edge is clipped there, and it stops
                // the otherwise endless width stream.
                if (segmentRectangle.Right() > right)
                {
                    yield return Tuple.Create(width.Item1, segmentRectangle.ClipRight(right));
                    yield break;
                }

                yield return Tuple.Create(width.Item1, segmentRectangle);
                x += width.Item2;
            }
        }

        public IEnumerable<Tuple<bool, RectDimension>> GenerateHorizontalStripes(ICellBorderPattern pattern, RectDimension bounds)
        {
            var y = bounds.Top;
            var bottom = bounds.Bottom();
            foreach (var width in GenerateWidths(pattern, bounds.Top))
            {
                var segmentRectangle = new RectDimension()
                {
                    Left = bounds.Left,
                    Top = y,
                    Height = width.Item2,                    
                    Width = bounds.Width                    
                };

                // This mirrors the vertical case along y: the phase comes from bounds.Top, and the
                // segment that crosses the bottom edge is clipped and ends the sequence.
                if (segmentRectangle.Bottom() > bottom)
                {
                    yield return Tuple.Create(width.Item1, segmentRectangle.ClipBottom(bottom));
                    yield break;
                }

                yield return Tuple.Create(width.Item1, segmentRectangle);
                y += width.Item2;
            }
        }
    }
}

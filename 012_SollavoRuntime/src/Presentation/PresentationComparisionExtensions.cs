/*
 * Gives presentation objects a total ordering: points, rectangles, graphics, text spans, cells and
 * formatted text. Each comparison is a chain of field comparisons that returns the first nonzero
 * result, so 0 means every compared field matched. Graphics are first ordered by kind and then
 * sent to the text, line or image overload. Matrix cells and positioned cells first compare where
 * they sit. They then cast down to ICellPresentation, which compares the settings shared by all
 * cells and ends with the formatted text. The formatted text compares its plain string and then
 * its formatting spans.
 */
using System;
using Sollavo.Core.Collections.Spans;
using Sollavo.Core.Layout;
using Sollavo.Runtime.Presentation.Delta;
using Sollavo.Runtime.Calculation.Formatting;
using Sollavo.Core;
using Sollavo.Core.UniformId;
using Sollavo.Core.Matrix;

namespace Sollavo.Runtime.Presentation
{
    public static class PresentationComparisionExtensions
    {
        /// <summary>
        /// X decides first and Y only breaks ties, so (1,9) sorts before (2,0).
        /// </summary>
        public static int CompareTo(this PointDimension p1, PointDimension p2)
        {
            int comparison;
            if ((comparison = p1.X.CompareTo(p2.X)) != 0)
                return comparison;
            if ((comparison = p1.Y.CompareTo(p2.Y)) != 0)
                return comparison;
            return 0;
        }

        public static int CompareTo(this IGraphic x, IGraphic y)
        {
            int comparison;
            // Graphics of different kinds are ordered by their GraphicType value, so the casts in
            // the switch only run when both sides are the same kind.
            if ((comparison = x.GraphicType.CompareTo(y.GraphicType)) != 0)
                return comparison;
            switch (x.GraphicType)
            {
                case GraphicType.Text:
                    comparison = CompareTo((ITextGraphic) x, (ITextGraphic) y);
                    break;
                case GraphicType.Line:
                    comparison = CompareTo((ILineGraphic) x, (ILineGraphic) y);
                    break;
                case GraphicType.Image:
                    comparison = CompareTo((IImageGraphic) x, (IImageGraphic) y);
                    break;
                default:
                    // Any GraphicType other than Text, Line or Image throws, so a new graphic type must
                    // be added here before graphics of that type are compared.
                    throw new ArgumentOutOfRangeException();
            }

            if (comparison != 0) return comparison;
            return 0;
        }

        public static int CompareTo(this IFormatSpans<TextFormat> x, IFormatSpans<TextFormat> y)
        {
            // Hands the walk over the span collection to its own CompareTo and supplies the
            // comparison used for each pair of elements.
            return x.CompareTo(y, (a, b) => a.CompareTo(b));
        }

        public static int CompareTo(this ITextGraphic x, ITextGraphic y)
        {
            int comparison;
            // The position rectangle decides first; text and formatting are compared only when the
            // rectangles are equal.
            if ((comparison = x.Position.CompareTo(y.Position)) != 0)
                return comparison;

            // The cast to IFormattedText selects the formatted-text overload at the end of the
            // class instead of calling this one again.
            if ((comparison = CompareTo((IFormattedText) x, (IFormattedText) y)) != 0)
                return comparison;
            return 0;
        }

        public static int CompareTo(this IValueSpan<TextFormat> x, IValueSpan<TextFormat> y)
        {
            int comparison;
            // The format value decides first, then the start, then the length. Two spans with
            // equal formats starting at 0 and 4 order by their starts.
            if ((comparison = x.Value.CompareTo(y.Value)) != 0)
                return comparison;
            if ((comparison = x.Start.CompareTo(y.Start)) != 0)
                return comparison;
            if ((comparison = x.Length.CompareTo(y.Length)) != 0)
                return comparison;
            return 0;
        }

        public static int CompareTo(this ILineGraphic x, ILineGraphic y)
        {
            int comparison;
            // The start point is compared first, then the end point, colour and width.
            if ((comparison = x.From.CompareTo(y.From)) != 0)
                return comparison;
            if ((comparison = x.To.CompareTo(y.To)) != 0)
                return comparison;
            if ((comparison = x.Color.CompareTo(y.Color)) != 0)
                return comparison;
            if ((comparison = x.Width.CompareTo(y.Width)) != 0)
                return comparison;
            return 0;
        }

        /// <summary>
        /// Position and size first, then the image's bytes (by length, then byte by byte).
        /// </summary>
        public static int CompareTo(this IImageGraphic x, IImageGraphic y)
        {
            int comparison;
            if ((comparison = x.TopLeft.CompareTo(y.TopLeft)) != 0)
                return comparison;
            if ((comparison = x.Width.CompareTo(y.Width)) != 0)
                return comparison;
            if ((comparison = x.Height.CompareTo(y.Height)) != 0)
                return comparison;
            // Lengths are compared before content, so a shorter image always sorts first.
            // SequenceCompare is then reached only with arrays of equal length.
            if ((comparison = x.Source.Length.CompareTo(y.Source.Length)) != 0)
                return comparison;
            return x.Source.SequenceCompare(y.Source, (a, b) => a.CompareTo(b));
        }

        public static int CompareTo(this IMatrixCellPresentation x, IMatrixCellPresentation y)
        {
            int comparison;
            if ((comparison = x.CellPosition.CompareTo(y.CellPosition)) != 0)
                return comparison;
            // At the same position an unmerged cell sorts before a merged one, because false
            // compares below true.
            if ((comparison = x.IsMerged.CompareTo(y.IsMerged)) != 0)
                return comparison;
            if ((comparison = x.MergedRange.CompareTo(y.MergedRange)) != 0)
                return comparison;
            // The cast picks the shared cell overload, which compares everything the cell has in
            // common with positioned cells.
            if ((comparison = CompareTo((ICellPresentation)x, (ICellPresentation)y)) != 0)
                return comparison;
            return 0;
        }

        public static int CompareTo(this RectDimension x, RectDimension y)
        {
            int comparison;
            // Top comes before Left here, while PointDimension compares X before Y.
            if ((comparison = x.Top.CompareTo(y.Top)) != 0)
                return comparison;
            if ((comparison = x.Left.CompareTo(y.Left)) != 0)
                return comparison;
            if ((comparison = x.Width.CompareTo(y.Width)) != 0)
                return comparison;
            if ((comparison = x.Height.CompareTo(y.Height)) != 0)
                return comparison;
            return 0;
        }

        public static int CompareTo(this IPositionedCellPresentation x, IPositionedCellPresentation y)
        {
            int comparison;
            if ((comparison = x.Position.CompareTo(y.Position)) != 0)
                return comparison;
            if ((comparison = CompareTo((ICellPresentation) x, (ICellPresentation) y)) != 0)
                return comparison;
            return 0;
        }

        public static int CompareTo(this ICellPresentation x, ICellPresentation y)
        {
            int comparison;
            // Fields are compared in this order: tab order, presentation group, cell, text and
            // value formats, bound cell id, and finally the formatted text.
            if ((comparison = x.TabOrder.CompareTo(y.TabOrder)) != 0)
                return comparison;
            if ((comparison = x.PresentationGroupId.CompareTo(y.PresentationGroupId)) != 0)
                return comparison;
            if ((comparison = x.CellFormat.CompareTo(y.CellFormat)) != 0)
                return comparison;
            if ((comparison = x.TextFormat.CompareTo(y.TextFormat)) != 0)
                return comparison;
            if ((comparison = x.ValueFormat.CompareTo(y.ValueFormat)) != 0)
                return comparison;
            // Two null ids count as equal and fall through to the text. When only x lacks an id it
            // sorts first. When only y lacks one, the result comes from x's CompareTo.
            if (x.BoundCellId != null || y.BoundCellId != null)
            {
                if (x.BoundCellId == null)
                {
                    return -1;
                }
                if ((comparison = x.BoundCellId.CompareTo(y.BoundCellId)) != 0)
                    return comparison;
            }
            // Both texts are read with create: false, so either side may be null and is handled
            // below.
            var l = x.GetFormattedText(create: false);
            var r = y.GetFormattedText(create: false);
            if (l == null || r == null)
            {
                // A missing text sorts first. Both null gives 0, only r null gives 1 and only l
                // null gives -1.
                comparison = (ReferenceEquals(l, r)) ? 0 : (r == null) ? 1 : -1;
            }
            else
            {
                comparison = CompareTo(l, r);
            }
            if (comparison != 0) return comparison;
            return 0;
        }

        public static int CompareTo(this IFormattedText x, IFormattedText y)
        {
            int comparison;
            // The plain string decides first, using string.CompareTo, which is culture-sensitive.
            // The formatting spans are compared only when the strings are equal.
            if ((comparison = x.Text.CompareTo(y.Text)) != 0)
                return comparison;
            if ((comparison = CompareTo(x.Formatting, y.Formatting)) != 0)
                return comparison;
            return 0;
        }
    }
}

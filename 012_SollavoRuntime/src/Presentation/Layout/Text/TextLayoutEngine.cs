/*
 * Turns formatted cell text into positioned chunks in two stages. First, SplitAndComputeMetrics
 * applies "Space:" format actions and cuts the text at format-span ends and newlines into measured
 * chunks. Wrap or BreakOnCarriageReturns then groups those chunks into lines, and
 * CreateTextBlockWithMetrics collects the lines into a TextBlockWithMetrics that is cached on the
 * ILayedOutText. Second, the static LayoutTextBlock offsets the block inside the model rectangle
 * by alignment, each line inside the block, and each chunk after the one before it. Every width
 * and height comes from the injected ITextMetricCalculator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Sollavo.Core.Collections.Spans;
using Sollavo.Core.Layout;
using Sollavo.Core.Values;
using Sollavo.Runtime.Calculation.Formatting;
using Sollavo.Runtime.Presentation.Standard;

namespace Sollavo.Runtime.Presentation.Layout.Text
{
    /// <summary>
    /// Provides layout services for text.
    /// </summary>
    public class TextLayoutEngine
    {
        /// <summary>
        /// Gap kept below the text for Bottom alignment outside OCR mode; no other alignment uses
        /// it.
        /// </summary>
        private static readonly Dimension _verticalMargin = Dimension.FromPoints(3);
        /// <summary>
        /// Inset from the left edge for Left alignment and from the right edge for Right alignment,
        /// used only outside OCR mode.
        /// </summary>
        private static readonly Dimension _horizontalMargin = Dimension.FromPoints(1);

        /// <summary>
        /// Every width, height and descent is measured through this calculator, both for whole
        /// chunks and for trial prefixes during splitting.
        /// </summary>
        private readonly ITextMetricCalculator _textMetricCalculator;

        /// <summary>
        /// Creates an instance of the <see cref="TextLayoutEngine" /> class.
        /// </summary>
        public TextLayoutEngine(ITextMetricCalculator textMetricCalculator)
        {
            _textMetricCalculator = textMetricCalculator;
        }

        /// <summary>
        /// Gets the metrics for the given text.
        /// </summary>
        /// <param name="viewportMapping">The viewport mapping to get metrics for.</param>
        /// <param name="text">The text to calculate metrics for.</param>
        /// <param name="format">The format of the text.</param>
        /// <param name="hasCarriageReturn">True if the text ends with a carriage return.</param>
        /// <returns>A <see cref="TextWithMetrics" /> object containing the text and metrics.</returns>
        private TextWithMetrics WithMetrics(IViewportMapping viewportMapping, string text, TextFormat format,
                                            bool hasCarriageReturn)
        {
            // Takes one measurement per chunk. The carriage-return flag is stored with it so that
            // line building knows where a line ends.
            TextDimension metrics = _textMetricCalculator.ComputeMetrics(viewportMapping, text, format);
            var result =
                new TextWithMetrics
                    {
                        Text = text,
                        Format = format,
                        Height = metrics.Height,
                        Width = metrics.Width,
                        Descent = metrics.Descent,
                        EndsWithCarriageReturn = hasCarriageReturn
                    };

            return result;
        }

        /// <summary>
        /// Divides the given text and formatting up into chunks. Each chunk contains text with the same format.
        /// After splitting, the metrics for printing the chunks are then computed.
        /// </summary>
        /// <param name="viewportMapping">The viewport mapping to calculate metrics in.</param>
        /// <param name="text">The text to compute metrics for.</param>
        /// <param name="formatting">The formatting for the given text.</param>
        /// <param name="formatActions">Any format actions to apply after formatting.</param>
        /// <returns>An ordered sequence of metrics for the given text and formatting.</returns>
        private IEnumerable<TextWithMetrics> SplitAndComputeMetrics(IViewportMapping viewportMapping, string text, IFormatSpans<TextFormat> formatting, IEnumerable<FormatAction> formatActions)
        {
            IList<TextWithMetrics> metrics = new List<TextWithMetrics>();
            var sb = new StringBuilder();
            
            // With no actions, the given spans are used as they are. Otherwise they are copied
            // into a FormattedText that can adjust its spans when characters are inserted.
            if(formatActions != null)
            {
                FormattedText tempText = new FormattedText();
                foreach(IValueSpan<TextFormat> span in formatting.Spans)
                {
                    tempText.ApplyFormat(span.Start, span.End, span.Value);
                }
                tempText.Text = text;

                // Counts the characters already inserted, so each action's Index refers to the
                // text before any insertion. For actions at indexes 2 and 5 on "abcdef", the first
                // inserts at 2 and the second at 6.
                int indexOffset = 0;
                foreach(FormatAction action in formatActions)
                {
                    // Only actions starting with "Space:" change anything; all others are ignored.
                    if(action.Action.StartsWith("Space:"))
                    {
                        // The inserted character is the one after the six-character prefix, so the
                        // action text must have at least one character after it.
                        char spaceChar = action.Action[6];
                        int index = action.Index + indexOffset;
                        // The index must lie between 0 and the text length, or Substring throws.
                        text = text.Substring(0, index) + spaceChar + text.Substring(index, text.Length - index);
                        tempText.InsertAndExtendSpan(index, 1);
                        tempText.Text = text;
                        
                        // The format read at the inserted position, passed through WithColor with
                        // a fixed color, is set on that one character.
                        var format = tempText.GetFormat(index);
                        tempText.SetSpan(index, 1, format.WithColor(Color.FromArgb(0xFFFFFF)));

                        indexOffset++;
                    }
                }

                // From here on the adjusted spans drive the splitting, since they match the
                // lengthened text.
                formatting = tempText;
            }

            // A chunk is flushed at the end of each span, so no chunk crosses a format boundary
            // and each chunk carries exactly one format.
            foreach(IValueSpan<TextFormat> span in formatting.Spans)
            {
                for(int i = 0; i < span.Length && i < text.Length; i++)
                {
                    char c = text[i + span.Start];
                    // A newline ends the current chunk with the carriage-return flag and is not
                    // itself part of any chunk's text.
                    if(c == '\n')
                    {
                        string newAction = sb.ToString();
                        // An empty line would have no text to measure, so a single space gives it
                        // something to measure in the span's format.
                        if(newAction == string.Empty)
                        {
                            newAction = " ";
                        }

                        metrics.Add(WithMetrics(viewportMapping, newAction, span.Value, true));
                        sb.Clear();

                        // A newline at the span's last position, or at i == text.Length - 1, has
                        // nothing after it, so a space chunk without the flag gives the empty last
                        // line a height. For "ab\n" in one span, this yields "ab" ending a line,
                        // then " ".
                        if(i == span.Length - 1 || i == text.Length - 1)
                        {
                            metrics.Add(WithMetrics(viewportMapping, " ", span.Value, false));
                        }
                    }
                    else
                    {
                        sb.Append(c);
                    }
                }

                // If the chunk didn't end with a carriage return, add it as a new chunk
                if(sb.Length > 0)
                {
                    metrics.Add(WithMetrics(viewportMapping, sb.ToString(), span.Value, false));
                    sb.Clear();
                }
            }

            return metrics;
        }

        /// <summary>
        /// Builds lines lazily without wrapping. Each chunk that ends with a carriage return closes
        /// the current line, so a line may be wider than any box.
        /// </summary>
        private static IEnumerable<TextLineWithMetrics> BreakOnCarriageReturns(IEnumerable<TextWithMetrics> spans)
        {
            IEnumerator<TextWithMetrics> spanEnum = spans.GetEnumerator();
            var lst = new TextLineWithMetrics();

            while (spanEnum.MoveNext())
            {
                TextWithMetrics span = spanEnum.Current;
                lst.Add(span);

                if (span.EndsWithCarriageReturn)
                {
                    yield return lst;
                    lst = new TextLineWithMetrics();
                }
            }

            // Chunks after the last carriage return form a final line; an empty chunk sequence
            // yields no lines at all.
            if (lst.ChunkCount > 0)
                yield return lst;
        }

        /// <summary>
        /// Packs chunks into lines no wider than availableWidth where it can, splitting chunks
        /// through SplitSpan. With a width of 100 and chunks of 40 and 70, the 40 fits and leaves
        /// 60. The 70 does not fit, so SplitSpan tries a word break that fits in 60. If none
        /// exists, the first line is closed and the 70 is retried on a fresh line of 100.
        /// </summary>
        private IEnumerable<TextLineWithMetrics> Wrap(IViewportMapping viewportMapping, IEnumerable<TextWithMetrics> spans, Dimension availableWidth)
        {
            IEnumerator<TextWithMetrics> spanEnum = spans.GetEnumerator();
            var lst = new TextLineWithMetrics();

            Dimension remaining = availableWidth;

            while (spanEnum.MoveNext())
            {
                TextWithMetrics span = spanEnum.Current;

                while (true)
                {
                    // The test is strictly less than, so a chunk exactly as wide as the remaining
                    // space is treated as not fitting.
                    if (span.Width < remaining)
                    {
                        remaining -= span.Width;
                        lst.Add(span);

                        if (span.EndsWithCarriageReturn)
                        {
                            yield return lst;
                            lst = new TextLineWithMetrics();
                            remaining = availableWidth;
                        }

                        break;
                    }

                    // A mid-word split is forced only on an empty line. A line that already has
                    // content is closed instead, so words move down whole where possible.
                    TextWithMetrics newSpan = SplitSpan(viewportMapping, ref span, remaining, lst.ChunkCount == 0);
                    // The fitting prefix finishes this line, and span now holds the remainder,
                    // which the loop retries on a new line.
                    if (newSpan != null)
                    {
                        lst.Add(newSpan);
                        yield return lst;
                        lst = new TextLineWithMetrics();
                        remaining = availableWidth;
                    }
                    else if (lst.ChunkCount > 0)
                    {
                        // No word break fits, so the current line is closed and the same chunk is
                        // retried on an empty line, where a forced split is allowed.
                        yield return lst;
                        lst = new TextLineWithMetrics();
                        remaining = availableWidth;
                    }
                    else
                    {
                        // Even a forced split failed, which happens only for a chunk of at most
                        // one character that does not fit. The chunk goes alone on its own line
                        // and may overflow the width.
                        lst.Add(span);
                        yield return lst;
                        lst = new TextLineWithMetrics();
                        remaining = availableWidth;
                        break;
                    }
                }
            }

            if (lst.ChunkCount > 0)
                yield return lst;
        }


        /// <summary>
        /// Splits the text into chunks, then either wraps them to availableWidth or breaks lines
        /// only at newlines.
        /// </summary>
        private TextBlockWithMetrics CreateTextBlockWithMetrics(IViewportMapping viewportMapping, string text,
                                                               IFormatSpans<TextFormat> formatting,
                                                               IEnumerable<FormatAction> formatActions,
                                                               bool wrap,
                                                               bool ocr,
                                                               Dimension availableWidth)
        {
            IEnumerable<TextWithMetrics> spans = SplitAndComputeMetrics(viewportMapping, text, formatting, formatActions);

            IEnumerable<TextLineWithMetrics> lines;
            if (wrap)
                lines = Wrap(viewportMapping, spans, availableWidth);
            else
                lines = BreakOnCarriageReturns(spans);

            var block = new TextBlockWithMetrics();
            // Wrap and BreakOnCarriageReturns are lazy iterators, and this loop is what actually
            // runs them, once.
            foreach (TextLineWithMetrics lineMetrics in lines)
                block.Add(lineMetrics);

            return block;
        }

        private IEnumerable<TextLineWithMetrics> HandleSpecialFormatActions(IViewportMapping viewportMapping, 
                                                                            IEnumerable<TextWithMetrics> spans,
                                                                            IEnumerable<FormatAction> formatActions,
                                                                            Dimension availableWidth)
        {
            var spanList = spans.ToList();
            if(spanList.Count != 1)
            {
                return Enumerable.Empty<TextLineWithMetrics>();
            }

            TextWithMetrics resultSpan = spanList[0];
            foreach(FormatAction action in formatActions)
            {
            }
            return Enumerable.Empty<TextLineWithMetrics>();
        }

        /// <summary>
        /// Lays out the text and sets the result's ClippingRect to the model text rectangle, which
        /// the private overloads leave unset.
        /// </summary>
        public LayedOutTextBlock LayoutTextBlock(IViewportMapping viewportMapping, bool useBaseline, ILayedOutText text)
        {
            LayedOutTextBlock layedOutTextBlock = LayoutTextBlock(viewportMapping, text, useBaseline);
            layedOutTextBlock.ClippingRect = text.ModelTextRect;
            return layedOutTextBlock;
        }

        private LayedOutTextBlock LayoutTextBlock(IViewportMapping viewportMapping, ILayedOutText text, bool useBaseline)
        {
            TextBlockWithMetrics textBlock;
            // Line metrics are cached on the text object. While BlockWithMetrics is non-null it is
            // reused as is, so changes to the text, the wrapping or the rectangle width take
            // effect only after it is set back to null.
            if(text.BlockWithMetrics != null)
            {
                textBlock = text.BlockWithMetrics;
            }
            else
            {
                // The wrap width is the model text rectangle's width.
                textBlock = CreateTextBlockWithMetrics(viewportMapping,
                                                                  text.FormattedText.Text,
                                                                  text.FormattedText.Formatting,
                                                                  text.FormattedText.FormattingActions,
                                                                  text.WordWrap,
                                                                  text.OcrAlignment,
                                                                  text.ModelTextRect.Width);
                text.BlockWithMetrics = textBlock;
            }

            // text.HorizontalAlignment must not be General unless OCR alignment is on, because
            // ComputeHorizontalOffset throws on it; HorizontalAlignmentResolveGeneral produces a
            // usable value.
            return LayoutTextBlock(textBlock,
                                   text.HorizontalAlignment,
                                   text.VerticalAlignment,
                                   text.OcrAlignment,
                                   text.ModelTextRect,
                                   text.ModelTextHorizontalCenter,
                                   useBaseline);
        }


        /// <summary>
        /// Cuts span into a prefix narrower than availableWidth, which is returned, and a
        /// remainder, which is written back through span. It first looks from the right for a word
        /// break: in "one two", the space at index 3 gives the prefix "one" and the remainder
        /// "two", and the space is dropped. If no break fits and forceSplit is set, it takes the
        /// longest character prefix that fits; otherwise it returns null.
        /// </summary>
        private TextWithMetrics SplitSpan(IViewportMapping viewportMapping, ref TextWithMetrics span, Dimension availableWidth, bool forceSplit)
        {
            //
            // First, try to split at a space
            //

            int i = span.Text.Length;
            bool spaceSeen = false;
            // Index just after the rightmost space of the current run of spaces, where the
            // remainder will start.
            int lastSpaceIndex = 0;

            TextDimension metrics = TextDimension.Zero;
            // Stops before the first character, so a word-break prefix always has at least one
            // character.
            while (i > 1)
            {
                char c = span.Text[i - 1];
                if (c == ' ')
                {
                    // Only the first space met from the right is recorded, so a run of several
                    // spaces is skipped as a whole.
                    if (spaceSeen == false)
                    {
                        lastSpaceIndex = i;
                        spaceSeen = true;
                    }
                }
                else
                {
                    if (spaceSeen)
                    {
                        // The prefix ends at the non-space character just left of the run, so
                        // trailing spaces never count toward its width.
                        metrics = _textMetricCalculator.ComputeMetrics(viewportMapping, span.Text.Substring(0, i), span.Format);
                        if (metrics.Width < availableWidth)
                        {
                            var result = new TextWithMetrics
                                       {
                                           Format = span.Format,
                                           Text = span.Text.Substring(0, i),
                                           Width = metrics.Width,
                                           Height = span.Height,
                                           Descent = span.Descent,
                                           EndsWithCarriageReturn = false
                                       };

                            // Only the remainder keeps the original carriage-return flag, since
                            // the line ending belongs to the end of the chunk. Both halves keep
                            // the original height and descent.
                            metrics = _textMetricCalculator.ComputeMetrics(viewportMapping, span.Text.Substring(lastSpaceIndex), span.Format);
                            span = new TextWithMetrics
                                 {
                                     Format = span.Format,
                                     Text = span.Text.Substring(lastSpaceIndex),
                                     Width = metrics.Width,
                                     Height = span.Height,
                                     Descent = span.Descent,
                                     EndsWithCarriageReturn = span.EndsWithCarriageReturn
                                 };

                            return result;
                        }
                        // The prefix was too wide, so the flag is cleared and the next run of
                        // spaces further left is tried.
                        spaceSeen = false;
                    }
                }

                i--;
            }

            //
            // If there are no available spaces large enough to split on, and
            // splitting is forced, split at any character that fits inside the
            // available width.
            //

            if (!forceSplit)
                return null;

            // Tries prefixes from longest to shortest. At i == 1, a single character is taken even
            // if it does not fit, so a forced split always moves forward. For "abcdef" at 10 per
            // character and a width of 25, "ab" is taken and "cdef" remains.
            i = span.Text.Length - 1;
            while (i > 0)
            {
                metrics = _textMetricCalculator.ComputeMetrics(viewportMapping, span.Text.Substring(0, i), span.Format);
                if (metrics.Width < availableWidth || i == 1)
                {
                    var result = new TextWithMetrics
                               {
                                   Format = span.Format,
                                   Text = span.Text.Substring(0, i),
                                   Width = metrics.Width,
                                   Height = span.Height,
                                   Descent = span.Descent,
                                   EndsWithCarriageReturn = false
                               };

                    metrics = _textMetricCalculator.ComputeMetrics(viewportMapping, span.Text.Substring(i), span.Format);
                    span = new TextWithMetrics
                         {
                             Format = span.Format,
                             Text = span.Text.Substring(i),
                             Width = metrics.Width,
                             Height = span.Height,
                             Descent = span.Descent,
                             EndsWithCarriageReturn = span.EndsWithCarriageReturn
                         };
                    return result;
                }
                i--;
            }
            // Reached only for text of one character or none, which cannot be split.
            return null;
        }

        /// <summary>
        /// Returns the offset of text of textWidth inside a box of boundingWidth, where centerPoint
        /// is the center measured from the box's left edge. Outside OCR mode, text 40 wide in a box
        /// 100 wide with a center of 50 gets 30 for Center, and 100 - 40 minus the margin for
        /// Right.
        /// </summary>
        private static Dimension ComputeHorizontalOffset(Dimension textWidth, Dimension boundingWidth, Dimension centerPoint, HorizontalAlignment horizontalAlignment, bool ocrAlignment)
        {
            Dimension horizontalShift;
            // OCR mode uses no margins and moves the text only for Right; Left, both Center kinds,
            // General and any other value all give zero.
            if(ocrAlignment)
            {
                switch(horizontalAlignment)
                {
                    case HorizontalAlignment.Left:
                        horizontalShift = Dimension.Zero;
                        break;
                    case HorizontalAlignment.Right:
                        horizontalShift = boundingWidth - textWidth;
                        break;
                    case HorizontalAlignment.Center:
                    case HorizontalAlignment.CenterAcrossCells:
                    case HorizontalAlignment.General:
                        horizontalShift = Dimension.Zero;
                        break;
                    default:
                        horizontalShift = Dimension.Zero;
                        break;
                }
            }
            else
            {
                switch(horizontalAlignment)
                {
                    case HorizontalAlignment.Left:
                        horizontalShift = _horizontalMargin;
                        break;
                    case HorizontalAlignment.Center:
                    case HorizontalAlignment.CenterAcrossCells:
                        horizontalShift = centerPoint - textWidth / 2;
                        break;
                    case HorizontalAlignment.General:
                        throw new ArgumentOutOfRangeException("horizontalAlignment", "Should have 'resolved' General horizontal alignment before this point");
                    case HorizontalAlignment.Right:
                        horizontalShift = boundingWidth - textWidth - _horizontalMargin;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("horizontalAlignment");
                }
            }

            return horizontalShift;
        }

        /// <summary>
        /// Returns the offset of text of textHeight from the top of a box of boundingHeight.
        /// </summary>
        private static Dimension ComputeVerticalOffset(Dimension textHeight, Dimension boundingHeight, System.Windows.VerticalAlignment verticalAlignment, bool ocrAlignment)
        {
            Dimension verticalOffset;

            if(ocrAlignment)
            {
                // OCR mode uses a fixed offset for every vertical alignment and skips the clamp
                // below.
                verticalOffset = Dimension.FromWpf(-4);
            }
            else
            {
                switch(verticalAlignment)
                {
                    case System.Windows.VerticalAlignment.Top:
                        verticalOffset = Dimension.FromWpf(1);
                        break;
                    case System.Windows.VerticalAlignment.Center:
                        verticalOffset = boundingHeight / 2 - textHeight / 2;
                        break;
                    case System.Windows.VerticalAlignment.Bottom:
                        verticalOffset = boundingHeight - textHeight - _verticalMargin;
                        break;
                    case System.Windows.VerticalAlignment.Stretch:
                        throw new NotImplementedException();
                    default:
                        throw new ArgumentOutOfRangeException("verticalAlignment");
                }

                // Keeps the bottom of the text inside the box. With a box height of 20, a text
                // height of 25 and Top alignment, 1 + 25 exceeds 20, so the offset becomes -5 and
                // the text overflows at the top instead.
                if(textHeight + verticalOffset > boundingHeight)
                {
                    verticalOffset = boundingHeight - textHeight;
                }
            }
            return verticalOffset;
        }

        /// <summary>
        /// Turns measured lines into positioned chunks using two offsets: xa and ya place the whole
        /// block inside boundingRect, and xb places each line inside the block's width. Lines stack
        /// downward by their heights, and chunks follow one another left to right by their widths.
        /// </summary>
        private static LayedOutTextBlock LayoutTextBlock(TextBlockWithMetrics textBlock,
                                                         HorizontalAlignment horizontalAlignment,
                                                         System.Windows.VerticalAlignment verticalAlignment,
                                                         bool ocrAlignment,
                                                         RectDimension boundingRect, Dimension horizontalCenter,
                                                         bool useBaseline)
        {
            // Compute the X and Y offsets to apply to all chunks in the block.
            // If we want, we could have these values per line; that would require each line to have a X and Y offset,
            // and it could make the text LOOK a little better, but it would interfere with formatting actions.

            var result = new LayedOutTextBlock();

            // The center is passed relative to the rectangle's left edge, as
            // ComputeHorizontalOffset expects.
            Dimension xa = boundingRect.Left +
                           ComputeHorizontalOffset(textBlock.Width, boundingRect.Width, horizontalCenter - boundingRect.Left,
                                                   horizontalAlignment, ocrAlignment);
            Dimension ya = boundingRect.Top +
                           ComputeVerticalOffset(textBlock.Height, boundingRect.Height, verticalAlignment, ocrAlignment);
            Dimension lineOffsetY = Dimension.Zero;

            bool followsLastLine = false;
            foreach (TextLineWithMetrics line in textBlock.Lines)
            {
                var layedOutLine = new LayedOutTextLine{FollowsLastLine = followsLastLine};
                followsLastLine = true;

                // Each line is aligned within the block's width, so lines of different widths line
                // up with each other; the center is now measured from xa.
                Dimension xb = ComputeHorizontalOffset(line.Width, textBlock.Width, horizontalCenter - xa,
                                                       horizontalAlignment, ocrAlignment);
                Dimension chunkOffsetX = Dimension.Zero;
                Dimension chunkOffsetY = Dimension.Zero;

                bool followsLastChunk = false;
                foreach (TextWithMetrics chunk in line.Chunks)
                {
                    Dimension x = xa + xb + chunkOffsetX;
                    // Centers a chunk vertically by its font size within the line height;
                    // chunkOffsetY stays zero throughout.
                    Dimension y = ya + lineOffsetY + chunkOffsetY + (line.Height - chunk.Format.Size)/2;

                    if(ocrAlignment)
                    {
                        // In OCR mode, every chunk of a line starts at the same x and a fixed
                        // distance below the line top, ignoring chunk widths and font size.
                        x = xa + xb;
                        y = ya + lineOffsetY + Dimension.FromWpf(2);
                    }

                    // DrawPos moves down by the line height when baseline drawing is requested,
                    // while BoundingRect keeps the top-left position.
                    var layedOutChunk = new LayedOutTextChunk
                                        {
                                            Format = chunk.Format, 
                                            Text = chunk.Text,
                                            DrawPos = new PointDimension{X = x, Y = y + (useBaseline ? line.Height : Dimension.Zero)},
                                            BoundingRect = new RectDimension
                                                           {
                                                               Left = x,
                                                               Top = y,
                                                               Width = chunk.Width,
                                                               Height = chunk.Height
                                                           },
                                            FollowsLastChunk = followsLastChunk
                                        };
                    layedOutLine.Add(layedOutChunk);

                    // The next chunk starts where this one ends; FollowsLastChunk is false only
                    // for the first chunk of a line.
                    chunkOffsetX += chunk.Width;
                    followsLastChunk = true;
                }

                // The next line starts below this one by this line's height, which is the height
                // of its tallest chunk.
                lineOffsetY += line.Height;

                result.Add(layedOutLine);
            }

            return result;
        }
    }
}

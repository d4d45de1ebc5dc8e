/*
 * Checks how TextLayoutEngine breaks text into lines and places those lines in a cell. It uses a
 * metric calculator that gives every character the same width, so widths become character counts.
 * Layout builds a text graphic on a sheet of the "W2" presentation and wraps it in a
 * LayoutOutGraphicText whose cell starts an inch in from the page's top left. It then lays the
 * cell out on an 8.5 by 11 inch page at 96 dpi. Lines joins each laid-out line back into plain
 * text so tests can compare strings.
 */
using System.Linq;
using Sollavo.Core.Layout;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Presentation.Layout;
using Sollavo.Runtime.Presentation.Layout.Text;
using Sollavo.Runtime.Presentation.Standard;
using Xunit;

namespace SollavoRuntime.Forms.Tests
{
    public class TextLayoutTests
    {
        // Every character a tenth of an inch wide (144 twips), lines as high as the format's size.
        class FixedWidthMetrics : ITextMetricCalculator
        {
            public TextDimension ComputeMetrics(IViewportMapping viewportMapping, string text, TextFormat format)
            {
                // The height is the format's size and the width is 0.1 inch per character, so
                // "alpha beta" (10 characters) measures 1.0 inch.
                return new TextDimension(format.Size, Dimension.FromInches(0.1 * text.Length), Dimension.Zero);
            }
        }

        static readonly Dimension Inch = Dimension.FromInches(1);
        static readonly ViewportMapping Page = ViewportMapping.Create(Dimension.FromInches(8.5), Dimension.FromInches(11), 96, 96);

        static LayedOutTextBlock Layout(string text, double widthInches, bool wrap, HorizontalAlignment alignment = HorizontalAlignment.Left,
                                        System.Windows.VerticalAlignment vertical = System.Windows.VerticalAlignment.Top)
        {
            var sheet = new StandardFormPresentationFactory().Create("W2").GetSheet("Page1", true);
            var rect = RectDimension.Create(Inch, Inch, Dimension.FromInches(widthInches), Inch);
            var cell = new LayoutOutGraphicText(sheet.CreateText(rect, text))
            {
                WordWrap = wrap, ModelTextRect = rect, ModelTextHorizontalCenter = rect.HorizontalCenter(),
                HorizontalAlignment = alignment, VerticalAlignment = vertical
            };
            return new TextLayoutEngine(new FixedWidthMetrics()).LayoutTextBlock(Page, false, cell);
        }

        static string[] Lines(LayedOutTextBlock block)
        {
            // A line can hold several chunks, one per formatting run, so their texts are joined;
            // the two-colour test depends on this.
            return block.Lines.Select(l => string.Concat(l.Chunks.Select(c => c.Text))).ToArray();
        }

        [Fact]
        public void A_long_text_wraps_at_the_cells_width_between_words_and_lines_stack_down()
        {
            // 1.2 in holds 11 characters (a run exactly as wide as the room doesn't fit).
            var block = Layout("alpha beta gamma delta", 1.2, wrap: true);

            // With 1.2 inches of room, "alpha beta gamma" would need 16 characters (1.6 inches),
            // so the break comes after "beta". "gamma delta" is 11 characters (1.1 inches) and
            // fits.
            Assert.Equal(new[] { "alpha beta", "gamma delta" }, Lines(block));
            var tops = block.Lines.Select(l => l.Chunks.First().BoundingRect.Top).ToArray();
            // Consecutive line tops differ by one line height, which is the default format size,
            // because the metrics report the size as the height.
            Assert.Equal(TextFormat.DefaultSize, tops[1] - tops[0]);
        }

        [Fact]
        public void Without_wrap_a_long_text_stays_on_one_line_and_breaks_only_at_line_breaks()
        {
            Assert.Equal(new[] { "alpha beta gamma delta" }, Lines(Layout("alpha beta gamma delta", 1.2, wrap: false)));
            // An empty line, and the line after a closing break, keep a space so that they have height.
            Assert.Equal(new[] { "one", " ", "three", " " }, Lines(Layout("one\n\nthree\n", 3, wrap: false)));
        }

        [Fact]
        public void A_word_longer_than_the_width_is_cut_where_it_fills_the_line()
        {
            // 0.75 inch holds 7 characters (0.7 inch) but not 8 (0.8), so the 16-letter word is
            // cut into pieces of 7, 7 and 2.
            Assert.Equal(new[] { "abcdefg", "hijklmn", "op" }, Lines(Layout("abcdefghijklmnop", 0.75, wrap: true)));
        }

        [Fact]
        public void A_run_with_no_room_left_on_a_started_line_goes_on_to_the_next()
        {
            // "ab", then "cdefghij" in white: two runs, the second without a space to break at.
            var sheet = new StandardFormPresentationFactory().Create("W2").GetSheet("Page1", true);
            var rect = RectDimension.Create(Inch, Inch, Dimension.FromInches(0.75), Inch);
            var text = sheet.CreateText(rect, "abcdefghij", TextFormat.DefaultFormat);
            text.Formatting.ApplyFormat(2, 9, TextFormat.DefaultFormat.WithColor(Color.White));
            var cell = new LayoutOutGraphicText(text) { WordWrap = true, ModelTextRect = rect, HorizontalAlignment = HorizontalAlignment.Left };

            // "ab" takes 0.2 inch. The white run has no space to break at and cannot sit beside
            // "ab", so it starts a new line. Only 7 characters fit there, and the last one wraps
            // again.
            Assert.Equal(new[] { "ab", "cdefghi", "j" }, Lines(new TextLayoutEngine(new FixedWidthMetrics()).LayoutTextBlock(Page, false, cell)));
        }

        [Fact]
        public void Alignment_places_each_line_inside_the_cell()
        {
            // The 1.2 inch cell starts an inch from the page's left edge, so its centre is 1.6
            // inches in and its right edge 2.2 inches in.
            Dimension cellLeft = Inch, cellRight = Inch + Dimension.FromInches(1.2), cellCentre = Inch + Dimension.FromInches(0.6);
            // The assertions allow left-aligned and right-aligned lines to sit anywhere from the
            // cell edge to 2pt inside it.
            Dimension margin = Dimension.FromPoints(2);

            foreach (var line in Layout("alpha beta gamma delta", 1.2, true, HorizontalAlignment.Center).Lines)
                Assert.Equal(cellCentre, line.BoundingRect.HorizontalCenter());
            foreach (var line in Layout("alpha beta gamma delta", 1.2, true, HorizontalAlignment.Left).Lines)
                Assert.InRange(line.BoundingRect.Left.FullPrecision, cellLeft.FullPrecision, (cellLeft + margin).FullPrecision);
            foreach (var line in Layout("alpha beta gamma delta", 1.2, true, HorizontalAlignment.Right).Lines)
                Assert.InRange(line.BoundingRect.Right().FullPrecision, (cellRight - margin).FullPrecision, cellRight.FullPrecision);
        }

        [Fact]
        public void Bottom_alignment_sets_the_text_its_margin_above_the_cells_bottom_edge()
        {
            // Without wrap and with 3 inches of room, "alpha" stays on one line, so Single finds
            // exactly one.
            var line = Layout("alpha", 3, false, vertical: System.Windows.VerticalAlignment.Bottom).Lines.Single();

            // The cell is an inch high, an inch down the page; the margin is 3pt.
            Assert.Equal(Inch + Inch - Dimension.FromPoints(3), line.BoundingRect.Bottom());
        }
    }
}

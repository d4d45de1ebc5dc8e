using System.Drawing;
using System.IO;
using System.Linq;
using Sollavo.Core.Layout;
using Sollavo.Core.Matrix;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Presentation.Layout;
using Sollavo.Runtime.Presentation.Rendering.Standard;
using Sollavo.Runtime.Presentation.Standard;
using Sollavo.Runtime.UI.ViewModel.Sheet;
using Xunit;
using Color = Sollavo.Runtime.Presentation.Color;

namespace SollavoRuntime.Forms.Tests
{
    public class RenderTests
    {
        static readonly StandardFormPresentationFactory Factory = new StandardFormPresentationFactory();

        // A page 288 x 72pt (384 x 96 pixels at 96 dpi): columns A and B 144pt (192 pixels) wide,
        // rows 1-3 24pt (32 pixels) high. A1 "Wages" on a solid blue fill, B1 "Total", A2 "Entered"
        // in a cell that takes input; row 3 empty.
        static ISheetPresentation Sheet()
        {
            var form = Factory.Create("W2");
            var sheet = form.GetSheet("Page1", true);
            sheet.Width = Dimension.FromPoints(288);
            sheet.Height = Dimension.FromPoints(72);
            sheet.ColFormats.ApplyFormat(1, 2, new ColFormat(Dimension.FromPoints(144)));
            sheet.RowFormats.ApplyFormat(1, 3, new RowFormat(Dimension.FromPoints(24)));
            var label = Cell(sheet, "A1", "Wages");
            var none = CellBorders.Create(CellBorderStyle.None, Color.Black);
            label.SetCellFormat(new MutableCellFormat
            {
                HorizontalAlignment = HorizontalAlignment.Left, PatternStyle = CellPatternStyle.Solid,
                PatternForegroundColor = Color.FromArgb(0xFF3060C0), PatternBackgroundColor = Color.White,
                LeftBorder = none, RightBorder = none, TopBorder = none, BottomBorder = none
            });
            Cell(sheet, "B1", "Total");
            Cell(sheet, "A2", "Entered").LockState = CellPresentationLockState.Unlocked;
            return sheet;
        }

        static IMatrixCellPresentation Cell(ISheetPresentation sheet, string position, string text)
        {
            var cell = sheet.SpreadsheetCells.GetOrCreateItem(new MatrixPos(position));
            cell.GetFormattedText(true).Text = text;
            return cell;
        }

        static IViewportMapping Page(ISheetPresentation sheet)
        {
            return ViewportMapping.Create(sheet.Width, sheet.Height, 96, 96);
        }

        static Bitmap Image(ISheetPresentation sheet)
        {
            var image = new Bitmap(384, 96);
            using (var graphics = Graphics.FromImage(image))
                graphics.Clear(System.Drawing.Color.White);
            StaticSheetRenderer.Default.Render(new ImageStaticRenderTarget(image, 96, 96), Page(sheet), sheet, new EmptySheetCalcModelAdaptor(), new DefaultValueFormattingServices());
            return image;
        }

        static string Html(ISheetPresentation sheet)
        {
            var file = new FileInfo(Path.GetTempFileName());
            StaticSheetRenderer.Default.Render(new HtmlStaticRenderTarget(file, sheet.Width, sheet.Height, 96, 96), Page(sheet), sheet, new EmptySheetCalcModelAdaptor(), new DefaultValueFormattingServices());
            var html = File.ReadAllText(file.FullName);
            file.Delete();
            return html;
        }

        // The pixels of the rectangle that are dark (text), neither white nor the fill.
        static int Dark(Bitmap image, int left, int top, int width, int height)
        {
            return (from x in Enumerable.Range(left, width)
                    from y in Enumerable.Range(top, height)
                    let pixel = image.GetPixel(x, y)
                    where pixel.R < 100 && pixel.G < 100 && pixel.B < 100
                    select pixel).Count();
        }

        [Fact]
        public void Sheet_RenderedToAnImage_FillsAndWritesItsCellsWhereTheyAre()
        {
            using (var image = Image(Sheet()))
            {
                // The fill covers A1 (the renderer shifts everything 3 pixels right), and its text
                // is written over it; B1's text is in B1; the empty row 3 stays white.
                Assert.Equal(System.Drawing.Color.FromArgb(0xFF, 0x30, 0x60, 0xC0).ToArgb(), image.GetPixel(150, 16).ToArgb());
                Assert.Equal(System.Drawing.Color.White.ToArgb(), image.GetPixel(250, 16).ToArgb());
                Assert.True(Dark(image, 3, 0, 189, 32) > 0);
                Assert.True(Dark(image, 195, 0, 189, 32) > 0);
                Assert.Equal(0, Dark(image, 0, 64, 384, 32));
            }
        }

        [Fact]
        public void Sheet_RenderedToHtml_HoldsTheFillAndEachCellsText()
        {
            var html = Html(Sheet());

            Assert.Contains("background:#3060C0", html);
            // A1's fill, 192 x 32 pixels at 96 dpi, is placed in points.
            Assert.Contains("width:144pt;height:24pt;background:#3060C0", html);
            Assert.Contains(">Wages<", html);
            Assert.Contains(">Total<", html);
            Assert.Contains(">Entered<", html);
        }

        [Fact]
        public void Sheet_WithALine_IsRenderedWhole()
        {
            var sheet = Sheet();
            sheet.CreateLine(new PointDimension(Dimension.Zero, Dimension.FromPoints(60)), new PointDimension(Dimension.FromPoints(288), Dimension.FromPoints(60)), Dimension.FromPoints(1), Color.Black);

            // The line is passed over; the cells' text is written and the sheet ended (the file).
            Assert.Contains(">Total<", Html(sheet));
        }
    }
}

using System.Linq;
using Sollavo.Core.Layout;
using Sollavo.Core.Matrix;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Presentation.Layout;
using Sollavo.Runtime.Presentation.Standard;
using Sollavo.Runtime.UI.ViewModel.Sheet;
using Xunit;

namespace SollavoRuntime.Forms.Tests
{
    public class LayoutCellsTests
    {
        static readonly StandardFormPresentationFactory Factory = new StandardFormPresentationFactory();

        // Columns 36pt (48 pixels at 96 dpi) wide, rows 18pt (24 pixels) high.
        static ISheetPresentation Sheet()
        {
            var sheet = Factory.Create("W2").GetSheet("Page1", true);
            sheet.RowFormats.ApplyFormat(1, 10, new RowFormat(Dimension.FromPoints(18)));
            sheet.ColFormats.ApplyFormat(1, 10, new ColFormat(Dimension.FromPoints(36)));
            return sheet;
        }

        static IMatrixCellPresentation Cell(ISheetPresentation sheet, string position, ICellBorder left, ICellBorder bottom)
        {
            var cell = sheet.SpreadsheetCells.GetOrCreateItem(new MatrixPos(position));
            cell.SetCellFormat(new MutableCellFormat
            {
                PatternBackgroundColor = Color.White,
                LeftBorder = left, RightBorder = CellBorders.None, TopBorder = CellBorders.None, BottomBorder = bottom
            });
            return cell;
        }

        static ISheetLayout Layout(ISheetPresentation sheet)
        {
            var layout = SheetLayout.Create(sheet, new EmptySheetCalcModelAdaptor(), new DefaultValueFormattingServices());
            layout.SetViewportMapping(ViewportMapping.Create(Dimension.FromPoints(144), Dimension.FromPoints(72), 96, 96));
            return layout;
        }

        [Fact]
        public void Border_StraddlesTheCellEdge_AndItsDashesRunOnIntoTheNeighbour()
        {
            var sheet = Sheet();
            Cell(sheet, "A1", CellBorders.None, CellBorders.ThinDashBlack);
            Cell(sheet, "B1", CellBorders.ThinSolidBlack, CellBorders.ThinDashBlack);

            var borders = Layout(sheet).VisibleBorders.ToList();

            // B1's left border is one pixel (1/96 inch) wide, centred on the edge at x = 48.
            var left = borders.Single(b => !b.IsHorizontal);
            Assert.Equal(47.5, left.PrintLocation.X);
            Assert.Equal(1, left.PrintLocation.Width);
            // The solid lines come first; then the gaps, painted in the cells' background, 3 pixels
            // after each 8 from x = 0: B1's first gap (52) follows A1's last (41) without a break.
            var gaps = borders.SkipWhile(b => b.Color == Color.Black).ToList();
            Assert.Equal(3, borders.Count - gaps.Count);
            Assert.All(gaps, g => Assert.Equal(Color.White, g.Color));
            Assert.Equal(new[] { 8.0, 19, 30, 41, 52, 63, 74, 85 }, gaps.Select(g => g.PrintLocation.X));
        }

        [Fact]
        public void MergedCell_IsOneCellOverItsWholeRange()
        {
            var sheet = Sheet();
            sheet.SpreadsheetCells.GetOrCreateItem(new MatrixPos("B2")).GetFormattedText(true).Text = "Total";
            sheet.Merge(new MatrixRange("B2:C3"));

            var cells = Layout(sheet).VisibleCells.ToList();

            var merged = Assert.Single(cells);
            Assert.True(merged.IsMerged);
            Assert.Equal("Total", merged.FormattedText.Text);
            Assert.Equal(new RectInt(48, 24, 96, 48), merged.ScreenLocation);
            Assert.Equal(RectDimension.Create(Dimension.FromPoints(36), Dimension.FromPoints(18), Dimension.FromPoints(72), Dimension.FromPoints(36)), merged.ModelDimensions);
        }
    }
}

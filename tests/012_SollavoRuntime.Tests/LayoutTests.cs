/*
 * Tests of sheet layout: how rows and columns, hidden rows, print areas, repeating detail
 * sections, merged cells and borders map to visible cells and model and screen positions. Sheet
 * builds a fixed presentation grid and Layout wraps it with a viewport at 96 dpi. Each test then
 * reads VisibleCells, VisibleBorders, PositionedRows or a conversion method. At 96 dpi a point is
 * 4/3 pixel, so 18pt rows are 24 pixels and 36pt columns 48 pixels.
 */
using System.Linq;
using Sollavo.Core.Collections;
using Sollavo.Core.Layout;
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Calculation.Formulas.Static;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Presentation.Layout;
using Sollavo.Runtime.Presentation.Standard;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.UI.ViewModel.Sheet;
using Xunit;

namespace SollavoRuntime.Forms.Tests
{
    public class LayoutTests
    {
        static readonly StandardFormPresentationFactory Factory = new StandardFormPresentationFactory();

        // 20 rows 18pt (24 pixels) high, row 3 hidden; 10 columns 36pt (48 pixels) wide; each cell
        // shows its own position.
        internal static ISheetPresentation Sheet(params string[] cells)
        {
            var sheet = Factory.Create("W2").GetSheet("Page1", true);
            sheet.RowFormats.ApplyFormat(1, 20, new RowFormat(Dimension.FromPoints(18)));
            // The second ApplyFormat call overrides row 3 of the first with a hidden row of the
            // same height.
            sheet.RowFormats.ApplyFormat(3, 3, new RowFormat(Dimension.FromPoints(18), true));
            sheet.ColFormats.ApplyFormat(1, 10, new ColFormat(Dimension.FromPoints(36)));
            foreach (var position in cells)
                sheet.SpreadsheetCells.GetOrCreateItem(new MatrixPos(position)).GetFormattedText(true).Text = position;
            return sheet;
        }

        // A viewport of the given size in points from the page's top left corner, at 96 dpi.
        internal static ISheetLayout Layout(ISheetPresentation sheet, double width, double height)
        {
            // An empty calc model adaptor means cells show only their own formatted text.
            var layout = SheetLayout.Create(sheet, new EmptySheetCalcModelAdaptor(), new DefaultValueFormattingServices());
            layout.SetViewportMapping(ViewportMapping.Create(Dimension.FromPoints(width), Dimension.FromPoints(height), 96, 96));
            return layout;
        }

        /// <summary>
        /// Gives a cell a white background and only the left and bottom borders passed in, so the
        /// border test can tell line colour from gap colour.
        /// </summary>
        static void Borders(ISheetPresentation sheet, string position, ICellBorder left, ICellBorder bottom)
        {
            sheet.SpreadsheetCells.GetOrCreateItem(new MatrixPos(position)).SetCellFormat(new MutableCellFormat
            {
                PatternBackgroundColor = Color.White,
                LeftBorder = left, RightBorder = CellBorders.None, TopBorder = CellBorders.None, BottomBorder = bottom
            });
        }

        static string[] Shown(ISheetLayout layout)
        {
            // Only cells with formatted text are kept and their texts sorted, so assertions do not
            // depend on the order of VisibleCells.
            return layout.VisibleCells.Where(c => c.FormattedText != null).Select(c => c.FormattedText.Text).OrderBy(t => t).ToArray();
        }

        [Fact]
        public void VisibleCells_AreTheViewportsRowsAndColumns_WithoutHiddenOnes()
        {
            var layout = Layout(Sheet("A1", "B2", "A3", "C1", "B4", "A5"), 72, 63);

            // Rows 1-4 end at 18, 36, 36 (hidden) and 54pt, row 5 starts at 54pt < 63pt; column C
            // starts at 72pt, where the viewport ends.
            Assert.Equal(new MatrixRange("A1:B5"), layout.VisibleRange);
            // A3 is in hidden row 3 and C1 is in column C, outside the viewport, so neither shows.
            Assert.Equal(new[] { "A1", "A5", "B2", "B4" }, Shown(layout));
            var b4 = layout.GetVisibleCellInfo(new MatrixPos("B4"));
            // B4 starts 36pt across and at 36pt down, since rows 1 and 2 take 18pt each and hidden
            // row 3 takes none; in pixels that is 48, 48, 48 by 24.
            Assert.Equal(RectDimension.Create(Dimension.FromPoints(36), Dimension.FromPoints(36), Dimension.FromPoints(36), Dimension.FromPoints(18)), b4.ModelDimensions);
            Assert.Equal(new RectInt(48, 48, 48, 24), b4.ScreenLocation);
        }

        [Fact]
        public void PrintArea_ResolvesToItsRowsAndColumns_HiddenRowsTakingNoRoom()
        {
            var sheet = Sheet();
            // Rows 2 to 6, columns B to C; the sheet has no text cells since only dimensions
            // matter.
            sheet.PrintAreas.GetItem("Page1", true).PrintArea = new MatrixRange("B2:C6");
            var layout = Layout(sheet, 72, 63);

            var area = layout.MatrixRangeToModelDimensions(sheet.PrintAreas.GetItem("Page1").PrintArea);

            // Rows 2-6 less hidden row 3: 4 x 18pt from 18pt; columns B-C: 2 x 36pt from 36pt.
            Assert.Equal(RectDimension.Create(Dimension.FromPoints(36), Dimension.FromPoints(18), Dimension.FromPoints(72), Dimension.FromPoints(72)), area);
        }

        [Fact]
        public void DetailSection_RepeatsItsRowsForTheMinimumRecords()
        {
            var sheet = Sheet("A2", "A4");
            var section = sheet.ExpandableSections.GetItem("items", true);
            section.Orientation = SectionOrientation.Vertical;
            section.SectionType = SheetSectionType.Detail;
            section.Start = 2;
            section.Stride = 1;
            section.MinVisibleRecords = 3;
            section.MaxVisibleRecords = 5;
            // The bound array position has no data behind it in the empty calc model.
            section.BoundArray = new MatrixPosUniformId(new MatrixPos("C4"), FormsetUniformIdAxis.MatrixCell);
            section.ActiveRecordName = "item";

            var layout = Layout(sheet, 72, 200);

            // An unbound array has one record, shown in three: presentation row 2 becomes view
            // rows 2-4 (records 1-3), and row 4 (hidden row 3 before it) view row 6.
            Assert.Equal(new[] { 1, 2, 3 }, layout.PositionedRows.Skip(1).Take(3).Select(r => r.Id.Record));
            Assert.True(layout.PositionedRows.Skip(1).Take(3).All(r => r.Id.Index == 2));
            Assert.Equal(4, layout.PositionedRows[5].Id.Index);
            // Row 2's A2 text is shown once per record; A4 appears once.
            Assert.Equal(new[] { "A2", "A2", "A2", "A4" }, Shown(layout));
        }

        [Fact]
        public void Border_StraddlesTheCellEdge_AndItsDashesRunOnIntoTheNeighbour()
        {
            var sheet = Sheet();
            Borders(sheet, "A1", CellBorders.None, CellBorders.ThinDashBlack);
            Borders(sheet, "B1", CellBorders.ThinSolidBlack, CellBorders.ThinDashBlack);

            // A 144pt by 72pt viewport, 192 by 96 pixels.
            var borders = Layout(sheet, 144, 72).VisibleBorders.ToList();

            // B1's left border is one pixel (1/96 inch) wide, centred on the edge at x = 48.
            var left = borders.Single(b => !b.IsHorizontal);
            // A one-pixel line centred on x = 48 starts half a pixel before it.
            Assert.Equal(47.5, left.PrintLocation.X);
            Assert.Equal(1, left.PrintLocation.Width);
            // The solid lines come first; then the gaps, painted in the cells' background, 3 pixels
            // after each 8 from x = 0: B1's first gap (52) follows A1's last (41) without a break.
            var gaps = borders.SkipWhile(b => b.Color == Color.Black).ToList();
            // Three black lines: the two dashed bottoms drawn as solid runs and B1's left border.
            Assert.Equal(3, borders.Count - gaps.Count);
            Assert.All(gaps, g => Assert.Equal(Color.White, g.Color));
            // Period 11: gaps at 8, 19, 30 and 41 end inside A1 (0 to 48); the next at 52 lies in
            // B1, continuing the same rhythm.
            Assert.Equal(new[] { 8.0, 19, 30, 41, 52, 63, 74, 85 }, gaps.Select(g => g.PrintLocation.X));
        }

        [Fact]
        public void Borders_OfALayoutWithNoViewportYet_AreNone()
        {
            // No SetViewportMapping call is made, so there is no viewport for borders to be laid
            // out in.
            var layout = SheetLayout.Create(Sheet("A1"), new EmptySheetCalcModelAdaptor(), new DefaultValueFormattingServices());

            Assert.Empty(layout.VisibleBorders);
        }

        [Fact]
        public void RightAlignedValue_RightOfTheViewport_IsLaidOutToSpillIntoIt()
        {
            // A unique temporary folder is used for the helper that fills formset and is deleted
            // straight after.
            var folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "layout-" + System.Guid.NewGuid().ToString("N"));
            SheetDriveTests.View(folder, out var formset);
            System.IO.Directory.Delete(folder, true);
            // Schedule A's B1 (9200) bound as the master binds it and right-aligned, A2 in view;
            // the viewport shows column A only.
            var sheet = Sheet("A2");
            var b1Cell = sheet.SpreadsheetCells.GetOrCreateItem(new MatrixPos("B1"));
            b1Cell.SetCellFormat(new MutableCellFormat
            {
                HorizontalAlignment = HorizontalAlignment.Right, PatternBackgroundColor = Color.White,
                LeftBorder = CellBorders.None, RightBorder = CellBorders.None, TopBorder = CellBorders.None, BottomBorder = CellBorders.None
            });
            b1Cell.BoundCellId = StaticModelReferenceCreator.ToStaticModelId(FormsetUniformId.CurrentForm.CreateChildId(FormsetUniformIdAxis.Sheet, "Page1")
                .CreateChildId(FormsetUniformIdAxis.MatrixCell, new MatrixPos("B1")), FormsetUniformId.CurrentForm);
            // The layout reads cell values from the single sheet of the formset's single form, so
            // B1 shows its value rather than its own position.
            var layout = SheetLayout.Create(sheet, new CalcModelAdaptor(formset.Forms.Single().Sheets.Single()), new DefaultValueFormattingServices());
            layout.SetViewportMapping(ViewportMapping.Create(Dimension.FromPoints(36), Dimension.FromPoints(72), 96, 96));

            var b1 = layout.VisibleCells.OfType<LayedOutMatrixCell>().Single(c => ((IMatrixCellPresentation)c.CellPresentation).CellPosition == new MatrixPos("B1"));
            Assert.Equal("9200", b1.FormattedText.Text);
            // The viewport is 36pt wide and covers only column A; B1's text rectangle starts at 0,
            // left of its own cell, because right-aligned text spills leftwards.
            Assert.Equal(0, b1.TextRect.Left);
        }

        [Fact]
        public void ViewPos_IsVisible_InTheFirstAndLastVisibleRowAndColumn()
        {
            var layout = (SheetLayout) Layout(Sheet(), 72, 63);

            // A1 and B5 are the first and last visible cells of the 72pt by 63pt viewport; C6 lies
            // beyond both its last row and last column.
            Assert.True(layout.IsViewPosVisible(((ISheetLayout) layout).GetViewPosId(new MatrixPos("A1"))));
            Assert.True(layout.IsViewPosVisible(((ISheetLayout) layout).GetViewPosId(new MatrixPos("B5"))));
            Assert.False(layout.IsViewPosVisible(((ISheetLayout) layout).GetViewPosId(new MatrixPos("C6"))));
        }

        [Fact]
        public void MergedCell_IsOneCellOverItsWholeRange()
        {
            var sheet = Sheet("B4");
            sheet.Merge(new MatrixRange("B4:C5"));

            var cells = Layout(sheet, 144, 72).VisibleCells.ToList();

            // The merged range yields one visible cell and no separate cells for B5, C4 or C5.
            var merged = Assert.Single(cells);
            Assert.True(merged.IsMerged);
            Assert.Equal("B4", merged.FormattedText.Text);
            // B4 starts 48 pixels across and 48 down (rows 1 and 2 at 24 each, hidden row 3 none),
            // spanning two 48-pixel columns and two 24-pixel rows.
            Assert.Equal(new RectInt(48, 48, 96, 48), merged.ScreenLocation);
            Assert.Equal(RectDimension.Create(Dimension.FromPoints(36), Dimension.FromPoints(36), Dimension.FromPoints(72), Dimension.FromPoints(36)), merged.ModelDimensions);
        }

        [Fact]
        public void MatrixCell_FoundByItsKey_AheadOfAndBehindTheLastOneFound()
        {
            var layout = (SheetLayout) Layout(Sheet("A1", "B2", "A4"), 144, 72);
            var cells = layout.VisibleCells.OfType<LayedOutMatrixCell>().ToList();

            // The second, the last, then the first: each lookup goes on from where the one before
            // ended, forwards or back.
            foreach (var cell in new[] { cells[1], cells[cells.Count - 1], cells[0] })
                Assert.Same(cell, layout.FindMatrixCellByKeyPos(cell.KeyPosition));
        }
    }
}

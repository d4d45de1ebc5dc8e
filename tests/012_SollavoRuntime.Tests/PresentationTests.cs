/*
 * Round-trips a form presentation through the packed binary stream and through the record format,
 * then checks with the form equality comparer what survives. Build makes one sheet with a row
 * format, a bordered label, a bold value cell bound to another cell, a line, an image and a print
 * area. Write and Read wrap a memory stream in the packed binary writer and reader. Each test
 * builds, changes or corrupts a form between those two calls and then compares the result.
 */
using System;
using System.IO;
using System.Linq;
using Sollavo.Core;
using Sollavo.Core.Collections;
using Sollavo.Core.IO;
using Sollavo.Core.Layout;
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Calculation.Formulas.Static;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Presentation.Delta;
using Sollavo.Runtime.Presentation.Records;
using Sollavo.Runtime.Presentation.Serialization;
using Sollavo.Runtime.Presentation.Standard;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Data.Serialization;
using Xunit;

namespace SollavoRuntime.Forms.Tests
{
    public class PresentationTests
    {
        static readonly StandardFormPresentationFactory Factory = new StandardFormPresentationFactory();

        /// <summary>
        /// Builds the reference form that most tests compare against. It holds one of each kind of
        /// content the tests check: cell text, a full cell format, a text weight, a binding, drawn
        /// shapes and a print area.
        /// </summary>
        static IFormPresentation Build()
        {
            var form = Factory.Create("W2");
            // Passing true here is how a sheet gets made, while the tests pass false to look up a
            // sheet on a read-back form.
            var sheet = form.GetSheet("Page1", true);
            sheet.Width = Dimension.FromPoints(612);
            sheet.RowFormats.ApplyFormat(0, 1, new RowFormat(Dimension.FromPoints(24)));
            var label = Cell(form, sheet, "A1");
            // The tests pass true to get text they can write into, and false when they only read
            // it back.
            label.GetFormattedText(true).Text = "Wages";
            var border = CellBorders.Create(CellBorderStyle.ThinSolid, Color.Black);
            // This becomes the second entry in the form's format table, after the default set by
            // Cell.
            label.SetCellFormat(new MutableCellFormat
            {
                HorizontalAlignment = HorizontalAlignment.Left, PatternStyle = CellPatternStyle.Solid,
                PatternForegroundColor = Color.FromArgb(0xFFEEEEEE), PatternBackgroundColor = Color.White,
                LeftBorder = border, RightBorder = border, TopBorder = border, BottomBorder = border
            });
            var value = Cell(form, sheet, "B1");
            // Only the weight is set here; ChangedCopy_DiffersInTheChangedCellOnly later adds a
            // size to this cell and checks that the 700 is still there.
            value.ApplyTextFormat(new TextFormatDelta { Weight = Optional.Create(700) });
            // The binding is part of what the round-trip equality checks compare, as
            // SheetBoundCell_CopyEqual_ChangedBindingDiffers shows by changing one.
            value.BoundCellId = new MatrixPosUniformId(new MatrixPos("C4"), FormsetUniformIdAxis.MatrixCell);
            sheet.CreateLine(new PointDimension(Dimension.FromPoints(36), Dimension.FromPoints(100)), new PointDimension(Dimension.FromPoints(576), Dimension.FromPoints(100)), Dimension.FromPoints(1), Color.Black);
            sheet.CreateImage(new PointDimension(Dimension.FromPoints(540), Dimension.FromPoints(20)), Dimension.FromPoints(48), Dimension.FromPoints(48), new byte[] { 1, 2, 3 });
            sheet.PrintAreas.GetItem("Page1", true).PrintArea = new MatrixRange("A1:B2");
            return form;
        }

        // The stream names a cell's format by its index in the form's table: a new cell takes the table's copy of the default.
        static IMatrixCellPresentation Cell(IFormPresentation form, ISheetPresentation sheet, string position)
        {
            var cell = sheet.SpreadsheetCells.GetOrCreateItem(new MatrixPos(position));
            cell.SetCellFormat(form.DefaultCellFormat);
            return cell;
        }

        /// <summary>
        /// MemoryStream.ToArray returns a new array, so a test can overwrite bytes in it, as
        /// Reading_RefusesOtherFormats does, without touching the stream.
        /// </summary>
        static byte[] Write(IFormPresentation form)
        {
            var stream = new MemoryStream();
            new FormPresentationStreamWriter(new PackedBinaryStreamWriter(new NoCloseBinaryWriter(stream), null)).Write(form);
            return stream.ToArray();
        }

        /// <summary>
        /// The blank form is made with a null name, so the sheets and cells it ends with come only
        /// from the bytes.
        /// </summary>
        static IFormPresentation Read(byte[] data)
        {
            var form = Factory.Create(null);
            new FormPresentationStreamReader(new PackedBinaryStreamReader(new MemoryStream(data), null, null)).Read(form);
            return form;
        }

        [Fact]
        public void FormPresentation_StreamAndRecords_ReadBackEqual()
        {
            // Two paths are checked: stream write then read, and then converting that read-back
            // form to records and opening them with the record-based factory.
            var form = Build();

            var read = Read(Write(form));
            var records = new MemoryStream();
            // The converter takes the read-back form, so the record form has passed through both
            // formats before it is compared with the original.
            new FormPresentationRecordConverter().Convert(read).Write(records);
            var record = RecordBasedFormPresentationFactory.Create(records.ToArray());

            Assert.True(FormPresentationEqualityComparer.Default.Equals(form, read));
            Assert.True(FormPresentationEqualityComparer.Default.Equals(form, record));
            // Equality is asserted both ways round because the comparer is given forms built by
            // two different factories.
            Assert.True(FormPresentationEqualityComparer.Default.Equals(record, form));
            Assert.Equal("Wages", record.GetSheet("Page1", false).SpreadsheetCells.GetItem(new MatrixPos("A1")).GetFormattedText(false).Text);
        }

        [Fact]
        public void ChangedCopy_DiffersInTheChangedCellOnly()
        {
            var form = Build();
            var copy = Read(Write(form));
            // Only the copy is changed, so any difference the comparer finds must come from this
            // one cell.
            var b1 = copy.GetSheet("Page1", false).SpreadsheetCells.GetItem(new MatrixPos("B1"));
            // A delta changes only what it carries: the size, not the weight set before.
            b1.ApplyTextFormat(new TextFormatDelta { Size = Optional.Create(Dimension.FromPoints(12)) });

            Assert.False(FormPresentationEqualityComparer.Default.Equals(form, copy));
            var sheet = form.GetSheet("Page1", false);
            // Each cell of the copy is compared with the cell at the same position in the
            // original. GetItem on the original expects every copied cell to exist there, which
            // holds because the copy was read from that form.
            var changed = copy.GetSheet("Page1", false).SpreadsheetCells.Items.Where(c => sheet.SpreadsheetCells.GetItem(c.CellPosition).CompareTo(c) != 0);
            Assert.Equal(new[] { new MatrixPos("B1") }, changed.Select(c => c.CellPosition));
            // Build set a weight of 700; reading the text format back as a delta shows the weight
            // is still there after the size delta.
            Assert.Equal(700, b1.TextFormat.ToDelta().Weight.Value);
        }

        [Fact]
        public void SheetBoundCell_CopyEqual_ChangedBindingDiffers()
        {
            // Bound as a master's design binds a cell: relative to the form (`bind B2 C5 sheet`).
            Func<string, IUniformId> bound = p => StaticModelReferenceCreator.ToStaticModelId(FormsetUniformId.CurrentForm
                .CreateChildId(FormsetUniformIdAxis.Sheet, "Page1").CreateChildId(FormsetUniformIdAxis.MatrixCell, new MatrixPos(p)), FormsetUniformId.CurrentForm);
            // The bound lambda builds an id for sheet Page1 under the current form, then the cell
            // at p, and converts it to a static model id relative to the current form. So C5 and
            // C6 differ only in the cell.
            var form = Build();
            var b2 = Cell(form, form.GetSheet("Page1", false), "B2");
            b2.BoundCellId = bound("C5");
            // The form-relative id survives the round trip, so the copy first compares equal to
            // the original.
            var copy = Read(Write(form));

            Assert.True(FormPresentationEqualityComparer.Default.Equals(form, copy));
            var copied = copy.GetSheet("Page1", false).SpreadsheetCells.GetItem(new MatrixPos("B2"));
            // Rebinding one cell of the copy is enough for both the form comparer and the cell's
            // CompareTo to see a difference.
            copied.BoundCellId = bound("C6");
            Assert.False(FormPresentationEqualityComparer.Default.Equals(form, copy));
            Assert.NotEqual(0, b2.CompareTo(copied));
        }

        [Fact]
        public void CellFormats_EqualOnesShareOneTableEntry()
        {
            var form = Build();
            var sheet = form.GetSheet("Page1", false);
            var other = Cell(form, sheet, "A2");
            other.SetCellFormat(sheet.SpreadsheetCells.GetItem(new MatrixPos("A1")).CellFormat);

            // Worked count: the default format set by Cell plus A1's format from Build gives 2. B1
            // got only a text delta, and A2 reuses A1's entry, so the count stays 2 both before
            // and after a round trip.
            Assert.Equal(2, form.CellFormatCount);
            Assert.Equal(2, Read(Write(form)).CellFormatCount);
        }

        [Fact]
        public void CellFormatDelta_OnAFormReadBack_ChangesOnlyWhatItCarries()
        {
            // A1 and B1 differ only in the colours of a pattern None, which the stream doesn't
            // keep: read back, the form's table holds the same format twice.
            var form = Factory.Create("W2");
            var sheet = form.GetSheet("Page1", true);
            var border = CellBorders.Create(CellBorderStyle.ThinSolid, Color.Black);
            Action<string, Color> format = (position, colour) => Cell(form, sheet, position).SetCellFormat(new MutableCellFormat
            {
                HorizontalAlignment = HorizontalAlignment.Left, PatternForegroundColor = colour, PatternBackgroundColor = Color.White,
                LeftBorder = border, RightBorder = border, TopBorder = border, BottomBorder = border
            });
            format("A1", Color.White);
            format("B1", Color.FromArgb(0xFF808080));
            var b1 = Read(Write(form)).GetSheet("Page1", false).SpreadsheetCells.GetItem(new MatrixPos("B1"));

            // WordWrap is the only field the delta sets, so alignment and borders must stay as B1
            // read them back.
            b1.ApplyCellFormat(new CellFormatDelta { WordWrap = true });

            Assert.True(b1.CellFormat.WordWrap);
            Assert.Equal(HorizontalAlignment.Left, b1.CellFormat.HorizontalAlignment);
            Assert.Equal(CellBorderStyle.ThinSolid, b1.CellFormat.LeftBorder.Style);
        }

        [Fact]
        public void MergedRange_StreamKeepsTheHeadAndRebuildsTheBody()
        {
            var form = Build();
            var sheet = form.GetSheet("Page1", false);
            Cell(form, sheet, "A3").GetFormattedText(true).Text = "Copy B";
            // Only A3 is created; B3 exists after reading only as the merged body the reader
            // rebuilds from the range.
            sheet.Merge(new MatrixRange("A3:B3"));

            var cells = Read(Write(form)).GetSheet("Page1", false).SpreadsheetCells;
            var head = cells.GetItem(new MatrixPos("A3"));
            var body = cells.GetItem(new MatrixPos("B3"));

            Assert.True(head.IsMergedHead);
            Assert.Equal("Copy B", head.GetFormattedText(false).Text);
            Assert.True(body.IsMerged && !body.IsMergedHead);
            // Assert.Same requires the body to hold the head's own format object, not an equal
            // copy of it.
            Assert.Same(head.CellFormat, body.CellFormat);
        }

        [Fact]
        public void CellTextWithNoSpans_ReadsBackAndKeepsTheCellsAfterIt()
        {
            var form = Build();
            var sheet = form.GetSheet("Page1", false);
            // A delta that clears the formatting and sets the text leaves the text with no spans.
            Cell(form, sheet, "A2").GetFormattedText(true).Apply(new FormattedTextDelta { Text = Optional.Create("Federal"),
                Formatting = Optional.Create(new SpansDelta<TextFormatDelta> { WasCleared = true, Spans = new SpanDelta<TextFormatDelta>[0] }) });
            // Tab order 4 on B2 is the value the read-back check looks for after A2's span-less
            // text.
            Cell(form, sheet, "B2").TabOrder = 4;

            var cells = Read(Write(form)).GetSheet("Page1", false).SpreadsheetCells;

            Assert.Equal("Federal", cells.GetItem(new MatrixPos("A2")).GetFormattedText(false).Text);
            Assert.Equal(4, cells.GetItem(new MatrixPos("B2")).TabOrder);
        }

        [Fact]
        public void Reading_RefusesOtherFormats()
        {
            var data = Write(Build());
            // The first byte is overwritten so that the stream reader must throw
            // FileFormatException, the record signature check must fail, and the record factory
            // must throw as well.
            data[0] = 7;

            Assert.Throws<FileFormatException>(() => Read(data));
            Assert.False(FormPresentationRecord.StartsWithSignature(data));
            Assert.ThrowsAny<Exception>(() => RecordBasedFormPresentationFactory.Create(data));
        }
    }
}

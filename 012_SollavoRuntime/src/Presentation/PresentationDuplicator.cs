/*
 * Copies a form presentation into a new one made by a caller-supplied factory. It copies the
 * form's default text and value formats, then each sheet in turn. For each sheet it copies name
 * and size, text and line graphics, positioned cells, row and column formats and spreadsheet
 * cells, and finally re-applies the merged ranges. All cell content goes through
 * DuplicateCellPresentation, which applies the three formats as deltas and copies the formatted
 * text only when the source has one.
 */
using System;
using Sollavo.Core;
using Sollavo.Core.Collections.Spans;
using Sollavo.Core.Layout;
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;

namespace Sollavo.Runtime.Presentation
{
    public class PresentationDuplicator
    {
        public IFormPresentation DuplicateForm(IFormPresentation source, Func<string, IFormPresentation> factory)
        {
            // The factory receives only the source name; everything else is copied onto what it
            // returns.
            var dest = factory(source.Name);
            dest.SetDefaultTextFormat(source.DefaultTextFormat);
            dest.SetDefaultValueFormat(source.DefaultValueFormat);
            foreach (var sheet in source.Sheets.Items)
            {
                DuplicateSheet(sheet, dest);
            }
            return dest;
        }

        public ISheetPresentation DuplicateSheet(ISheetPresentation source, IFormPresentation destination)
        {
            // The sheet is fetched with create: true so that a sheet with this name exists to copy
            // into.
            var dest = destination.GetSheet(source.Name, create: true);
            dest.Name = source.Name;
            dest.Width = source.Width;
            dest.Height = source.Height;
            foreach (var item in source.Graphics)
            {
                switch (item.GraphicType)
                {
                    case GraphicType.Text:
                        DuplicateText((ITextGraphic) item, dest);
                        break;
                    case GraphicType.Line:
                        DuplicateLine((ILineGraphic) item, dest);
                        break;
                    // Only text and line graphics are copied; any other graphic type, images
                    // included, throws here.
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            foreach (var posCell in source.PositionedCells)
            {
                DuplicateCell(posCell, dest);
            }
            // Clearing before ApplyTo leaves the destination with the source's row and column
            // spans, not a mix with spans it already held.
            dest.RowFormats.Clear();
            source.RowFormats.ApplyTo(dest.RowFormats);
            dest.ColFormats.Clear();
            source.ColFormats.ApplyTo(dest.ColFormats);
            // Pairs the cells of both matrices by position, and the null check below skips
            // positions where the source has no cell.
            var cells = MatrixExtensions.Zipper(false, source.SpreadsheetCells, MissingItemHandling.NullItem, dest.SpreadsheetCells, MissingItemHandling.SkipItem);
            foreach (var zip in cells)
            {
                var sourceCell = zip.Item1.Item;
                var destCell = zip.Item2.Item;
                // Body cells of a merged range are skipped; only unmerged cells and merged heads
                // carry content to copy.
                if (sourceCell != null && (!sourceCell.IsMerged || sourceCell.IsMergedHead))
                {
                    DuplicateCellPresentation(sourceCell, destCell);
                }
            }
            // Merging runs after the cell copy, so each head takes over the content already copied
            // to its range's first cell.
            foreach (var range in source.MergedRanges)
            {
                dest.Merge(range);
            }
            return dest;
        }

        private static void DuplicateText(ITextGraphic source, ISheetPresentation sheet)
        {
            var dest = sheet.CreateText(source.Position, source.Text);
            foreach (var span in source.Formatting.Spans)
            {
                dest.Formatting.ApplyFormat(span.Start, span.End, span.Value);
            }
        }

        private static void DuplicateFormattedText(IFormattedText source, IFormattedText dest)
        {
            dest.Text = source.Text;
            foreach (var span in source.Formatting.Spans)
            {
                dest.Formatting.ApplyFormat(span.Start, span.End, span.Value);
            }
        }

        private static void DuplicateLine(ILineGraphic source, ISheetPresentation sheet)
        {
            sheet.CreateLine(source.From, source.To, source.Width, source.Color);
        }

        private static void DuplicateCell(IPositionedCellPresentation source, ISheetPresentation sheet)
        {
            var dest = sheet.CreatePositionedCell();
            dest.Position = source.Position;
            DuplicateCellPresentation(source, dest);
        }

        public static void DuplicateCellPresentation(ICellPresentation source, ICellPresentation dest)
        {
            // Each format is turned into a delta and applied, not assigned directly.
            dest.ApplyCellFormat(source.CellFormat.ToDelta());
            dest.ApplyTextFormat(source.TextFormat.ToDelta());
            dest.ApplyValueFormat(source.ValueFormat.ToDelta());
            dest.TabOrder = source.TabOrder;
            dest.PresentationGroupId = source.PresentationGroupId;
            dest.BoundCellId = source.BoundCellId;
            var l = source.GetFormattedText(create: false);
            // The destination's formatted text is created only when the source has one, so cells
            // without text stay without it.
            if (l == null) return;
            var r = dest.GetFormattedText(create: true);
            DuplicateFormattedText(l, r);
        }
    }
}

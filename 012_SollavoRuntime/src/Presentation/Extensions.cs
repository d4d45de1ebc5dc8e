/*
 * Extension methods that turn form-presentation deltas into changes on live sheets and cells, and
 * turn a live form back into a delta. ApplySheetDelta walks one sheet delta: scalar properties
 * first, then merged ranges, column and row formats, grid cells, positioned cells, free text and
 * lines. Cell changes fan out through the ApplyDelta overloads, where the positioned and grid cell
 * versions first run the shared cell version and then add their own parts. Formatted text and
 * format spans go through Apply helpers that can clear a span list before reapplying the delta's
 * spans.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core;
using Sollavo.Core.Collections;
using Sollavo.Core.Diagnostics;
using Sollavo.Core.Layout;
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Presentation.Delta;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.Presentation
{
    public static class IFormPresentationExtensions
    {
        static readonly ILog Log = LogFactory.GetCurrentClassLogger();

        #region Forms

        /// <summary>
        /// The create flag is passed straight to GetItem on the form's sheet collection, which
        /// decides whether a missing name adds a sheet.
        /// </summary>
        public static ISheetPresentation GetSheet(this IFormPresentation formPresentation, string name,
                                                  bool create)
        {
            return formPresentation.Sheets.GetItem(name, create);
        }


        /// <summary>
        /// Each part is applied only when the delta carries it; an Optional with a null Value or no
        /// HasValue leaves that part of the sheet as it is.
        /// </summary>
        static private void ApplySheetDelta(ISheetPresentation sheet, SheetPresentationDelta delta)
        {
            if (delta.Name.Value != null)
            {
                sheet.Name = delta.Name.Value;
            }

            if (delta.Index.HasValue)
            {
                sheet.Index = delta.Index.Value;
            }

            if (delta.Height.HasValue)
            {
                sheet.Height = delta.Height.Value;
            }

            if (delta.Width.HasValue)
            {
                sheet.Width = delta.Width.Value;
            }

            if (delta.MergedRanges.HasValue)
            {
                // Each merged range is passed to sheet.Merge in list order.
                delta.MergedRanges.Value.ForEach(sheet.Merge);
            }

            // format first!
            if (delta.ColFormats.Value != null)
            {
                sheet.ColFormats.Apply(delta.ColFormats.Value, cfd => cfd.ToColFormat());
            }

            if (delta.RowFormats.Value != null)
            {
                sheet.RowFormats.Apply(delta.RowFormats.Value, cfd => cfd.ToRowFormat());
            }

            if (delta.SpreadsheetCells.Value != null)
            {
                // Grid cell changes go through the matrix ApplyDelta, which finds or creates the
                // cell at each position before ApplySpreadsheetCellsDelta applies the change.
                sheet.SpreadsheetCells.ApplyDelta(delta.SpreadsheetCells.Value,
                                                  ApplySpreadsheetCellsDelta);
            }

            // applying positioned cells

            if (delta.PositionedCells.Value != null)
            {
                sheet.ApplyDelta(delta.PositionedCells.Value, ApplyPositionedCellsDelta);
            }

            // applying text

            if (delta.Text.Value != null)
            {
                foreach (var textDelta in delta.Text.Value)
                {
                    // A text entry without a position is skipped.
                    if (textDelta.Position.HasValue)
                    {
                        string s = textDelta.Text.Value;
                        sheet.CreateText(textDelta.Position.Value, s);
                    }
                }
            }

            // applying lines
            if (delta.Lines.Value != null)
            {
                foreach (var lineDelta in delta.Lines.Value)
                {
                    // Every line entry creates a line from its From, To, Width and Color values.
                    sheet.CreateLine(lineDelta.From.Value, lineDelta.To.Value, lineDelta.Width.Value,
                                     lineDelta.Color.Value);
                }
            }
        }

        /// <summary>
        /// Converts each span value with deltaConverter before applying it, so a span list of delta
        /// types can update a span list of concrete formats.
        /// </summary>
        static void Apply<T, TDelta>(this IFormatSpans<T> spans, SpansDelta<TDelta> delta, Func<TDelta, T> deltaConverter)
        {
            // first check if we need to clear
            if (delta.WasCleared)
            {
                // Clearing first means the target ends up holding only the spans this delta lists,
                // instead of the delta layered over the old spans.
                spans.Clear();
            }

            foreach (var span in delta.Spans)
            {
                // Spans are applied in the order the delta lists them.
                spans.ApplyFormat(span.Start, span.End, deltaConverter(span.Value));
            }
        }


        /// <summary>
        /// Does nothing when CellChanges is absent. Otherwise it hands each change, with the grid
        /// cell at its position (made when missing), to applyDelta.
        /// </summary>
        public static void ApplyDelta(this IMatrix<IMatrixCellPresentation> cells, MatrixCellDelta delta,
                                      Action<IMatrixCellPresentation, MatrixCellPresentationDelta> applyDelta)
        {
            if (!delta.CellChanges.HasValue)
            {
                return;
            }

            foreach (var cellDelta in delta.CellChanges.Value)
            {
                // GetOrCreateItem means a change aimed at an empty position creates the cell
                // rather than being dropped.
                applyDelta(cells.GetOrCreateItem(cellDelta.CellPosition), cellDelta);
            }
        }

        static void ApplySpreadsheetCellsDelta(IMatrixCellPresentation cell, MatrixCellPresentationDelta delta)
        {
            cell.ApplyDelta(delta);
        }

        public static void ApplyDelta(this ISheetPresentation sheet, PositionedCellDelta delta,
                                      Action<IPositionedCellPresentation, PositionedCellPresentationDelta> applyDelta)
        {
            if (!delta.CellChanges.HasValue)
            {
                return;
            }

            foreach (var cellDelta in delta.CellChanges.Value)
            {
                // There is no lookup by position: every change creates a new positioned cell and
                // applies the change to it, so applying the same delta twice yields twice the
                // cells.
                IPositionedCellPresentation cell = sheet.CreatePositionedCell();

                applyDelta(cell, cellDelta);
            }
        }

        public static void ApplyDelta(this IPositionedCellPresentation cell, PositionedCellPresentationDelta delta)
        {
            // The cast selects the ICellPresentation overload; without it, overload resolution
            // would pick this method again and recurse without end.
            ApplyDelta((ICellPresentation)cell, delta);

            if (delta.Position.Value != null)
            {
                // Position is set after the shared cell parts, by building a RectDimension from
                // the delta's value.
                cell.Position = new RectDimension(delta.Position.Value);
            }
        }

        static void ApplyPositionedCellsDelta(IPositionedCellPresentation cell, PositionedCellPresentationDelta delta)
        {
            cell.ApplyDelta(delta);
        }

        public static void ApplyDelta(this ICellPresentation cell, CellPresentationDelta delta)
        {
            // Each part is applied only when present; parts the delta does not carry keep the
            // cell's current value.
            if (delta.CellFormat.Value != null)
            {
                cell.ApplyCellFormat(delta.CellFormat.Value);
            }

            if (delta.TextFormat.Value != null)
            {
                cell.ApplyTextFormat(delta.TextFormat.Value);
            }

            if (delta.ValueFormat.Value != null)
            {
                cell.ApplyValueFormat(delta.ValueFormat.Value);
            }

            if (delta.TabOrder.HasValue)
            {
                cell.TabOrder = delta.TabOrder.Value;
            }

            // BoundCellId is reassigned only when the delta carries a bound cell.
            if (delta.BoundCell.HasValue)
            {
                // The bound cell position becomes a uniform id on the MatrixCell axis; the cell's
                // setter then stores a portable copy of it.
                cell.BoundCellId = new MatrixPosUniformId(delta.BoundCell.Value, FormsetUniformIdAxis.MatrixCell);
            }

            if (delta.FormattedText.Value != null)
            {
                // to be careful not to override any in existence, we'll request..
                IFormattedText text = cell.GetFormattedText(true);

                // Apply then changes only the text and formatting parts present in the delta.
                Apply(text, delta.FormattedText.Value);
            }

            if (delta.LockState.HasValue)
            {
                cell.LockState = delta.LockState.Value;
            }
        }

        public static void ApplyDelta(this IMatrixCellPresentation cell, MatrixCellPresentationDelta delta)
        {
            // Same cast as the positioned overload: it runs the shared cell parts first instead of
            // recursing into this method.
            ApplyDelta((ICellPresentation)cell, delta);

            if (delta.ColFormat.Value != null)
            {
                // Column and row formats go to the cell's Column and Row objects, not to the cell
                // itself.
                cell.Column.Apply(delta.ColFormat.Value);
            }

            if (delta.RowFormat.Value != null)
            {
                cell.Row.Apply(delta.RowFormat.Value);
            }
        }

        public static void Apply(this IFormattedText text, FormattedTextDelta delta)
        {
            if (delta.Text.HasValue)
            {
                text.Text = delta.Text.Value;
            }

            if (delta.Formatting.HasValue)
            {
                // Formatting spans use the same clear-then-apply helper as sheet column and row
                // formats, converting each text-format delta to a TextFormat.
                text.Formatting.Apply(delta.Formatting.Value, tfd => tfd.ToTextFormat());
            }
        }

        #region Converting forms to deltas

        /// <summary>
        /// A null default format or a null sheet list becomes an explicit null Optional; anything
        /// else is converted and wrapped as present.
        /// </summary>
        public static FormPresentationDelta ToDelta(this IFormPresentation form)
        {
            var formDelta = new FormPresentationDelta
                {
                    Name = Optional.Create(form.Name),
                    DefaultCellFormat =
                        form.DefaultCellFormat == null
                            ? Optional.CreateNull<CellFormatDelta>()
                            : Optional.Create(form.DefaultCellFormat.ToDelta()),

                    DefaultTextFormat =
                        form.DefaultTextFormat == null
                            ? Optional.CreateNull<TextFormatDelta>()
                            : Optional.Create(form.DefaultTextFormat.ToDelta()),

                    DefaultValueFormat = form.DefaultValueFormat == null
                                             ? Optional.CreateNull<ValueFormatDelta>()
                                             : Optional.Create(form.DefaultValueFormat.ToDelta()),

                    DefaultColFormat = form.DefaultColFormat == null
                                           ? Optional.CreateNull<ColFormatDelta>()
                                           : Optional.Create(form.DefaultColFormat.ToDelta()),

                    DefaultRowFormat = form.DefaultRowFormat == null
                                           ? Optional.CreateNull<RowFormatDelta>()
                                           : Optional.Create(form.DefaultRowFormat.ToDelta()),

                    Sheets = form.Sheets == null
                                 ? Optional.CreateNull<SheetPresentationDelta[]>()
                                 : Optional.Create(ConvertToDelta(form.Sheets.Items).ToArray()),
                };

            return formDelta;
        }

        static IEnumerable<SheetPresentationDelta> ConvertToDelta(IEnumerable<ISheetPresentation> sheets)
        {
            // Select is lazy; the ToArray call in ToDelta forces it, so one log line per sheet is
            // written while ToDelta runs.
            return sheets.Select(sheet =>
                                 {
                                     Log.Info("Converting Sheet:{0}", sheet.Name);
                                     return sheet.ToDelta();
                                 });
        }

        #endregion

        #endregion
    }

    /// <summary>
    /// Uniform id keyed by a matrix position on a given axis; child ids are built as UniformId
    /// instances with this id as their parent.
    /// </summary>
    public class MatrixPosUniformId : UniformIdBase<MatrixPos>
    {
        public MatrixPosUniformId(MatrixPos id, UniformIdAxis axis)
            : base(id, axis) { }

        public override IUniformId CreateChildId(IUniformIdSegment segment)
        {
            return new UniformId(this, segment);
        }
    }
}

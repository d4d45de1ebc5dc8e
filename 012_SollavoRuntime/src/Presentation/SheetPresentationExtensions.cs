/*
 * Provides helpers that create a graphic or positioned cell through the sheet and then set its
 * position and content. It also provides converters that turn a sheet and its cells, graphics and
 * format spans into delta objects. The sheet conversion calls the per-part ToDelta overloads and
 * wraps each value with Optional.Create, so the result carries current values rather than
 * differences. InitializeDefaults applies default row and column formats. ApparentSpreadsheetCells
 * gives a view of the cell matrix that fills missing positions with surrogate cells.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core;
using Sollavo.Core.Collections;
using Sollavo.Core.Collections.Spans;
using Sollavo.Core.Diagnostics;
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Presentation.Delta;

namespace Sollavo.Runtime.Presentation
{
	public static class SheetPresentationExtensions
	{
		public static ITextGraphic CreateText(this ISheetPresentation sheet, Sollavo.Core.Layout.RectDimension position, string text)
		{
			var tg = sheet.CreateTextGraphic();
			tg.Position = position;
			tg.Text = text;
			return tg;
		}

		public static ITextGraphic CreateText(this ISheetPresentation sheet, Sollavo.Core.Layout.RectDimension position, string text, TextFormat format)
		{
			var tg = CreateText(sheet, position, text);
			// The range 0 to Length - 1 spans the whole string; for example, "Total" gives 0 to 4.
			// An empty text passes an end of -1, and a null text throws at Length.
			tg.Formatting.ApplyFormat(0, text.Length - 1, format);
			return tg;
		}

		public static ILineGraphic CreateLine(this ISheetPresentation sheet, Sollavo.Core.Layout.PointDimension from, Sollavo.Core.Layout.PointDimension to, Sollavo.Core.Layout.Dimension width, Color color)
		{
			var l = sheet.CreateLineGraphic();
			l.From = from;
			l.To = to;
			l.Width = width;
			l.Color = color;
			return l;
		}

		public static IImageGraphic CreateImage(this ISheetPresentation sheet, Sollavo.Core.Layout.PointDimension topLeft, Sollavo.Core.Layout.Dimension width, Sollavo.Core.Layout.Dimension height, byte[] source)
		{
			var i = sheet.CreateImageGraphic();
			i.TopLeft = topLeft;
			i.Width = width;
			i.Height = height;
			i.Source = source;

			return i;
		}

		/// <summary>
		/// The callback runs after Position is set, so it sees the placed cell before the cell is
		/// returned.
		/// </summary>
		public static IPositionedCellPresentation CreatePositionedCell(this ISheetPresentation sheet, Sollavo.Core.Layout.RectDimension position, Action<IPositionedCellPresentation> afterCreate = null)
		{
			var cp = sheet.CreatePositionedCell();
			cp.Position = position;
			if (afterCreate != null)
				afterCreate(cp);
			return cp;
		}

		static readonly ILog _log = LogFactory.Create(typeof(SheetPresentationExtensions));

		public static SheetPresentationDelta ToDelta(this ISheetPresentation sheet)
		{
			// Each matrix cell converts through the IMatrixCellPresentation overload, and ToArray
			// runs the conversion immediately.
			var scDelta = new MatrixCellDelta
			{
				CellChanges = Optional.Create(sheet.SpreadsheetCells.Items.Select(ssc => ToDelta(ssc)).ToArray())
			};

			var pcDelta = new PositionedCellDelta
			{
				CellChanges = Optional.Create(sheet.PositionedCells.Select(ps => ToDelta(ps)).ToArray())
			};

			// Only text and line graphics reach the delta; other graphic kinds, such as images,
			// have no member here. Each OfType query enumerates Graphics when its ToArray runs
			// inside the initializer.
			var graphics = sheet.Graphics;
			var textGraphics = graphics.OfType<ITextGraphic>();
			var lineGraphics = graphics.OfType<ILineGraphic>();

			var spd = new SheetPresentationDelta(sheet.Id)
			{
				Name = Optional.Create(sheet.Name),
				Index = Optional.Create(sheet.Index),
				Height = Optional.Create(sheet.Height),
				Width = Optional.Create(sheet.Width),
				MergedRanges = Optional.Create(sheet.MergedRanges.ToArray()),
				RowFormats = Optional.Create(ToDelta(sheet.RowFormats, rf => rf.ToDelta())),
				ColFormats = Optional.Create(ToDelta(sheet.ColFormats, cf => cf.ToDelta())),
				SpreadsheetCells = Optional.Create(scDelta),
				PositionedCells = Optional.Create(pcDelta),
				Text = Optional.Create(textGraphics.Select(t => ToDelta(t)).ToArray()),
				Lines = Optional.Create(lineGraphics.Select(l => ToDelta(l)).ToArray())
			};


			return spd;
		}

		/// <summary>
		/// Carries only the graphic's type, with no position or content.
		/// </summary>
		public static GraphicDelta ToDelta(this IGraphic graphic)
		{
			return new GraphicDelta
			{
				GraphicType = Optional.Create(graphic.GraphicType)
			};
		}

		public static LinePresentationDelta ToDelta(this ILineGraphic line)
		{
			return new LinePresentationDelta
			{
				From = Optional.Create(line.From),
				To = Optional.Create(line.To),
				Width = Optional.Create(line.Width),
				Color = Optional.Create(line.Color)
			};
		}

		public static TextPresentationDelta ToDelta(this ITextGraphic text)
		{
			// The cast requires the text graphic to also implement IFormattedText, or it throws
			// InvalidCastException. A null Formatting becomes a null Optional instead of a spans
			// delta.
			var ft = (IFormattedText)text;
			var formattingDelta = ft.Formatting != null
					? Optional.Create(ToDelta(ft.Formatting, tf => tf.ToDelta()))
					: Optional.CreateNull<SpansDelta<TextFormatDelta>>();
			return new TextPresentationDelta
			{
				Text = Optional.Create(ft.Text),
				Formatting = formattingDelta,
				Position = Optional.Create(text.Position)
			};

		}

		public static CellPresentationDelta ToDelta(this ICellPresentation cp)
		{
			// The bound cell id is read as a raw string and parsed into a MatrixPos. The delta
			// stores that position rather than the id.
			var sheetId = MatrixPos.Parse(cp.BoundCellId.ToRawVariant().AsString);
			

			var cpd = new CellPresentationDelta
			{
				CellFormat = Optional.Create(cp.CellFormat.ToDelta()),
				TextFormat = Optional.Create(cp.TextFormat.ToDelta()),
				ValueFormat = Optional.Create(cp.ValueFormat.ToDelta()),
				TabOrder = Optional.Create(cp.TabOrder),
				LockState = Optional.Create(cp.LockState),
				BoundCell = Optional.Create(sheetId),
				PresentationGroupId = Optional.Create(cp.PresentationGroupId)
			};
			return cpd;

		}

		public static MatrixCellPresentationDelta ToDelta(this IMatrixCellPresentation cp)
		{
			// A null formatted text becomes a null Optional rather than a FormattedTextDelta.
			var ft = cp.GetFormattedText(false);
			var fd = ft == null ? Optional.CreateNull<FormattedTextDelta>() : Optional.Create(ToDelta(ft));

			var sheetId = MatrixPos.Parse(cp.BoundCellId.ToRawVariant().AsString);

			// CellPosition is assigned directly, while every other member is wrapped in
			// Optional.Create. Column and row formats are included alongside the cell's own
			// formats.
			var smcpd = new MatrixCellPresentationDelta
			{
				CellPosition = cp.CellPosition,
				MergedRange = Optional.Create(cp.MergedRange),
				TabOrder = Optional.Create(cp.TabOrder),
				LockState = Optional.Create(cp.LockState),
				ColFormat = Optional.Create(cp.Column.ToDelta()),
				RowFormat = Optional.Create(cp.Row.ToDelta()),
				CellFormat = Optional.Create(cp.CellFormat.ToDelta()),
				TextFormat = Optional.Create(cp.TextFormat.ToDelta()),
				ValueFormat = Optional.Create(cp.ValueFormat.ToDelta()),
				FormattedText = fd,
				BoundCell = Optional.Create(sheetId),
				PresentationGroupId = Optional.Create(cp.PresentationGroupId)
			};

			return smcpd;
		}

		public static FormattedTextDelta ToDelta(this IFormattedText text)
		{
			return new FormattedTextDelta
			{
				Text = Optional.Create(text.Text),
				Formatting = text.Formatting != null
					? Optional.Create(ToDelta(text.Formatting, tf => tf.ToDelta()))
					: Optional.CreateNull<SpansDelta<TextFormatDelta>>()
			};
		}

		public static PositionedCellPresentationDelta ToDelta(this IPositionedCellPresentation cp)
		{
			// This follows the matrix-cell conversion above, but carries a rectangle Position
			// instead of a matrix position, row format or column format.
			var ft = cp.GetFormattedText(false);
			var fd = ft == null ? Optional.CreateNull<FormattedTextDelta>() : Optional.Create(ToDelta(ft));

			var matrixPos = MatrixPos.Parse(cp.BoundCellId.ToRawVariant().AsString);

			return new PositionedCellPresentationDelta
			{
				Position = Optional.Create(new Sollavo.Core.Layout.RectDimension(cp.Position)),
				TabOrder = Optional.Create(cp.TabOrder),
				LockState = Optional.Create(cp.LockState),
				CellFormat = Optional.Create(cp.CellFormat.ToDelta()),
				TextFormat = Optional.Create(cp.TextFormat.ToDelta()),
				ValueFormat = Optional.Create(cp.ValueFormat.ToDelta()),
				BoundCell = Optional.Create(matrixPos),
				FormattedText = fd,
				PresentationGroupId = Optional.Create(cp.PresentationGroupId)
			};
		}

		/// <summary>
		/// WasCleared is always true and every span is included, so the result describes the whole
		/// span set. Start, End and SpanCount are passed through from the source spans.
		/// </summary>
		public static SpansDelta<TDelta> ToDelta<T, TDelta>(
			this IFormatSpans<T> spans,
			Func<T, TDelta> convert)
		{
			return new SpansDelta<TDelta>
			{
				Start = spans.Start,
				WasCleared = true,
				End = spans.End,
				SpanCount = spans.SpanCount,
				Spans = spans.Spans.ToDelta(convert).ToArray()
			};
		}

		public static IEnumerable<SpanDelta<TDelta>> ToDelta<T, TDelta>(
			this IEnumerable<IValueSpan<T>> spans,
			Func<T, TDelta> convert)
		{
			// The Select is lazy: convert runs for each span only when the sequence is enumerated,
			// which the caller above forces with ToArray.
			return spans.Select(item => new SpanDelta<TDelta>
			{
				Start = item.Start,
				Length = item.Length,
				End = item.End,
				Value = convert(item.Value)
			});
		}

		public static void InitializeDefaults(this ISheetPresentation sheet)
		{
			// Applies the default formats over columns 1 to 256 and rows 1 to 65536.
			sheet.ColFormats.ApplyFormat(1, 256, ColFormat.Default);
			sheet.RowFormats.ApplyFormat(1, 65536, RowFormat.Default);
		}

		public static IMatrix<IMatrixCellPresentation> ApparentSpreadsheetCells(this ISheetPresentation sheet)
		{
			// Positions with no cell in SpreadsheetCells are filled by a SurrogateCell built from
			// that position and the sheet.
			var matrix = new MatrixFillInAdapter<IMatrixCellPresentation>(
				 sheet.SpreadsheetCells,
				 (pos) => new SurrogateCell(pos, sheet));
			return matrix;
		}
	}
}

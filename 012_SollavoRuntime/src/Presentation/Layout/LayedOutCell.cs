/*
 * Defines cells laid out on a sheet: an abstract base, matrix cells keyed by view position and
 * kept in a keyed list, and freely positioned cells, plus a text graphic that offers the same
 * text-layout surface. A cell reaches its value through the calc model adaptor and its binding id.
 * UpdateFormattedText rebuilds the displayed text and horizontal alignment either from that bound
 * value or from the presentation's own text. Rectangles, alignment and wrap flags are plain
 * settable properties that the layout engines fill in before the text is built.
 */
namespace Sollavo.Runtime.Presentation.Layout {
	using System;
	using System.Diagnostics;
	using System.Windows;
	using Calculation.Formatting;
	using Calculation.Values;
	using Core.Layout;
	using Core.Matrix;
	using Core.UniformId;
	using Core.Values;
	using Text;
	using HorizontalAlignment = Sollavo.Runtime.Presentation.HorizontalAlignment;

	public abstract class LayedOutCell : BoundElementBase, ILayedOutCell {
		private readonly IValueFormattingServices _formattingServices;

		public abstract ViewPosId SheetUniqueId { get; }

		protected LayedOutCell(ICalcModelAdaptor calcModelAdaptor, IValueFormattingServices formattingServices) : base(calcModelAdaptor) {
			_formattingServices = formattingServices;
		}

		/// <summary>
		/// True only after UpdateFormattedText has found non-empty text, since empty text leaves
		/// FormattedText null.
		/// </summary>
		public bool HasText {
			get { return FormattedText != null; }
		}

		public override IUniformId BindingId {
			get { return CellPresentation.BoundCellId; }
		}

		public ICellPresentation CellPresentation { get; set; }
		public RectInt ScreenLocation { get; set; }
		public RectDimension ModelDimensions { get; set; }
		public bool IsMerged { get; set; }
		public bool WordWrap { get; set; }
		public bool OcrAlignment { get; set; }
		public RectInt TextRect { get; set; }
		public RectDimension ModelTextRect { get; set; }
		public int TextHorizontalCenter { get; set; }
		public Dimension ModelTextHorizontalCenter { get; set; }
		public HorizontalAlignment HorizontalAlignment { get; set; }
		public VerticalAlignment VerticalAlignment { get; set; }
		public IFormattedText FormattedText { get; private set; }
		public TextBlockWithMetrics BlockWithMetrics { get; set; }

		/// <summary>
		/// Both text and metrics are cleared first, so no stale text or metrics survive a call that
		/// finds nothing to show; BlockWithMetrics is not rebuilt here.
		/// </summary>
		public void UpdateFormattedText() {
			FormattedText = null;
			BlockWithMetrics = null;

			// The bound path is taken only when there is both a binding id and an adaptor;
			// otherwise the presentation's own static text is used.
			if (BindingId != null && CalcModelAdaptor != null) {
				var boundElement = BoundElement;
				// With no bound element, for example a record number past the end of a table,
				// alignment is resolved as for an empty string.
				RawValue boundValue = boundElement == null ? RawValue.EmptyString : boundElement.Value.RawValue;
				var formatted = CalcModelAdaptor.GetCellValueAsText(CellPresentation.ValueFormat, _formattingServices, boundElement);
				// Empty formatted text leaves FormattedText null, but alignment is still resolved
				// on the next line.
				if (!String.IsNullOrEmpty(formatted.Text)) FormattedText = new FormattedValueAdapter(formatted, CellPresentation.TextFormat);
				HorizontalAlignment = CellPresentation.HorizontalAlignmentResolveGeneral(boundValue);
			} else {
				var toUse = CellPresentation.GetFormattedText(false);
				if (toUse != null && !string.IsNullOrEmpty(toUse.Text)) {
					FormattedText = toUse;
					// Alignment is resolved from the displayed text wrapped as a raw value, so the
					// result can depend on the content.
					HorizontalAlignment = CellPresentation.HorizontalAlignmentResolveGeneral(RawValue.Create(toUse.Text));
				} else {
					HorizontalAlignment = CellPresentation.HorizontalAlignmentResolveGeneral(RawValue.EmptyString);
				}
			}
		}

		/// <summary>
		/// A null BoundCell gives null. A positive RecordNumber on a table-valued cell picks one
		/// row of that table; any other case returns the cell itself.
		/// </summary>
		public override IRuntimeElement BoundElement {
			get {
				if (BoundCell == null) return null;

				// If this is a notebook reference to the currently selected record
				if (RecordNumber > 0) {
					var runtimeValue = BoundCell.Value;

					// If it is backed by a table, return the Nth element in the table
					if (runtimeValue.IsTable) {
						var table = runtimeValue.AsTable;
						// Valid record numbers run from 1 to NumRows, always in column 1. For
						// example, with a 2-row table, RecordNumber 2 gives the element at (2, 1),
						// and RecordNumber 3 gives null.
						return RecordNumber > table.NumRows ? null : table.GetElement(RecordNumber, 1);
					}
				}
				return BoundCell;
			}
		}
	}

	public interface ILayedOutCell : ILayedOutText, IHasSheetUniqueId, IBoundElement {
		ICellPresentation CellPresentation { get; }
		RectInt ScreenLocation { get; }
		RectInt TextRect { get; }
		RectDimension ModelDimensions { get; }
		HorizontalAlignment HorizontalAlignment { get; }
		VerticalAlignment VerticalAlignment { get; }
		bool HasText { get; }
		IFormattedText  FormattedText { get; }
	}

	[DebuggerDisplay("LayedOutMatrixCell({Range})")]
	public class LayedOutMatrixCell : LayedOutCell {
		public int KeyRow; // The row number of the cell in screen layout
		public LayedOutMatrixCell(ICalcModelAdaptor calcModelAdaptor, IValueFormattingServices formattingServices, ViewPosId keyPosition)
			: base(calcModelAdaptor, formattingServices) {
			KeyPosition = keyPosition;
		}

		public ViewPosId KeyPosition { get; private set; }
		public MatrixRange Range { get; set; }

		public override string ToString() {
			return "LayedOutCell Key = " + KeyPosition;
		}

		public override ViewPosId SheetUniqueId {
			get { return KeyPosition; }
		}
	}

	/// <summary>
	/// Supplies the keyed base list with a factory that builds a matrix cell for a view position,
	/// and with comparisons that order cells by KeyPosition.
	/// </summary>
	public class LayedOutMatrixCellList : Wrinkle<LayedOutMatrixCell, ViewPosId> {
		private readonly ICalcModelAdaptor _calcModelAdaptor;
		private readonly IValueFormattingServices _formattingServices;

		public LayedOutMatrixCellList(ICalcModelAdaptor calcModelAdaptor, IValueFormattingServices formattingServices ) {
			_calcModelAdaptor = calcModelAdaptor;
			_formattingServices = formattingServices;
		}

		protected override LayedOutMatrixCell CreateItem(ViewPosId pos) {
			return new LayedOutMatrixCell(_calcModelAdaptor, _formattingServices, pos);
		}

		protected override int CompareKey(LayedOutMatrixCell item, ViewPosId pos) {
			return item.KeyPosition.CompareTo(pos);
		}

		protected override int CompareKey(ViewPosId key1, ViewPosId key2) {
			return key1.CompareTo(key2);
		}
	}

	public class LayedOutPositionedCell : LayedOutCell {
		private readonly ViewPosId _id;

		public LayedOutPositionedCell(ICalcModelAdaptor calcModelAdaptor, IValueFormattingServices formattingServices, RectDimension modelDimension, ViewPosId id) : base(calcModelAdaptor, formattingServices) {
			_id = id;
			ModelDimensions = modelDimension;
		}

		/// <summary>
		/// Top fills the high 32 bits. Left is shifted by -int.MinValue into 0..2^32-1 so it never
		/// spills into them. For example, top 1 and left -1 give 4294967296 + 2147483647 =
		/// 6442450943.
		/// </summary>
		public long SortIndex {
			// Orders by top first, then by left, so different positions get different indices.
			get { return ((long)ModelDimensions.Top.FullPrecision << 32) + ((long)ModelDimensions.Left.FullPrecision - int.MinValue); }
		}

		public override ViewPosId SheetUniqueId {
			get { return _id; }
		}
	}

	/// <summary>
	/// FormattedText is the text graphic itself, so this object shows the graphic's own text with
	/// no value formatting.
	/// </summary>
	public class LayoutOutGraphicText : LayedOutGraphic, ILayedOutText{
		private readonly ITextGraphic _textGraphic;

		public LayoutOutGraphicText(ITextGraphic textGraphic) : base(textGraphic) {
			_textGraphic = textGraphic;
		}

		public bool IsMerged { get; set; }
		public bool WordWrap { get; set; }
		public bool OcrAlignment { get; set; }
		public RectInt TextRect { get; set; }
		public RectDimension ModelTextRect { get; set; }
		public int TextHorizontalCenter { get; set; }
		public Dimension ModelTextHorizontalCenter { get; set; }
		public HorizontalAlignment HorizontalAlignment { get; set; }
		public VerticalAlignment VerticalAlignment { get; set; }
		public IFormattedText FormattedText {
			get { return _textGraphic; }
		}

		public TextBlockWithMetrics BlockWithMetrics { get; set; }
	}
}

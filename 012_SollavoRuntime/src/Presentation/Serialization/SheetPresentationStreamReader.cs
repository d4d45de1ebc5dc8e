/*
 * Rebuilds a sheet presentation from a RawValue stream by reading fields in exactly the order
 * SheetPresentationStreamWriter writes them. The fields carry no tags, so a change on one side
 * must be mirrored on the other. Read checks the format number and stores it in
 * _sheetPresentationFmt, which ReadCell uses to skip a field found only in format 9. It then reads
 * scalar properties, row and column span formats, merges, grid cells through
 * SpreadsheetCellsReader (which is handed this instance), positioned cells, print areas,
 * expandable sections, visibility bindings and graphics. Cell formats arrive as indices translated
 * through the form reader's FormatIndexMap, and uniform ids go through the shared UniformIdCache.
 */
using System;
using System.IO;
using Sollavo.Core;
using Sollavo.Core.Collections;
using Sollavo.Core.Collections.Serialization;
using Sollavo.Core.Collections.Spans;
using Sollavo.Core.IO;
using Sollavo.Core.Layout;
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Core.Values;
using Sollavo.Runtime.Calculation.Formatting;
using Sollavo.Runtime.Presentation.Delta;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.Presentation.Serialization {
	/// <summary>
	/// ReadKey reads the string key that the writer's WriteKey emits, and ReadItem hands the sheet
	/// to Read.
	/// </summary>
	public class SheetPresentationStreamReader : ItemProviderStreamReaderBase<RawValue, string, ISheetPresentation>	{
		readonly FormPresentationStreamReader _formReader;
		readonly UniformIdCache _uniformIdCache;
		readonly IMatrixItemReader<IMatrixCellPresentation> _cellStreamReader;
		/// <summary>
		/// Format number of the sheet being read, set at the start of each Read. Before any Read it
		/// is 0, which ReadCell treats like format 9.
		/// </summary>
		private int _sheetPresentationFmt;

		public SheetPresentationStreamReader(FormPresentationStreamReader formReader, IStreamReader<RawValue> reader, UniformIdCache uniformIdCache) : base(reader)
		{
			_formReader = formReader;
			_uniformIdCache = uniformIdCache;
			// The cells reader receives this instance together with the form reader, the stream
			// and the cache.
			_cellStreamReader = new SpreadsheetCellsReader(formReader, this, reader, uniformIdCache);
		}

		// When adding new properties, use a format number to allow backward compatibility
		public void Read(ISheetPresentation sheet) {
			_sheetPresentationFmt = Reader.ReadInt();
			// Only formats 9 and 10 pass, the same bounds as the writer's MinReadable and
			// MaxReadable constants. A stream stamped 8 or 11 throws FileFormatException before
			// anything is set on the sheet.
			if (_sheetPresentationFmt < 9 || _sheetPresentationFmt > 10) 
				throw new FileFormatException("Corrupt or obsolete SheetPresentationFormat (need to reconvert forms?)");

			sheet.Name = Reader.ReadString();
			sheet.Index = Reader.ReadInt();
			sheet.Width = Reader.ReadDimension();
			sheet.Height = Reader.ReadDimension();
			sheet.TabOrder = (TabOrder) Reader.ReadInt();

			// Row spans come before column spans, as the writer emits them. Each span callback
			// reads one size and a hidden flag and applies them to rows start..end.
			Reader.ReadSpans((r, start, end) => ReadRowFormat(sheet, r, start, end));
			Reader.ReadSpans((r, start, end) => ReadColFormat(sheet, r, start, end));

			// Each stored range is merged back onto the sheet.
			foreach (MatrixRange matrixRange in Reader.ReadMatrixRanges()) 
				sheet.Merge(matrixRange);

			// Grid cells precede positioned cells in the stream.
			_cellStreamReader.Read(sheet.SpreadsheetCells);

			ReadPositionedCells(sheet);

			// print areas
			Reader.Read(sheet.PrintAreas, ReadPrintArea);

			// expandable sections
			Reader.Read(sheet.ExpandableSections, ReadExpandableSection);

			// Bindings and graphics are the last two sections, and each is prefixed by its count.
			ReadRowColBindings(sheet);
			ReadGraphics(sheet);
		}

		private void ReadGraphics(ISheetPresentation sheet) {
			int count = Reader.ReadInt();
			for (int i = 0; i < count; i++) {
				// A Text graphic carries only its type, so nothing more is read for it. A type
				// value outside the three cases also reads nothing further.
				GraphicType type = (GraphicType) Reader.ReadInt();
				switch (type) {
					case GraphicType.Text:
						break;
					case GraphicType.Line:
						ReadLineGraphic(sheet);
						break;
					case GraphicType.Image:
						ReadImageGraphic(sheet);
						break;
				}
			}
		}

		private void ReadLineGraphic(ISheetPresentation sheet) {
			// The order is from X, from Y, to X, to Y, width and then a color int, matching
			// WriteLineGraphic.
			Dimension fromX = Reader.ReadDimension();
			Dimension fromY = Reader.ReadDimension();
			PointDimension from = new PointDimension(fromX, fromY);
			Dimension toX = Reader.ReadDimension();
			Dimension toY = Reader.ReadDimension();
			PointDimension to = new PointDimension(toX, toY);
			Dimension width = Reader.ReadDimension();
			Color color = ReadColor(Reader);
			sheet.CreateLine(from, to, width, color);
		}

		private void ReadImageGraphic(ISheetPresentation sheet) {
			Dimension topLeftX = Reader.ReadDimension();
			Dimension topLeftY = Reader.ReadDimension();
			PointDimension topLeft = new PointDimension(topLeftX, topLeftY);
			Dimension width = Reader.ReadDimension();
			Dimension height = Reader.ReadDimension();
			// The image bytes travel as one RawValue. If its object is not a byte array, the as
			// cast passes null to CreateImage.
			byte[] bytes = Reader.ReadValue().AsObject as byte[];

			sheet.CreateImage(topLeft, width, height, bytes);
		}

		private void ReadRowColBindings(ISheetPresentation sheet) {
			int count = Reader.ReadInt();
			for (int i = 0; i < count; i++) {
				MatrixAxis axis = (MatrixAxis) Reader.ReadInt();
				int index = Reader.ReadInt();
				// Each binding is an axis int, an index and a uniform id resolved through the
				// shared cache.
				IUniformId bindingPath = _uniformIdCache.ReadUniformIdFromStream(Reader);
				sheet.AddRowColVisibilityBinding(new RowColVisibilityBinding(axis, index, bindingPath));
			}
		}

		/// <summary>
		/// Callback run for each expandable section. The leading string is the writer's section.Id
		/// and selects the item from the provider. The remaining fields follow in the writer's
		/// order.
		/// </summary>
		void ReadExpandableSection(IStreamReader<RawValue> reader, IItemProvider<string, ISheetSection> itemProvider) {
			string name = reader.ReadString();
			ISheetSection sheet = itemProvider.GetItem(name, true);
			sheet.SectionType = (SheetSectionType) reader.ReadInt();
			sheet.Orientation = (SectionOrientation) reader.ReadInt();
			sheet.Start = reader.ReadInt();
			sheet.Stride = reader.ReadInt();
			sheet.MinVisibleRecords = reader.ReadInt();
			sheet.MaxVisibleRecords = reader.ReadInt();
			sheet.ActiveRecordName = reader.ReadString();
			sheet.BoundArray = _uniformIdCache.ReadUniformIdFromStream(Reader);
		}

		/// <summary>
		/// Callback run for each print area. Its leading string is the area's Id and the key for
		/// the provider.
		/// </summary>
		static void ReadPrintArea(IStreamReader<RawValue> reader, IItemProvider<string, ISheetPrintArea> itemProvider) {
			string name = reader.ReadString();
			ISheetPrintArea printArea = itemProvider.GetItem(name, true);
			printArea.PrintArea = reader.ReadMatrixRange();
			printArea.LeftMargin = reader.ReadDimension();
			printArea.RightMargin = reader.ReadDimension();
			printArea.TopMargin = reader.ReadDimension();
			printArea.BottomMargin = reader.ReadDimension();
			printArea.HeaderMargin = reader.ReadDimension();
			printArea.FooterMargin = reader.ReadDimension();
			printArea.PrintScale = reader.ReadInt();
			printArea.PagesWide = reader.ReadInt();
			printArea.PagesTall = reader.ReadInt();
			printArea.FirstPageNumber = reader.ReadInt();
			printArea.Header = reader.ReadString();
			printArea.Footer = reader.ReadString();
			printArea.PrintAreaLocal = reader.ReadString();
			printArea.PrintTitles = reader.ReadString();
			printArea.PrintTitlesLocal = reader.ReadString();
			printArea.Title = reader.ReadString();
			// Options and paper size are stored as enum names. An empty or null string leaves None
			// or Letter, and a name that Enum.Parse does not recognise throws ArgumentException.
			printArea.Options = PrintAreaOptions.None;
			string options = reader.ReadString();
			if (!string.IsNullOrEmpty(options))
				printArea.Options = (PrintAreaOptions) Enum.Parse(typeof (PrintAreaOptions), options);
			printArea.PaperSize = PaperSize.Letter;
			string paperSize = reader.ReadString();
			if (!string.IsNullOrEmpty(paperSize))
				printArea.PaperSize = (PaperSize) Enum.Parse(typeof (PaperSize), paperSize);
		}

		private void ReadPositionedCells(ISheetPresentation sheet) {
			// The list has no count. Each entry starts with its width, and a width whose
			// FullPrecision is 0 (the writer's trailing Dimension.Zero) ends the list, so every
			// stored positioned cell needs a non-zero width. Fields arrive as width, height, top
			// and left and are reordered into X, Y, W and H for the rectangle.
			for (Dimension W = Reader.ReadDimension(); W.FullPrecision != 0; W = Reader.ReadDimension()) {
				Dimension H = Reader.ReadDimension();
				Dimension Y = Reader.ReadDimension();
				Dimension X = Reader.ReadDimension();
				IPositionedCellPresentation cell = sheet.CreatePositionedCell(RectDimension.Create(X, Y, W, H), null);
				ReadCell(Reader, cell, _formReader);
			}
		}
		
		private static void ReadColFormat(ISheetPresentation sheet, IStreamReader<RawValue> reader, int start, int end) {
			Dimension w = reader.ReadDimension();
			bool hidden = reader.ReadBool();
			ColFormat colFormat = new ColFormat(w, hidden);
			sheet.ColFormats.ApplyFormat(start, end, colFormat);
		}

		private static void ReadRowFormat(ISheetPresentation sheet, IStreamReader<RawValue> reader, int start, int end) {
			Dimension h = reader.ReadDimension();
			bool hidden = reader.ReadBool();
			RowFormat rowFormat = new RowFormat(h, hidden);
			sheet.RowFormats.ApplyFormat(start, end, rowFormat);
		}

		/// <summary>
		/// Reads the cell block written by WriteCell. The stored format index is looked up in
		/// formReader.FormatIndexMap, so a stored 3 selects FormatIndexMap[3]. The text and value
		/// formats arrive as deltas with every field present.
		/// </summary>
		public void ReadCell(IStreamReader<RawValue> reader, ICellPresentation cell, FormPresentationStreamReader formReader) {
			cell.TabOrder = reader.ReadInt();
			cell.PresentationGroupId = reader.ReadInt();
			cell.LockState = (CellPresentationLockState) reader.ReadInt();
			int formatIndex = reader.ReadInt();
			cell.SetCellFormatByIndex(formReader.FormatIndexMap[formatIndex]);
			// text format
			cell.ApplyTextFormat(ReadTextFormat(reader));
			// value format
			cell.ApplyValueFormat(ReadValueFormat(reader));
			cell.PresentationTypeHint = ReadPresentationTypeHint(reader);
			// populate list validation
			if (_sheetPresentationFmt < 10)
				reader.ReadInt(); // No longer used
			cell.BoundCellId = _uniformIdCache.ReadUniformIdFromStream(Reader);

			// Formatted text is the last part of every cell block.
			ReadFormattedText(reader, cell);
		}

		private static CellPresentationType ReadPresentationTypeHint(IStreamReader<RawValue> reader) {
			return (CellPresentationType) reader.ReadInt();
		}

		/// <summary>
		/// The span list comes first. The text string follows only when those spans left the cell
		/// with formatted text. This matches the writer, which writes a zero span count and no
		/// string for a cell that has none.
		/// </summary>
		private static void ReadFormattedText(IStreamReader<RawValue> reader, ICellPresentation cell) {
			reader.ReadSpans((r, start, end) => ReadTextFormat(cell, r, start, end));
			IFormattedText formattedText = cell.GetFormattedText(false);
			if (formattedText != null) 
				formattedText.Text = reader.ReadString();
		}

		private static void ReadTextFormat(ICellPresentation cell, IStreamReader<RawValue> reader, int start, int end) {
			// Notes: results in extraneous formatting, but allows for gradual migration
			TextFormatDelta delta = ReadTextFormat(reader);
			TextFormat format = delta.ToTextFormat();
			cell.GetFormattedText(true).Formatting.ApplyFormat(start, end, format);
		}

		private static ValueFormatDelta ReadValueFormat(IStreamReader<RawValue> reader) {
			// A type int followed by a format string, with both wrapped as present values in the
			// delta.
			ValueFormatType formatType = (ValueFormatType) reader.ReadInt();
			string format = reader.ReadString();
			return new ValueFormatDelta {
				Format = Optional.Create(format),
				ValueFormatType = Optional.Create(formatType)
			};
		}

		/// <summary>
		/// The eight fields are read in the writer's order: family, size, stretch, weight, three
		/// style flags and then color.
		/// </summary>
		private static TextFormatDelta ReadTextFormat(IStreamReader<RawValue> reader) {
			return new TextFormatDelta {
				Family = Optional.Create(reader.ReadString()),
				Size = Optional.Create(reader.ReadDimension()),
				Stretch = Optional.Create(reader.ReadInt()),
				Weight = Optional.Create(reader.ReadInt()),
				Italic = Optional.Create(reader.ReadBool()),
				Underline = Optional.Create(reader.ReadBool()),
				Strikethrough = Optional.Create(reader.ReadBool()),
				TextColor = Optional.Create(ReadColor(reader)),
			};
		}

		private static Color ReadColor(IStreamReader<RawValue> reader) {
			// The writer stores Argb as a signed int, and the cast back to uint restores its bits,
			// so -1 becomes 0xFFFFFFFF.
			return Color.FromArgb((uint) reader.ReadInt());
		}

		public override string ReadKey() {
			return Reader.ReadString();
		}

		public override void ReadItem(ISheetPresentation sheet) {
			Read(sheet);
		}
	}
}

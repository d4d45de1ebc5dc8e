/*
 * Serialises a sheet presentation to a RawValue stream in the fixed order
 * SheetPresentationStreamReader expects, always stamping format 10. Write emits scalar properties,
 * row and column span formats, merged ranges, grid cells through SpreadsheetCellsWriter,
 * positioned cells, print areas, expandable sections, visibility bindings and graphics. Bindings
 * and graphics carry a leading count, while positioned cells end with a zero dimension instead.
 * Uniform ids go through the shared UniformIdCache. WriteCell is static and so takes that cache as
 * a parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core.Collections;
using Sollavo.Core.Collections.Serialization;
using Sollavo.Core.IO;
using Sollavo.Core.Layout;
using Sollavo.Core.UniformId;
using Sollavo.Core.Values;
using Sollavo.Runtime.Calculation.Formatting;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.Presentation.Serialization {
	public class SheetPresentationStreamWriter : ItemProviderStreamWriterBase<RawValue, string, ISheetPresentation>	{
		/// <summary>
		/// These bounds must stay equal to the numbers hard-coded in the reader's Read, which does
		/// not use these constants. CurrentSheetPresentationFmt must lie inside them.
		/// </summary>
		public const int MinReadableSheetPresentationFormat = 9;
		public const int MaxReadableSheetPresentationFormat = 10;
	    public const int CurrentSheetPresentationFmt = 10;
        readonly UniformIdCache _uniformIdCache;
        readonly IMatrixItemWriter<IMatrixCellPresentation> _cellStreamWriter;

		public SheetPresentationStreamWriter(IStreamWriter<RawValue> writer, UniformIdCache uniformIdCache) : base(writer)
		{
			_uniformIdCache = uniformIdCache;
			_cellStreamWriter = new SpreadsheetCellsWriter(writer, uniformIdCache);
		}

		// When adding new properties, use a format number to allow backward compatibility
		public void Write(ISheetPresentation sheet) {
			Writer.WriteDbgStart("SheetPresentation");
			// The reader reads this number back first and rejects anything outside 9..10.
			Writer.Write(CurrentSheetPresentationFmt);
			Writer.Write(sheet.Name);
			Writer.Write(sheet.Index);
			Writer.Write(sheet.Width);
			Writer.Write(sheet.Height);
			Writer.Write((int) sheet.TabOrder);
			// Row spans are written before column spans, and the reader relies on that order.
			Writer.Write(sheet.RowFormats, WriteRowFormat);
			Writer.Write(sheet.ColFormats, WriteColFormat);
			Writer.Write(sheet.MergedRanges);
			_cellStreamWriter.Write(sheet.SpreadsheetCells);
			WritePositionedCells(sheet.PositionedCells);
			Writer.Write(sheet.PrintAreas, WritePrintArea);
			Writer.Write(sheet.ExpandableSections, WriteExpandableSection);
			WriteRowColBindings(sheet.RowColBindings);
			WriteGraphics(sheet.Graphics);
			Writer.WriteDbgEnd();
        }

		private void WriteGraphics(IEnumerable<IGraphic> graphics) {
			// The sequence is materialised once, so the count written first matches the entries
			// that follow.
			List<IGraphic> list = graphics.ToList();
			Writer.Write(list.Count);
			foreach (IGraphic graphic in list) {
				// The type int always goes first. Line and Image then write a payload, and Text
				// writes nothing more.
				Writer.Write((int) graphic.GraphicType);
				switch (graphic.GraphicType) {
					case GraphicType.Text:
						break;
					case GraphicType.Line:
						WriteLineGraphic((ILineGraphic) graphic);
						break;
					case GraphicType.Image:
						WriteImageGraphic((IImageGraphic) graphic);
						break;
				}
			}
		}

		private void WriteLineGraphic(ILineGraphic line) {
			// The order here must match ReadLineGraphic: from X, from Y, to X, to Y, width and
			// color.
			Writer.Write(line.From.X);
			Writer.Write(line.From.Y);
			Writer.Write(line.To.X);
			Writer.Write(line.To.Y);
			Writer.Write(line.Width);
			WriteColor(Writer, line.Color);
		}

		private void WriteImageGraphic(IImageGraphic image) {
			Writer.Write(image.TopLeft.X);
			Writer.Write(image.TopLeft.Y);
			Writer.Write(image.Width);
			Writer.Write(image.Height);
			// The reader expects this value's object to be a byte array.
			Writer.Write(RawValue.Create(image.Source));
		}

		private void WriteRowColBindings(IEnumerable<RowColVisibilityBinding> bindings) {
			// Each binding is written as an axis int, an index and a uniform id through the cache.
			List<RowColVisibilityBinding> list = bindings.ToList();
			Writer.Write(list.Count);
			foreach (RowColVisibilityBinding binding in list) {
				Writer.Write((int) binding.Axis);
				Writer.Write(binding.Index);
				_uniformIdCache.WriteUniformIdToStream(Writer, binding.BindingPath);
			}
		}

		private void WriteExpandableSection(IStreamWriter<RawValue> writer, ISheetSection section) {
			// The reader uses this Id as the key to get the section from its item provider.
			writer.Write(section.Id);
			writer.Write((int) section.SectionType);
			writer.Write((int) section.Orientation);
			writer.Write(section.Start);
			writer.Write(section.Stride);
			writer.Write(section.MinVisibleRecords);
			writer.Write(section.MaxVisibleRecords);
			writer.Write(section.ActiveRecordName);
			_uniformIdCache.WriteUniformIdToStream(writer, section.BoundArray);
		}

		private static void WritePrintArea(IStreamWriter<RawValue> writer, ISheetPrintArea printArea) {
			writer.WriteDbgStart("PrintArea");
			writer.Write(printArea.Id);
			// Each field here has a matching read in ReadPrintArea, and the two must stay in the
			// same order.
			writer.Write(printArea.PrintArea);
			writer.Write(printArea.LeftMargin);
			writer.Write(printArea.RightMargin);
			writer.Write(printArea.TopMargin);
			writer.Write(printArea.BottomMargin);
			writer.Write(printArea.HeaderMargin);
			writer.Write(printArea.FooterMargin);
			writer.Write(printArea.PrintScale);
			writer.Write(printArea.PagesWide);
			writer.Write(printArea.PagesTall);
			writer.Write(printArea.FirstPageNumber);
			writer.Write(printArea.Header);
			writer.Write(printArea.Footer);
			writer.Write(printArea.PrintAreaLocal);
			writer.Write(printArea.PrintTitles);
			writer.Write(printArea.PrintTitlesLocal);
			writer.Write(printArea.Title);
			// Enums are written by name and parsed back with Enum.Parse, so renaming a member
			// makes older streams fail to read.
			string options = printArea.Options.ToString();
			writer.Write(options);
			string paperSize = printArea.PaperSize.ToString();
			writer.Write(paperSize);
			writer.WriteDbgEnd();
		}

		private void WritePositionedCells(IEnumerable<IPositionedCellPresentation> positionedCells) {
			// No count precedes these cells. Each one is written as width, height, top and left,
			// and the list ends with a zero dimension read as a width.
			foreach (IPositionedCellPresentation cell in positionedCells) {
				Writer.WriteDbgStart("PositionedCell");
				Writer.Write(cell.Position.Width);
				Writer.Write(cell.Position.Height);
				Writer.Write(cell.Position.Top);
				Writer.Write(cell.Position.Left);
				WriteCell(Writer, cell, _uniformIdCache);
				Writer.WriteDbgEnd();
			}
			// end of list
			Writer.Write(Dimension.Zero);
		}

		/// <summary>
		/// This cell block is shared by positioned cells, and its order must match the reader's
		/// ReadCell. CellFormat.Index is written raw, and the reader maps it through the form
		/// reader's FormatIndexMap. The format-9 placeholder int is not written, because the
		/// stamped format is 10.
		/// </summary>
		public static void WriteCell(IStreamWriter<RawValue> writer, ICellPresentation cell, UniformIdCache uniformidCache) {
			writer.Write(cell.TabOrder);
			writer.Write(cell.PresentationGroupId);
			writer.Write((int) cell.LockState);
			writer.Write(cell.CellFormat.Index);
			// text format
			WriteTextFormat(writer, cell.TextFormat);
			// value format
			WriteValueFormat(writer, cell.ValueFormat);
			WritePresentationTypeHint(writer, cell.PresentationTypeHint);
			// The bound cell id goes after the type hint and before the formatted text.
			uniformidCache.WriteUniformIdToStream(writer, cell.BoundCellId);
			WriteFormattedText(writer, cell.GetFormattedText(false));
		}

		private static void WritePresentationTypeHint(IStreamWriter<RawValue> writer, CellPresentationType presentationTypeHint) {
			writer.Write((int) presentationTypeHint);
		}

		private static void WriteFormattedText(IStreamWriter<RawValue> writer, IFormattedText formattedText) {
			if (formattedText == null) {
				// A zero here stands for no formatted text. The text string is skipped, and the
				// reader skips it too because the cell has no formatted text.
				writer.Write(0);
				return;
			}
			// An empty span list would write that zero too, so it is written as the default span
			// a new formatted text starts with, and the reader reads the text after it.
			writer.Write(formattedText.Formatting.SpanCount == 0 ? new Standard.FormattedText().Formatting : formattedText.Formatting, WriteTextFormat);
			writer.Write(formattedText.Text);
		}

		private static void WriteBoundCell(IStreamWriter<RawValue> writer, IUniformId boundCell) {
			writer.Write(boundCell);
		}

		private static void WriteValueFormat(IStreamWriter<RawValue> writer, ValueFormat valueFormat) {
			// The type int comes first, then the format string, matching ReadValueFormat.
			writer.Write((int) valueFormat.ValueFormatType);
			writer.Write(valueFormat.Format);
		}

		private static void WriteTextFormat(IStreamWriter<RawValue> writer, TextFormat textFormat) {
			// The eight fields are written in the order the reader's ReadTextFormat reads them
			// back.
			writer.Write(textFormat.Family);
			writer.Write(textFormat.Size);
			writer.Write(textFormat.Stretch);
			writer.Write(textFormat.Weight);
			writer.Write(textFormat.Italic);
			writer.Write(textFormat.Underline);
			writer.Write(textFormat.Strikethrough);
			WriteColor(writer, textFormat.TextColor);
		}

		private static void WriteColor(IStreamWriter<RawValue> writer, Color color) {
			// The reader casts this int back to uint.
			writer.Write((int) color.Argb);
		}

		private static void WriteColFormat(IStreamWriter<RawValue> writer, ColFormat colFormat) {
			// Each column span is written as a width followed by a hidden flag.
			writer.Write(colFormat.Width);
			writer.Write(colFormat.Hidden);
		}

		private static void WriteRowFormat(IStreamWriter<RawValue> writer, RowFormat rowFormat) {
			// Each row span is written as a height followed by a hidden flag.
			writer.Write(rowFormat.Height);
			writer.Write(rowFormat.Hidden);
		}

		public override void WriteKey(string key) {
			// The sheet key is written as a plain string, which the reader's ReadKey reads back.
			Writer.Write(key);
		}

		public override void WriteItem(ISheetPresentation item) {
			Write(item);
		}
	}
}

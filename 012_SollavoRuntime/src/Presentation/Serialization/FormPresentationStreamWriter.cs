/*
 * Serializes a form presentation to a RawValue stream in the order FormPresentationStreamReader
 * expects: format number, name, cell format table, uniform id table, watermarks, then sheets.
 * Every uniform id used by watermarks and sheets is gathered into one UniformIdCache, and its
 * table is written before either section, so later entries can refer to it. Optional colors are
 * written only when their style is not None, matching the reader's branches.
 */
using System.Collections.Generic;
using Sollavo.Core.Collections.Serialization;
using Sollavo.Core.IO;
using Sollavo.Core.UniformId;
using Sollavo.Core.Values;
using Sollavo.Runtime.Structure.Forms.Common;
using System.Linq;
using Sollavo.Core;

namespace Sollavo.Runtime.Presentation.Serialization
{
    public class FormPresentationStreamWriter
    {
        const int FormPresentationFmt1 = 8;
        public const int LatestFormPresentationFmt = 8;
        readonly IStreamWriter<RawValue> _writer;

        public FormPresentationStreamWriter(IStreamWriter<RawValue> writer)
        {
            _writer = writer;
        }

        public IStreamWriter<RawValue> Writer
        {
            get { return _writer; }
        }

        public void Write(IFormPresentation presentation)
        {
            Writer.WriteDbgStart("FormPresentation");
            Writer.Write(FormPresentationFmt1);
            Writer.Write(presentation.Name);

        	WriteFormatTable(presentation);

            // Unlike Formset serialization or sheets in a form, the bindings are always strings.
            var uniformIdCache = new UniformIdCache();
            // The sheet writer is created before the cache is filled, but it is given the same
            // cache object that BuildUniformIdCache fills next.
            var sheetWriter = new SheetPresentationStreamWriter(Writer, uniformIdCache);

            BuildUniformIdCache(uniformIdCache, presentation);

            // The table can only be written after all ids are collected, and it must come before
            // any watermark or sheet id is written.
            uniformIdCache.WriteTableToStreamAndReindex(_writer);

            // Watermarks
            WriteWatermarks(presentation, uniformIdCache);



            sheetWriter.Write(presentation.Sheets);
            Writer.WriteDbgEnd();
        }

        void BuildUniformIdCache(UniformIdCache uniformIdCache, IFormPresentation presentation)
        {
            BuildUniformIdCache(uniformIdCache, presentation.Watermarks.Select(w => w.BoundItem));
            foreach (var sheet in presentation.Sheets.Items)
            {
                BuildUniformIdCache(uniformIdCache, sheet);
            }
        }

        void BuildUniformIdCache(UniformIdCache uniformIdCache, ISheetPresentation sheet)
        {
            BuildUniformIdCache(uniformIdCache, sheet.AllCells.Select(c => c.BoundCellId));
            BuildUniformIdCache(uniformIdCache, sheet.ExpandableSections.Items.Select(s => s.BoundArray));
            BuildUniformIdCache(uniformIdCache, sheet.RowColBindings.Select(b => b.BindingPath));
        }

        static void BuildUniformIdCache(UniformIdCache uniformIdCache, IEnumerable<IUniformId> ids)
        {
            // Null ids are skipped, so cells, sections or bindings with no binding add nothing.
            ids.WhereNotNull().ForEach(id => uniformIdCache.Add(id));
        }

        void WriteFormatTable(IFormPresentation presentation)
        {
        	// Formats are written by index starting at 0, and the reader uses each position to
        	// build its FormatIndexMap.
        	int cellFormatCount = presentation.CellFormatCount;
        	Writer.Write(cellFormatCount);
			for (int i = 0; i < cellFormatCount; ++i)
			{
				var cellFormat = presentation.GetCellFormatByIndex(i);
				WriteCellFormat(Writer, cellFormat);
			}
        }

    	static void WriteCellFormat(IStreamWriter<RawValue> writer, ICellFormat cellFormat)
    	{
			writer.Write((int)cellFormat.HorizontalAlignment);
			writer.Write((int)cellFormat.VerticalAlignment);
			writer.Write(cellFormat.WordWrap);
			writer.Write(cellFormat.OcrAlignment);
			// A None pattern is written without colors; the reader then fills in the default
			// colors.
			if (cellFormat.PatternStyle == CellPatternStyle.None)
			{
				writer.Write((int)CellPatternStyle.None);
			}
			else
			{
				writer.Write((int)cellFormat.PatternStyle);
				WriteColor(writer, cellFormat.PatternForegroundColor);
				WriteColor(writer, cellFormat.PatternBackgroundColor);
			}

			// Writes the 4 borders: left, right, top, bottom
			WriteBorder(writer, cellFormat.LeftBorder);
			WriteBorder(writer, cellFormat.RightBorder);
			WriteBorder(writer, cellFormat.TopBorder);
			WriteBorder(writer, cellFormat.BottomBorder);
		}

		static void WriteBorder(IStreamWriter<RawValue> writer, ICellBorder border)
		{
			writer.Write((int)border.Style);
			// The color is left out for a None border, and the reader does not read one in that
			// case.
			if (border.Style != CellBorderStyle.None)
			{
					WriteColor(writer, border.Color);
			}
		}

    	static void WriteColor(IStreamWriter<RawValue> writer, Color color)
    	{
    		// The ARGB value travels as an int; for example, 0xFF000000 is stored as -16777216 and
    		// restored by the reader's uint cast.
    		writer.Write((int)color.Argb);
    	}

    	void WriteWatermarks(IFormPresentation presentation, UniformIdCache uniformIdCache)
    	{
			// Listing the watermarks once keeps the written count equal to the number of entries
			// written after it.
			var watermarks = presentation.Watermarks.ToList();

    		Writer.WriteDbgStart("Watermarks");
			Writer.Write(watermarks.Count);
    		foreach (var wm in watermarks)
    		{
    			uniformIdCache.WriteUniformIdToStream(Writer, wm.BoundItem);
    			Writer.WriteTextFormat(wm.TextFormat);
    		}
    		Writer.WriteDbgEnd();
    	}
    }
}

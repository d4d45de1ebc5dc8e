/*
 * Rebuilds a form presentation from a RawValue stream in the order FormPresentationStreamWriter
 * writes it: format number, name, cell format table, uniform id table, watermark bindings, then
 * sheets. Read fills FormatIndexMap while loading formats, so later readers can translate stream
 * format indices into the presentation's own. The uniform id table has to be loaded before any
 * watermark or sheet reads an id from it. Colors appear in the stream only when their style is not
 * None, so the reader checks each style before reading further.
 */
using System.Collections.Generic;
using System.IO;
using Sollavo.Core.Collections.Serialization;
using Sollavo.Core.IO;
using Sollavo.Core.UniformId;
using Sollavo.Core.Values;
using Sollavo.Runtime.Presentation.Standard;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.Presentation.Serialization
{
    public class FormPresentationStreamReader
    {
        readonly IStreamReader<RawValue> _reader;
        int _formPresentationFmt;
        int[] _formatIndexMap;

        public FormPresentationStreamReader(IStreamReader<RawValue> reader)
        {
            _ = FormsetUniformIdAxis.Formset;

            _reader = reader;
        }

        public IStreamReader<RawValue> Reader
        {
            get { return _reader; }
        }

        /// <summary>
        /// Map of original cell format index to internal cell format index.
        /// The index is the offset in the format table. A cell can reference
        /// a cell format in another sheet so this index map belongs at the
        /// form level, not the sheet level.
        /// </summary>
        public int[] FormatIndexMap
        {
            get { return _formatIndexMap; }
        }

        public void Read(IFormPresentation presentation)
        {
            _formPresentationFmt = Reader.ReadInt();
            // Only the one current format number is accepted; any other value stops the read with
            // FileFormatException before anything is set on the presentation.
            if (_formPresentationFmt != FormPresentationStreamWriter.LatestFormPresentationFmt)
            {
                throw new FileFormatException("Corrupt or obsolete FormPresentationFormat (need to reconvert forms?)");
            }

            presentation.Name = Reader.ReadString();

            // Read cell format table. The converted format table is written directly.
            ReadFormatTable(presentation);

            // Uniform ID's strings.
            var uniformIdReader = new UniformIdCache();
            uniformIdReader.ReadTableFromStream(Reader);

            // Reads sheet presentation stream, optionally using supplied uniform IDs collection
            // when sheet uniform Id's are not strings.
            var sheetReader = new SheetPresentationStreamReader(this, Reader, uniformIdReader);

            // Watermarks come before the sheets in the stream, so they are read here even though
            // the sheet reader already exists; that reader is handed this object, through which
            // the already filled FormatIndexMap is reachable.
            ReadWatermarkBindings(presentation, uniformIdReader);


            sheetReader.Read(presentation.Sheets);
        }

        void ReadFormatTable(IFormPresentation presentation)
        {
            var scratchFormat = new MutableCellFormat();

            int formatCount = Reader.ReadInt();
            // Entry i of the map holds the presentation's index for the i-th format in the stream.
            _formatIndexMap = new int[formatCount];

            
            for (int fmtNum = 0; fmtNum < formatCount; ++fmtNum)
            {
                // The same scratch object is refilled for every entry; the format returned by
                // AddUniqueCellFormat, not the scratch, supplies the index, and if it returns an
                // existing format, several stream entries share one index.
                var readFormat = ReadCellFormat(Reader, scratchFormat);
                var resultFormat = presentation.AddUniqueCellFormat(readFormat);
                FormatIndexMap[fmtNum] = resultFormat.Index;
            }
        }

        static ICellFormat ReadCellFormat(IStreamReader<RawValue> reader, MutableCellFormat scratchFormat)
        {
            scratchFormat.HorizontalAlignment = (HorizontalAlignment)reader.ReadInt();
            scratchFormat.VerticalAlignment = (System.Windows.VerticalAlignment)reader.ReadInt();
            scratchFormat.WordWrap = reader.ReadBool();
            scratchFormat.OcrAlignment = reader.ReadBool();
            scratchFormat.PatternStyle = (CellPatternStyle)reader.ReadInt();

            var patternStyle = scratchFormat.PatternStyle;

            // Pattern colors follow only for a non-None style; otherwise defaults are filled in so
            // the previous entry's colors are not left in the reused scratch format.
            if (patternStyle != CellPatternStyle.None)
            {
                scratchFormat.PatternForegroundColor = ReadColor(reader);
                scratchFormat.PatternBackgroundColor = ReadColor(reader);
            }
            else
            {
                scratchFormat.PatternForegroundColor = CellFormat.DefaultForegroundColor;
                scratchFormat.PatternBackgroundColor = CellFormat.DefaultBackgroundColor;
            }

            scratchFormat.LeftBorder = ReadCellBorder(reader);
            scratchFormat.RightBorder = ReadCellBorder(reader);
            scratchFormat.TopBorder = ReadCellBorder(reader);
            scratchFormat.BottomBorder = ReadCellBorder(reader);

            return scratchFormat;
        }

        static ICellBorder ReadCellBorder(IStreamReader<RawValue> reader)
        {
            CellBorderStyle style = (CellBorderStyle)reader.ReadInt();
            // A None border has no color in the stream, so black is used instead of reading a
            // color that is not there.
            if (style == CellBorderStyle.None)
            {
                return CellBorders.Create(style, Color.Black);
            }

            var color = ReadColor(reader);
            return CellBorders.Create(style, color);
        }

        static Color ReadColor(IStreamReader<RawValue> reader)
        {
            // Undoes the writer's int cast: a stored -1, for example, comes back as 0xFFFFFFFF.
            uint argb = (uint)reader.ReadInt();
            return Color.FromArgb(argb);
        }

        void ReadWatermarkBindings(IFormPresentation presentation, UniformIdCache uniformIdCache)
        {
            // A count is followed by that many pairs of uniform id and text format.
            int count = Reader.ReadInt();

            var watermarks = new List<WatermarkPresentation>();

            for (int n = 0; n < count; ++n)
            {
                var boundItem = uniformIdCache.ReadUniformIdFromStream(Reader);
                var textFormat = Reader.ReadTextFormat().ToTextFormat();
                watermarks.Add(new WatermarkPresentation { BoundItem = boundItem, TextFormat = textFormat });
            }

            presentation.AddWatermarks(watermarks);
        }
    }
}

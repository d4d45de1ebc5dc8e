/*
 * Flattens a form presentation into a FormPresentationRecord in which shared objects are stored
 * once in tables and referred to by integer indices. Convert first walks every watermark, drop
 * table, sheet and cell and registers their uniform ids and formats in builder fields, so the id
 * table can be written before any record asks for an index. It then builds each record, and the
 * builders hand back indices for the formats, borders, format tuples and formatted texts they
 * hold. The builders are instance fields shared by all methods, and the order of steps in Convert
 * decides which entries each table holds when it is turned into an array.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Sollavo.Core;
using Sollavo.Core.Collections;
using Sollavo.Core.Collections.Spans;
using Sollavo.Core.IO;
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Calculation.Formatting;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Data.Serialization;

namespace Sollavo.Runtime.Presentation.Records
{
    /// <summary>
    /// Turns one IFormPresentation into a FormPresentationRecord. All tables live in the fields
    /// declared at the end of the class, and only the formatted-text builder is cleared along the
    /// way, once per sheet.
    /// </summary>
    public class FormPresentationRecordConverter : IFormPresentationRecordConverter
    {
        public FormPresentationRecord Convert(IFormPresentation presentation)
        {
            // Collection has to come first: the uniform id table is written once, right below, and
            // the record builders later look up indices in it.
            CollectData(presentation);

            var result = new FormPresentationRecord
                             {
                                 Name = presentation.Name
                             };

            // Serializes the cached id table into a byte array on the record. Every
            // GetIndexForUniformId call in this class runs after this point, against the table
            // that was just written.
            using (var ms = new MemoryStream())
            {
                _idCache.WriteTableToStreamAndReindex(new PackedBinaryStreamWriter(ms));
                // Rewinds the stream so that its bytes are taken from the start.
                ms.Position = 0;
                result.UniformIds = ms.GetBytes();
            }

            // Adds the four borders of every cell format collected so far. The default cell format
            // is added on the next line, after this loop, so its borders enter the border table
            // only later, when CreateCellFormat runs for it during the CellFormats conversion.
            ProcessCellFormats();

            result.DefaultCellFormat = _cellFormats.Add(presentation.DefaultCellFormat);
            result.DefaultValueFormat = _valueFormats.Add(presentation.DefaultValueFormat);
            result.DefaultTextFormat = _textFormats.Add(presentation.DefaultTextFormat);
            result.DefaultRowHeight = presentation.DefaultRowFormat.Height;
            result.DefaultColWidth = presentation.DefaultColFormat.Width;
            result.Watermarks = presentation.Watermarks.Select(CreateWatermarkRecord).ToArray();
            result.DropTables = presentation.DropTables.Select(CreateDropTableRecord).ToArray();
            result.TextFormats = _textFormats.ToArray(CreateTextFormatRecord);
            result.ValueFormats = _valueFormats.ToArray(CreateValueFormat);
            // Must come before Borders: CreateCellFormat calls _borders.Add for each border, and
            // those entries have to be present when the border array is built on the next line.
            result.CellFormats = _cellFormats.ToArray(CreateCellFormat);
            result.Borders = _borders.ToArray(CreateCellBorderRecord);
            // Sheets are converted in the order CollectData added them. Converting the cells fills
            // _formatTuples, which is why FormatTuples is read only after this line.
            result.Sheets = _sheets.Select(CreateSheetPresentation).ToArray();
            result.FormatTuples = _formatTuples.ToArray();
            return result;
        }
        
        /// <summary>
        /// Registers the text formats of the watermarks and the bound ids of the watermarks and
        /// drop tables, then walks the sheets. Null bound items are dropped before they reach the
        /// cache.
        /// </summary>
        private void CollectData(IFormPresentation presentation)
        {
            presentation.Watermarks.ForEach(wmp => _textFormats.Add(wmp.TextFormat));
            AddUniformIdsToCache(presentation.Watermarks.Select(w => w.BoundItem));
            AddUniformIdsToCache(presentation.DropTables.Select(d => d.BoundItem));
            CollectData(presentation.Sheets);
        }

        /// <summary>
        /// Skips null ids, so an unbound item adds nothing to the cache.
        /// </summary>
        private void AddUniformIdsToCache(IEnumerable<IUniformId> ids)
        {
            ids.WhereNotNull().ForEach(id => _idCache.Add(id));
        }

        /// <summary>
        /// For each sheet, caches the ids of bound cells, expandable-section arrays and row/column
        /// binding paths. It records the sheet for later conversion and gathers every cell's cell,
        /// value and text formats, including the text formats used inside the cell's formatted-text
        /// spans.
        /// </summary>
        private void CollectData(IItemProvider<string, ISheetPresentation> sheets)
        {
            foreach (var sp in sheets.Items)
            {
                AddUniformIdsToCache(sp.AllCells.Select(c => c.BoundCellId));
                AddUniformIdsToCache(sp.ExpandableSections.Items.Select(s => s.BoundArray));
                AddUniformIdsToCache(sp.RowColBindings.Select(b => b.BindingPath));

                _sheets.Add(sp);
                // Visits every cell, merged or not. That is more cells than
                // CreateSpreadsheetCellsRecord later turns into records, but it gathers all of
                // their formats.
                foreach (var cp in sp.SpreadsheetCells.Items)
                {
                    _cellFormats.Add(cp.CellFormat);
                    _valueFormats.Add(cp.ValueFormat);
                    _textFormats.Add(cp.TextFormat);
                    // The span formats gathered here are the ones CreateFormatSpans looks up again
                    // when the sheet is converted.
                    var ft = cp.GetFormattedText(false);
                    if (ft != null)
                    {
                        var spans = ft.Formatting.Spans;
                        spans.ForEach(tvs => _textFormats.Add(tvs.Value));
                    }
                }
            }
        }

        /// <summary>
        /// Fills the border table from every collected cell format in the order left, right, top,
        /// bottom, so the borders of the first cell format come first in the table.
        /// </summary>
        private void ProcessCellFormats()
        {
            foreach (var cf in _cellFormats.Items)
            {
                _borders.Add(cf.LeftBorder);
                _borders.Add(cf.RightBorder);
                _borders.Add(cf.TopBorder);
                _borders.Add(cf.BottomBorder);
            }
        }
        
        /// <summary>
        /// Maps a missing binding to -1; any other id is looked up in the written id table.
        /// </summary>
        private int GetBindingId(IUniformId id)
        {
            return id == null ? -1 : _idCache.GetIndexForUniformId(id);
        }
        /// <summary>
        /// Looks the bound item up directly, without the null-to-minus-one mapping that
        /// GetBindingId applies. The text format index comes from the same builder that CollectData
        /// filled from the watermarks.
        /// </summary>
        private WatermarkRecord CreateWatermarkRecord(WatermarkPresentation wm)
        {
            return new WatermarkRecord
                       {
                           BindingId = _idCache.GetIndexForUniformId(wm.BoundItem),
                           TextFormat = _textFormats.Add(wm.TextFormat)
                       };
        }

        /// <summary>
        /// Builds a barcode record from its binding and, when present, its formatted barcode. The
        /// symbology enum is stored as its integer value.
        /// </summary>
        private BarcodeRecord CreateBarcodeRecord(BarcodePresentation bc)
        {
            var res = new BarcodeRecord
                          {
                              BindingId = _idCache.GetIndexForUniformId(bc.BoundItem)
                          };
            // Without a formatted barcode, Format, Code and DisplayCode keep their default values.
            if (bc.FormattedBarcode != null)
            {
                res.Format = (int)bc.FormattedBarcode.Symbology;
                res.Code = bc.FormattedBarcode.Code;
                res.DisplayCode = bc.FormattedBarcode.DisplayCode;
            }
            return res;
        }

        /// <summary>
        /// Copies the drop table settings and joins its display columns with colons, so the entries
        /// A, B and C become "A:B:C".
        /// </summary>
        private DropTableRecord CreateDropTableRecord(DropTable dt)
        {
            return new DropTableRecord
            {
                BindingId = _idCache.GetIndexForUniformId(dt.BoundItem),
                IncludeBlank = dt.IncludeBlank,
                LimitToList = dt.LimitToList,
                Destination = dt.Destination,
                Source = dt.Source,
                DropTableType = dt.DropTableType,
                EditOnly = dt.EditOnly,
                MappingRange = dt.MappingRange,
                ReturnColumn = dt.ReturnColumn,
                DisplayColumns = String.Join(":", dt.DisplayColumns)
            };
        }

        /// <summary>
        /// Builds the record for one sheet. Formatted-text ids are indices into this sheet's own
        /// FormattedText array, because the builder is cleared on entry and read back into the
        /// record.
        /// </summary>
        private SheetPresentationRecord CreateSheetPresentation(ISheetPresentation presentation)
        {
            // Clearing here restarts formatted-text ids at the first slot for each sheet, so id
            // values from different sheets must not be compared.
            _formattedText.Clear();
            var record = new SheetPresentationRecord
                       {
                           Name = presentation.Name,
                           SheetLimit = presentation.SheetLimit,
                           Index = presentation.Index,
                           Height = presentation.Height,
                           Width = presentation.Width,
                           TabOrder = presentation.TabOrder,
                           PrintAreas = presentation.PrintAreas.Items.Select(CreateSheetPrintAreaRecord).ToArray(),
                           RowFormatSpans = presentation.RowFormats.Spans.Select(CreateRowFormatRecord).ToArray(),
                           ColFormatSpans = presentation.ColFormats.Spans.Select(CreateColFormatRecord).ToArray(),
                           RowColVisibility = presentation.RowColBindings.Select(CreateRowColVisibilityRecord).ToArray(),
                           ExpandableSections = presentation.ExpandableSections.Items.Select(CreateSheetSectionRecord).ToArray(),
                           MergedRanges = presentation.MergedRanges.ToArray(),
                           SpreadsheetCells = CreateSpreadsheetCellsRecord(presentation.SpreadsheetCells),
                           FormattedText = _formattedText.ToArray(),
                           Lines = presentation.Graphics.OfType<ILineGraphic>().Select(CreateLineGraphicRecord).ToArray(),
                           Images = presentation.Graphics.OfType<IImageGraphic>().Select(CreateImageGraphicRecord).ToArray(),
                       };
            if (presentation.Graphics.OfType<ITextGraphic>().Any())
            {
                Console.WriteLine("TextGraphic found");
            }
            return record;
        }

        /// <summary>
        /// Copies an image graphic, including its source data, into a record.
        /// </summary>
        private static ImageGraphicRecord CreateImageGraphicRecord(IImageGraphic graphic)
        {
            return new ImageGraphicRecord
                       {
                           Id = graphic.Id,
                           TopLeft = graphic.TopLeft,
                           Width = graphic.Width,
                           Height = graphic.Height,
                           Data = graphic.Source
                       };
        }


        /// <summary>
        /// Copies a line graphic's end points, width and color into a record.
        /// </summary>
        private static LineGraphicRecord CreateLineGraphicRecord(ILineGraphic graphic)
        {
            return new LineGraphicRecord
                       {
                           Id = graphic.Id,
                           From = graphic.From,
                           To = graphic.To,
                           Width = graphic.Width,
                           Color = graphic.Color
                       };
        }

        /// <summary>
        /// Copies an expandable section. A section with no bound array gets -1 through
        /// GetBindingId.
        /// </summary>
        private SheetSectionRecord CreateSheetSectionRecord(ISheetSection section)
        {
            return new SheetSectionRecord
                       {
                           Id = section.Id,
                           ActiveRecordName = section.ActiveRecordName,
                           BoundArray = GetBindingId(section.BoundArray),
                           MaxVisibleRecords = section.MaxVisibleRecords,
                           MinVisibleRecords = section.MinVisibleRecords, 
                           Orientation = section.Orientation,
                           SectionType = section.SectionType, 
                           Start = section.Start, 
                           Stride = section.Stride
                       };
        }

        /// <summary>
        /// Records which row or column index a binding path controls. A null path becomes -1.
        /// </summary>
        private RowColVisibilityRecord CreateRowColVisibilityRecord(RowColVisibilityBinding binding)
        {
            return new RowColVisibilityRecord
                       {
                           Axis = binding.Axis,
                           Index = binding.Index,
                           Binding = GetBindingId(binding.BindingPath)
                       };
        }

        /// <summary>
        /// One record per span of equal row formats, keeping the span's start and end rather than
        /// one entry per row.
        /// </summary>
        private static RowFormatRecord CreateRowFormatRecord(IValueSpan<RowFormat> span)
        {
            return new RowFormatRecord
                       {
                           Start = span.Start,
                           End = span.End,
                           Hidden = span.Value.Hidden,
                           Height = span.Value.Height
                       };
        }

        /// <summary>
        /// Column counterpart of CreateRowFormatRecord, storing width instead of height.
        /// </summary>
        private static ColFormatRecord CreateColFormatRecord(IValueSpan<ColFormat> span)
        {
            return new ColFormatRecord
                       {
                           Start = span.Start,
                           End = span.End,
                           Hidden = span.Value.Hidden,
                           Width = span.Value.Width
                       };
        }

        /// <summary>
        /// Emits records only for unmerged cells and for the head cell of each merged range. For
        /// example, a 2x2 merged block yields one record, from its head, and that record carries
        /// the MergedRange.
        /// </summary>
        private MatrixCellPresentationRecord[] CreateSpreadsheetCellsRecord(IMatrix<IMatrixCellPresentation> spreadsheetCells)
        {
            // An empty matrix returns an empty array, not null.
            if (!spreadsheetCells.Items.Any())
                return new MatrixCellPresentationRecord[0];
            var cells = from cellWithPos in spreadsheetCells.ItemsWithPosition() 
                        where !cellWithPos.Item.IsMerged || cellWithPos.Item.IsMergedHead
                        select cellWithPos;
                    
            var res = from cwp in cells
                      select CreateMatrixCellPresentationRecord(cwp.Item);

            return res.ToArray();
        }

        /// <summary>
        /// Looks up the cell's three format indices, turns them into a single format tuple index,
        /// and then builds the cell record. Two cells with the same three indices end up with the
        /// same FormatTuple value, because the tuple builder uses the comparer below.
        /// </summary>
        private MatrixCellPresentationRecord CreateMatrixCellPresentationRecord(IMatrixCellPresentation item)
        {
            int cellFormatId = _cellFormats.Add(item.CellFormat);
            int textFormatId = _textFormats.Add(item.TextFormat);
            int valueFormatId = _valueFormats.Add(item.ValueFormat);
            var formatIdsTupleRecord = new FormatTupleRecord
                                           {
                                               CellFormat = cellFormatId,
                                               ValueFormat = valueFormatId,
                                               TextFormat = textFormatId
                                           };
            // Equality here is decided by FormatTupleRecordEqualityComparer, which compares the
            // three indices by value.
            int formatTupleId = _formatTuples.Add(formatIdsTupleRecord);

            return new MatrixCellPresentationRecord
                       {
                           PresentationTypeHint = item.PresentationTypeHint,
                           TabOrder = item.TabOrder,
                           PresentationGroupId = item.PresentationGroupId,
                           FormatTuple = formatTupleId,
                           BindingId = GetBindingId(item.BoundCellId),
                           LockState = item.LockState,
                           CellPosition = item.CellPosition,
                           IsMerged = item.IsMerged,
                           IsMergedHead = item.IsMergedHead,
                           MergedRange = item.MergedRange,
                           FormattedTextId = CreateFormattedText(item.GetFormattedText(false))
                       };

        }

        /// <summary>
        /// Two tuples are equal when all three of their format indices match.
        /// </summary>
        class FormatTupleRecordEqualityComparer : IEqualityComparer<FormatTupleRecord>
        {
            public bool Equals(FormatTupleRecord x, FormatTupleRecord y)
            {
                return x.CellFormat == y.CellFormat &&
                       x.TextFormat == y.TextFormat &&
                       x.ValueFormat == y.ValueFormat;
            }

            /// <summary>
            /// Combines the three indices with the multiplier 397. With the ints 1, 2 and 3, whose
            /// hash is the value itself: 1*397 = 397, and 397^2 = 399; then 399*397 = 158403, and
            /// 158403^3 = 158400.
            /// </summary>
            public int GetHashCode(FormatTupleRecord obj)
            {
                int hashCode = obj.CellFormat.GetHashCode();
                hashCode = (hashCode * 397) ^ obj.TextFormat.GetHashCode();
                hashCode = (hashCode * 397) ^ obj.ValueFormat.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// Two formatted texts match when their text, their format actions and their format spans
        /// are all equal, the last two compared element by element in order.
        /// </summary>
        class FormattedTextRecordEqualityComparer : IEqualityComparer<FormattedTextRecord>
        {
            public bool Equals(FormattedTextRecord x, FormattedTextRecord y)
            {
                if (!x.Text.Equals(y.Text))
                    return false;
                if (!PrivateEquals(x.FormattingActions, y.FormattingActions))
                    return false;
                if (!PrivateEquals(x.Formatting, y.Formatting))
                    return false;
                return true;
            }

            /// <summary>
            /// Hashes only the text. Texts that are equal but formatted differently share a hash
            /// code, and Equals then tells them apart.
            /// </summary>
            public int GetHashCode(FormattedTextRecord obj)
            {
                return obj.Text.GetHashCode();
            }

            /// <summary>
            /// Order matters here: the same actions in a different order do not count as equal.
            /// </summary>
            private static bool PrivateEquals(FormatActionRecord[] x, FormatActionRecord[] y)
            {
                if (x.Length != y.Length)
                    return false;
                for (int i = 0; i < x.Length; i++)
                {
                    if (x[i].Index != y[i].Index)
                        return false;
                    if (!x[i].Action.Equals(y[i].Action))
                        return false;
                }
                return true;
            }

            /// <summary>
            /// Spans are compared by start, end and text format index. Two spans that cover the
            /// same range but use different text formats are not equal.
            /// </summary>
            private static bool PrivateEquals(TextFormatSpanRecord[] x, TextFormatSpanRecord[] y)
            {
                if (x.Length != y.Length)
                    return false;
                for (int i = 0; i < x.Length; i++)
                {
                    if (x[i].Start != y[i].Start)
                        return false;
                    if (x[i].End != y[i].End)
                        return false;
                    if (x[i].TextFormat != y[i].TextFormat)
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Returns -1 for a cell without formatted text. Otherwise it returns the index into the
        /// current sheet's formatted-text table, where matching texts share one entry.
        /// </summary>
        private int CreateFormattedText(IFormattedText formattedText)
        {
            if (formattedText == null)
                return -1;
            var ftr = new FormattedTextRecord
                          {
                              Text = formattedText.Text, 
                              FormattingActions = CreateFormatActions(formattedText.FormattingActions), 
                              Formatting = CreateFormatSpans(formattedText.Formatting.Spans)
                          };
            
            return _formattedText.Add(ftr);
        }

        /// <summary>
        /// A null or empty action list gives an empty array, so records never hold a null action
        /// array.
        /// </summary>
        private static FormatActionRecord[] CreateFormatActions(IEnumerable<FormatAction> actions)
        {
            if (actions == null || !actions.Any())
                return new FormatActionRecord[0];
            var res = new List<FormatActionRecord>();
            foreach (var action in actions)
            {
                res.Add(new FormatActionRecord
                            {
                                Index = action.Index, 
                                Action = action.Action
                            });
            }
            return res.ToArray();
        }

        /// <summary>
        /// Copies each span's range and replaces its TextFormat with its index in _textFormats. A
        /// null or empty sequence yields an empty array.
        /// </summary>
        private TextFormatSpanRecord[] CreateFormatSpans(IEnumerable<IValueSpan<TextFormat>> spans)
        {
            if (spans == null || !spans.Any())
                return new TextFormatSpanRecord[0];
            var res = new List<TextFormatSpanRecord>();
            foreach (var span in spans)
            {
                res.Add(new TextFormatSpanRecord
                            {
                                Start = span.Start,
                                End = span.End,
                                TextFormat = _textFormats.Add(span.Value)
                            });
            }
            return res.ToArray();
        }

        /// <summary>
        /// Copies the print area settings (margins, scaling, paper, titles, header and footer)
        /// field by field.
        /// </summary>
        private static SheetPrintAreaRecord CreateSheetPrintAreaRecord(ISheetPrintArea spa)
        {
            return new SheetPrintAreaRecord
                       {
                           Id = spa.Id,
                           PrintArea = spa.PrintArea,
                           LeftMargin = spa.LeftMargin,
                           RightMargin = spa.RightMargin,
                           TopMargin = spa.TopMargin,
                           BottomMargin = spa.BottomMargin,
                           HeaderMargin = spa.HeaderMargin,
                           FooterMargin = spa.FooterMargin,
                           Options = spa.Options,
                           Title = spa.Title,
                           PrintScale = spa.PrintScale,
                           PagesWide = spa.PagesWide,
                           PagesTall = spa.PagesTall,
                           PaperSize = spa.PaperSize,
                           FirstPageNumber = spa.FirstPageNumber,
                           Header = spa.Header,
                           Footer = spa.Footer,
                           PrintAreaLocal = spa.PrintAreaLocal,
                           PrintTitles = spa.PrintTitles,
                           PrintTitlesLocal = spa.PrintTitlesLocal
                       };
        }

        /// <summary>
        /// A border record keeps only color and style.
        /// </summary>
        private static CellBorderRecord CreateCellBorderRecord(ICellBorder arg)
        {
            return CellBorderRecord.Create(arg.Color, arg.Style);
        }

        /// <summary>
        /// Called while the cell format table is turned into an array. Its four _borders.Add calls
        /// return each border's index and add any border not yet in the table.
        /// </summary>
        private CellFormatRecord CreateCellFormat(ICellFormat arg)
        {
            return new CellFormatRecord
                       {
                           HorizontalAlignment = arg.HorizontalAlignment,
                           VerticalAlignment = arg.VerticalAlignment,
                           WordWrap = arg.WordWrap,
                           OcrAlignment = arg.OcrAlignment,
                           PatternBackgroundColor = arg.PatternBackgroundColor,
                           PatternForegroundColor = arg.PatternForegroundColor,
                           PatternStyle = arg.PatternStyle,
                           LeftBorderId = _borders.Add(arg.LeftBorder),
                           RightBorderId = _borders.Add(arg.RightBorder),
                           TopBorderId = _borders.Add(arg.TopBorder),
                           BottomBorderId = _borders.Add(arg.BottomBorder),
                       };
        }

        /// <summary>
        /// Keeps only the value format's type and format.
        /// </summary>
        private static ValueFormatRecord CreateValueFormat(ValueFormat arg)
        {
            return new ValueFormatRecord 
                       {
                           ValueFormatType = arg.ValueFormatType,
                           Format = arg.Format
                       };
        }

        /// <summary>
        /// Copies the font properties of a text format into a record.
        /// </summary>
        private static TextFormatRecord CreateTextFormatRecord(TextFormat tf)
        {
            return new TextFormatRecord
                       {
                           Family = tf.Family,
                           Italic = tf.Italic,
                           Size = tf.Size,
                           Stretch = tf.Stretch,
                           Strikethrough = tf.Strikethrough,
                           TextColor = tf.TextColor,
                           Underline = tf.Underline,
                           Weight = tf.Weight
                       };
        }

        /// <summary>
        /// The format and border builders hold each item once and return its index on Add. Record
        /// fields store these indices in place of the objects.
        /// </summary>
        private readonly IndexedArrayBuilder<ICellBorder> _borders = new IndexedArrayBuilder<ICellBorder>();
        private readonly IndexedArrayBuilder<ICellFormat> _cellFormats = new IndexedArrayBuilder<ICellFormat>();
        /// <summary>
        /// Given a comparer so that tuples built separately for different cells are matched by
        /// their three indices.
        /// </summary>
        private readonly IndexedArrayBuilder<FormatTupleRecord> _formatTuples = new IndexedArrayBuilder<FormatTupleRecord>(new FormatTupleRecordEqualityComparer());
        /// <summary>
        /// Given a comparer so that identical formatted texts on the same sheet share one id. The
        /// builder is cleared at the start of each sheet.
        /// </summary>
        private readonly IndexedArrayBuilder<FormattedTextRecord> _formattedText = new IndexedArrayBuilder<FormattedTextRecord>(new FormattedTextRecordEqualityComparer());
        /// <summary>
        /// Collects every bound uniform id during CollectData. Once it has been written into the
        /// record, it answers the index lookups made by the record builders.
        /// </summary>
        private readonly UniformIdCache _idCache = new UniformIdCache();
        /// <summary>
        /// Sheets in the order CollectData visited them, which is also the order of result.Sheets.
        /// </summary>
        private readonly IList<ISheetPresentation> _sheets = new List<ISheetPresentation>();
        private readonly IndexedArrayBuilder<TextFormat> _textFormats = new IndexedArrayBuilder<TextFormat>();
        private readonly IndexedArrayBuilder<ValueFormat> _valueFormats = new IndexedArrayBuilder<ValueFormat>();
    }
}

/*
 * Lays out a sheet whose template contains expandable sections: blocks of rows or columns repeated
 * once for each record of a bound array. It reports the resulting row heights and column widths to
 * the matrix layout. The constructor and RebuildSectionData map each section onto a span of
 * template indexes, with one SectionDataSpans list per axis and null spans for ordinary rows and
 * columns, and attach a SectionData that holds the section's cursor and its window of visible
 * records. When a cursor reports a new record count or active record, SectionData calls back into
 * UpdateSectionData, which recomputes every window so the active record stays in view and then
 * publishes Changed. RowHeights and ColumnWidths lazily walk the template formats and the spans
 * together, repeating a section's Stride entries once per visible record and tagging each with a
 * RowColId that carries the span number, the template index and the array record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Sollavo.Core;
using Sollavo.Core.Collections;
using Sollavo.Core.Collections.Spans;
using Sollavo.Core.Layout;
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Calculation.Values.Tables;

namespace Sollavo.Runtime.Presentation.Layout
{
    public class SheetDimensionAdapter : IMatrixLayoutDimensions, IHasExpandedSections
    {
        /// <summary>
        /// Per-section state looked up by section id, so the same object is reused across rebuilds.
        /// It holds where the section sits in the template (StartIndex, Stride), which slice of its
        /// records is shown (StartSectionPos, VisibleRecords) and the cursor it reads records from.
        /// Most members read _cursor or _section, so Attach must run before they are used.
        /// </summary>
        public class SectionData : IExpandedSection
        {
            private ISheetSection _section;
            private ISheetSectionCursor _cursor;

            /// <summary>
            /// Template row or column where the section begins. Stride is the number of template
            /// rows or columns that one record occupies, so together they give the span
            /// [StartIndex, StartIndex + Stride) by which the owner finds sections.
            /// </summary>
            public int StartIndex;
            public int Stride;
            /// <summary>
            /// 1-based section position of the first shown record; it starts at 1, survives
            /// rebuilds and seeds the next window calculation.
            /// </summary>
            public int StartSectionPos { get; set; }

            private int _visibleRecords;

            public int VisibleRecords
            {
                get { return _visibleRecords; }
                internal set { _visibleRecords = value; }
            }

            /// <summary>
            /// Subscriptions to the current cursor's events, replaced on each Attach.
            /// </summary>
            private IDisposable _boundArraySubscription;
            private IDisposable _activeRecordSubscription;
            
            public SectionData(SheetDimensionAdapter owner, string name)
            {
                Owner = owner;
                Name = name;
                StartSectionPos = 1;
            }

            public string Name { get; private set; }
            public SheetDimensionAdapter Owner { get; private set; }
            public int NumRecords
            {
                get { return _cursor.RecordCount; }
            }
            
            public ISheetSectionCursor Cursor
            {
                get { return _cursor; }
            }

            public int ActiveSectionPos
            {
                get { return _cursor.ActiveSectionPos; }
                set { _cursor.ActiveSectionPos = value; }
            }

            public string ActiveRecordName
            {
                get { return _cursor.Id; }
            }

            /// <summary>
            /// Merge passes on both active record and record count changes to subscribers as each
            /// one occurs.
            /// </summary>
            public IObservable<IExpandedSection> Updated
            {
                get
                {
                    return
                        _cursor.ActiveRecordUpdated
                            .Merge(_cursor.RecordCountUpdated)
                            .Select(c => (IExpandedSection) this);
                }
            }

            /// <summary>
            /// Reorders the cursor's records by one table column. It scans the section's cells for
            /// the first one bound to a cell whose calculated value is a table with a column whose
            /// name starts with the fixed prefix below, then hands the cursor the row numbers in
            /// ascending order of that column's values. Only the first matching table is used; if
            /// none matches, the cursor's order is left as it was.
            /// </summary>
            public void Sort()
            {
                var cellsInSection = Owner.GetCellsInSection(this);

                foreach (IMatrixCellPresentation cell in cellsInSection)
                {
                    if (cell.BoundCellId != null)
                    {
                        ICellBase boundCell = Owner.GetBoundCell(cell.BoundCellId);
                        
                        if (boundCell != null && boundCell.CalculatedValue.IsTable)
                        {
                            ITable table = boundCell.CalculatedValue.AsTable;
                            // Column indexes are counted from 1 here, so the default 0 from
                            // FirstOrDefault stands for no matching column and is rejected by the
                            // check below.
                            int sortColumnIndex = table.ColumnNames.WithIndex(1).Where(c => c.Value.StartsWith("arrWkstDescrip"))
                                .Select(c => c.Key).FirstOrDefault();
                            if (sortColumnIndex > 0)
                            {
                                // Pairs each 1-based row number with its sort-column element and
                                // orders the pairs by the element's Value; for example, values c,
                                // a, b in rows 1 to 3 give the order 2, 3, 1.
                                List<int> newOrder =
                                    Enumerable.Range(1, table.NumRows)
                                        .Select(r => Tuple.Create(r, table.GetElement(r, sortColumnIndex)))
                                        .OrderBy(p => p.Item2.Value)
                                        .Select(p2 => p2.Item1)
                                        .ToList();
                                _cursor.SetSortOrder(newOrder);
                                return;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Binds this data to the section and cursor found by the latest rebuild. The new
            /// subscriptions are made before the old ones are disposed, and replacing them keeps a
            /// reused SectionData from reacting twice to each cursor event. Both handlers just ask
            /// the owner to recompute the windows.
            /// </summary>
            internal void Attach(ISheetSection section, ISheetSectionCursor cursor)
            {
                _section = section;
                _cursor = cursor;

                var boundArraySubscription = _cursor.RecordCountUpdated.Subscribe(RecordCountUpdated);
                var activeRecordSubscription = _cursor.ActiveRecordUpdated.Subscribe(ActiveRecordUpdated);

                if (_boundArraySubscription != null)
                    _boundArraySubscription.Dispose();
                if (_activeRecordSubscription != null)
                    _activeRecordSubscription.Dispose();

                _boundArraySubscription = boundArraySubscription;
                _activeRecordSubscription = activeRecordSubscription;
            }

            /// <summary>
            /// Recomputes the windows of all sections, whichever cursor raised the event.
            /// </summary>
            public void RecordCountUpdated(ISheetSectionCursor updatedCursor)
            {
                Owner.UpdateSectionData();
            }

            public void ActiveRecordUpdated(ISheetSectionCursor updatedCursor)
            {
                Owner.UpdateSectionData();
            }

            /// <summary>
            /// Id and Name are the same string: the section id under which the owner stored this
            /// object.
            /// </summary>
            public string Id
            {
                get { return Name; }
            }

            public ISheetSection Section
            {
                get { return _section; }
            }
        }

        /// <summary>
        /// Span of template indexes for one section, or for a run of ordinary rows or columns when
        /// Value is null, plus the span's 1-based place among the spans of its axis.
        /// </summary>
        public class SectionDataSpan : ValueSpan<SectionData>
        {
            public int SectionNumber { get; set; }

            public SectionDataSpan(int start, int length, SectionData value)
                : base(start, length, value)
            {
            }
        }

        /// <summary>
        /// Span list over the template indexes of one axis; the backing list is created here and
        /// exposed to the base class through InternalSpanList.
        /// </summary>
        public class SectionDataSpans : SpanList<SectionData>
        {
            private readonly IList<IValueSpan<SectionData>> _spanList = new List<IValueSpan<SectionData>>();


            protected override IList<IValueSpan<SectionData>> InternalSpanList
            {
                get { return _spanList; }
            }

            /// <summary>
            /// Two values count as combinable only if both are null or both carry the same Name, so
            /// distinct sections are not combined and a section is not combined with ordinary rows.
            /// </summary>
            protected override bool CanCombineItems(SectionData value1, SectionData value2)
            {
                if (value1 == null || value2 == null)
                    return value2 == value1;

                return value1.Name == value2.Name;
            }

            protected override IValueSpan<SectionData> CreateSpan(int start, int length, SectionData value)
            {
                return new SectionDataSpan(start, length, value);
            }
        }

        private readonly ISheetPresentation _sheet;
        private readonly ISheetSectionCursorProvider _sectionCursorProvider;
        private readonly ICalcModelAdaptor _calcModelAdaptor;
        private readonly IRowColVisibilityResolver _rowColVisibilityResolver;
        /// <summary>
        /// Row and column spans built by RebuildSectionData. An index maps either to a section's
        /// SectionData or to null for ordinary rows and columns.
        /// </summary>
        private readonly SectionDataSpans _rowSectionSpans = new SectionDataSpans();
        private readonly SectionDataSpans _colSectionSpans = new SectionDataSpans();
        private readonly Subject<IMatrixLayoutDimensions> _changed;
        private readonly IItemProvider<string, SectionData> _sectionData;
        /// <summary>
        /// Re-entrancy guard shared by RebuildSectionData and UpdateSectionData. While either
        /// method runs, a nested call to either returns at once, so cursor events or Changed
        /// subscribers reacting mid-update do not restart it.
        /// </summary>
        private bool _isUpdating;
        private bool _showHiddenRowsAndColumns;

        public SheetDimensionAdapter(ISheetPresentation sheet, ISheetSectionCursorProvider sectionCursorProvider, ICalcModelAdaptor calcModelAdaptor, IRowColVisibilityResolver rowColVisibilityResolver)
        {
            // GetOrCreateItem with this factory yields one SectionData per section id, which is
            // how window positions carry over from one rebuild to the next.
            _sectionData =
                new DictionaryItemProvider<string, SectionData>(CreateSectionData);
            _sheet = sheet;
            _sectionCursorProvider = sectionCursorProvider;
            _calcModelAdaptor = calcModelAdaptor;
            _rowColVisibilityResolver = rowColVisibilityResolver;
            // _changed must exist before RebuildSectionData runs, because the rebuild ends by
            // publishing to it.
            _changed = new Subject<IMatrixLayoutDimensions>();
            RebuildSectionData();
        }

        private SectionData CreateSectionData(string sectionName)
        {
            return new SectionData(this, sectionName);
        }

        /// <summary>
        /// Finds the row span containing a template row; First throws if no span contains it.
        /// sectionNum receives the span's number, and the returned data is null for an ordinary
        /// row.
        /// </summary>
        private SectionData GetRowSectionDataFromPresentationRow(int row, out int sectionNum)
        {
            var spanValue = (SectionDataSpan)_rowSectionSpans.Spans.First(vs => vs.Contains(row));
            sectionNum = spanValue.SectionNumber;
            return spanValue.Value;
        }

        /// <summary>
        /// Column counterpart of the row lookup; the returned data is null for an ordinary column.
        /// </summary>
        private SectionData GetColSectionDataFromPresentationCol(int col, out int sectionNum)
        {
            var spanValue = (SectionDataSpan)_colSectionSpans.Spans.FirstOrDefault(vs => vs.Contains(col));
            sectionNum = spanValue.SectionNumber;
            return spanValue.Value;
        }

        /// <summary>
        /// Template cells lying inside the section's full record range.
        /// </summary>
        public IEnumerable<IMatrixCellPresentation> GetCellsInSection(SectionData data)
        {
            MatrixRange range = GetSectionRange(data);
            var cells = _sheet.SpreadsheetCells.ItemsInRange(range);
            return cells;
        }

        /// <summary>
        /// Range covering all records of a section, not only the visible ones. Along the section's
        /// axis it starts at StartIndex and spans NumRecords × Stride indexes (5 records of stride
        /// 2 give 10). Across that axis it takes the whole of the sheet's cell range.
        /// </summary>
        public MatrixRange GetSectionRange(SectionData data)
        {
            MatrixRange range = _sheet.SpreadsheetCells.Range;
            int numRecords = data.NumRecords * data.Stride;
            if (data.Section.Orientation == SectionOrientation.Vertical)
            {
                return MatrixRange.Create(
                MatrixPos.Create(data.StartIndex, range.Column1), range.NumCols, numRecords);
            }
            return MatrixRange.Create(MatrixPos.Create(range.Row1, data.StartIndex), numRecords,
                range.NumRows);
        }

        public int NumRows
        {
            get { return _sheet.SpreadsheetCells.NumRows; }
        }

        public int NumCols
        {
            get { return _sheet.SpreadsheetCells.NumCols; }
        }

        /// <summary>
        /// Setting this publishes Changed even when the value does not change. When true, ordinary
        /// rows and columns use their full Height and Width instead of the display size filtered by
        /// the visibility resolver.
        /// </summary>
        public bool ShowHiddenRowsAndColumns
        {
            get { return _showHiddenRowsAndColumns; }
            set
            {
                _showHiddenRowsAndColumns = value;
                _changed.OnNext(this);
            }
        }

        /// <summary>
        /// Returns the calc-model cell behind a presentation cell id, or null when
        /// ResolveBackingCell returns null.
        /// </summary>
        public ICellBase GetBoundCell(IUniformId location)
        {
            ICellBase cell;
            if (_calcModelAdaptor.ResolveBackingCell(location, out cell) != null)
                return cell;
            return null;
        }

        /// <summary>
        /// Builds the view id for a template position. An axis that falls inside a section gets a
        /// record number of at least 1 (a recordNum of 0 becomes 1), the other axis gets 0, and the
        /// span numbers come from the span lookups.
        /// </summary>
        public ViewPosId GetViewPosIdFromPresentationPos(MatrixPos pos, int recordNum = 0)
        {
            int rowSectionNum, colSectionNum;
            SectionData rowData = GetRowSectionDataFromPresentationRow(pos.Row, out rowSectionNum);
            SectionData colData = GetColSectionDataFromPresentationCol(pos.Column, out colSectionNum);
            // A position inside both a row section and a column section cannot be given a single
            // record number, so it is refused.
            if (rowData != null && colData != null)
                throw new NotSupportedException("Cannot combine expanding rows and expanding columns in the same sheet");
            int rr = rowData != null ? Math.Max(recordNum,1) : 0;
            int rc = colData != null ? Math.Max(recordNum,1) : 0;
            return new ViewPosId(
                new RowColId(rowSectionNum, pos.Row, rr),
                new RowColId(colSectionNum, pos.Column, rc));
        }

        /// <summary>
        /// Recreates both span lists from the sheet's expandable sections. It binds each section's
        /// cursor to its array, computes each window, numbers the spans and publishes Changed.
        /// </summary>
        private void RebuildSectionData()
        {
            if (_isUpdating)
                return;

            _isUpdating = true;
            // Each axis starts as one null span over the whole index range, and sections are then
            // written over it, so template indexes outside any section stay mapped to null.
            _rowSectionSpans.Clear();
            _rowSectionSpans.SetSpan(0, int.MaxValue, null);
            _colSectionSpans.Clear();
            _colSectionSpans.SetSpan(0, int.MaxValue, null);


            foreach (ISheetSection section in _sheet.ExpandableSections.Items)
            {
                // The cursor is fetched by the section's ActiveRecordName and bound to the
                // section's array before its record count is read below.
                SheetSectionCursor cursor =
                    _sectionCursorProvider.GetCursor(section.ActiveRecordName);
                cursor.BindPrimaryArray(_calcModelAdaptor, section.BoundArray);
                // Reuses the SectionData for this section id, so a StartSectionPos from earlier
                // survives the rebuild.
                SectionData data = GetSectionData(section, cursor);

                if (section.SectionType == SheetSectionType.Detail)
                {
                    // Detail sections show a window of records. Worked example: 10 records,
                    // MaxVisibleRecords 4, MinVisibleRecords 1 and a stored StartSectionPos of 9
                    // give startLast 7, startPos 7 and visible min(4, 4) = 4, which shows records
                    // 7 to 10. With no records, startLast is 1 and visible falls back to
                    // MinVisibleRecords.
                    int startLast = Math.Max(1,cursor.RecordCount - section.MaxVisibleRecords + 1);
                    var startPos = Math.Min(startLast, data.StartSectionPos);
                    var visible =
                        Math.Max(
                            section.MinVisibleRecords,
                            Math.Min(section.MaxVisibleRecords,
                                        cursor.RecordCount - startPos + 1));
                    data.StartIndex = section.Start;
                    data.Stride = section.Stride;
                    data.StartSectionPos = startPos;
                    data.VisibleRecords =  visible;
                }
                else
                {
                    data.StartIndex = section.Start;
                    data.Stride = section.Stride;
                    data.StartSectionPos = 1;
                    data.VisibleRecords = 1;
                }
                // Horizontal sections repeat columns and go into the column spans; any other
                // orientation is treated as rows. Each span covers the Stride template indexes of
                // one record.
                if (section.Orientation == SectionOrientation.Horizontal)
                {
                    _colSectionSpans.SetSpan(data.StartIndex, data.Stride, data);
                }
                else
                {
                    _rowSectionSpans.SetSpan(data.StartIndex, data.Stride, data);
                }
            }

            // Spans are numbered from 1 in list order, null spans included, so the RowColId of an
            // ordinary row also carries the number of the run it belongs to.
            int rowSectionNum = 1;
            foreach (SectionDataSpan span in _rowSectionSpans.Spans)
            {
                span.SectionNumber = rowSectionNum++;
            }
            int colSectionNum = 1;
            foreach (SectionDataSpan span in _colSectionSpans.Spans)
            {
                span.SectionNumber = colSectionNum++;
            }

            _changed.OnNext(this);

            _isUpdating = false;
        }

        /// <summary>
        /// Recomputes every section's window from the current cursor state without rebuilding the
        /// spans, then publishes Changed. Unlike the rebuild, it also moves the window so the
        /// active record stays visible.
        /// </summary>
        private void UpdateSectionData()
        {
            if (_isUpdating)
                return;

            _isUpdating = true;
            foreach (var span in _rowSectionSpans.Spans)
            {
                SectionData data = span.Value;
                if (data != null)
                {
                    ISheetSection section = data.Section;
                    if (section.SectionType == SheetSectionType.Detail)
                    {
                        // Worked example: 10 records, MaxVisibleRecords 4, StartSectionPos 1,
                        // active position 6. startLast 7 leaves startPos at 1, visible is 4 so
                        // endPos is 4, and since 6 > 4, startPos becomes 6 - 4 + 1 = 3, showing
                        // positions 3 to 6. An active position before the window, such as 2 with
                        // startPos 5, pulls startPos back to 2.
                        int startLast = Math.Max(1, data.NumRecords - section.MaxVisibleRecords + 1);
                        int startPos = Math.Min(startLast, data.StartSectionPos);
                        if (data.ActiveSectionPos < startPos)
                        {
                            startPos = data.ActiveSectionPos;
                        }
                        var visible =
                            Math.Max(
                                section.MinVisibleRecords,
                                Math.Min(section.MaxVisibleRecords,
                                            data.NumRecords - startPos + 1));
                        // visible is not recomputed after the shift below, so the window keeps its
                        // size and ends on the active record.
                        var endPos = startPos + visible - 1;
                        if (data.ActiveSectionPos > endPos)
                        {
                            startPos = data.ActiveSectionPos - visible + 1;
                        }
                        data.StartIndex = section.Start;
                        data.Stride = section.Stride;
                        data.StartSectionPos = startPos;
                        data.VisibleRecords = visible;
                    }
                    else
                    {
                        data.StartIndex = section.Start;
                        data.Stride = section.Stride;
                        data.StartSectionPos = 1;
                        data.VisibleRecords = 1;
                    }
                }
            }
            // Same window calculation for column sections.
            foreach (var span in _colSectionSpans.Spans)
            {
                SectionData data = span.Value;
                if (data != null)
                {
                    ISheetSection section = data.Section;
                    if (section.SectionType == SheetSectionType.Detail)
                    {
                        int startLast = Math.Max(1, data.NumRecords - section.MaxVisibleRecords + 1);
                        int startPos = Math.Min(startLast, data.StartSectionPos);
                        if (data.ActiveSectionPos < startPos)
                        {
                            startPos = data.ActiveSectionPos;
                        }
                        var visible =
                            Math.Max(
                                section.MinVisibleRecords,
                                Math.Min(section.MaxVisibleRecords,
                                            data.NumRecords - startPos + 1));
                        var endPos = startPos + visible - 1;
                        if (data.ActiveSectionPos > endPos)
                        {
                            startPos = data.ActiveSectionPos - visible + 1;
                        }
                        data.StartIndex = section.Start;
                        data.Stride = section.Stride;
                        data.StartSectionPos = startPos;
                        data.VisibleRecords = visible;
                    }
                    else
                    {
                        data.StartIndex = section.Start;
                        data.Stride = section.Stride;
                        data.StartSectionPos = 1;
                        data.VisibleRecords = 1;
                    }
                }
            }


            _changed.OnNext(this);

            _isUpdating = false;
        }

        /// <summary>
        /// Fetches or creates the SectionData for the section id and attaches it to this section
        /// and cursor.
        /// </summary>
        private SectionData GetSectionData(ISheetSection section, SheetSectionCursor cursor)
        {
            bool added;
            SectionData data = _sectionData.GetOrCreateItem(section.Id, out added);
            data.Attach(section, cursor);
            return data;
        }

        /// <summary>
        /// Lazily yields one dimension per output row by walking the template row formats and the
        /// row spans side by side. presRow is the template row being read and dataRow is the next
        /// output row number; a section's Stride template rows are read once and emitted
        /// VisibleRecords times. Example: plain rows 1 and 2, then a detail section at row 3 with
        /// Stride 2 and 3 visible records from StartSectionPos 5. This gives output rows 1 and 2,
        /// then rows 3 to 8 for positions 5, 5, 6, 6, 7, 7 mapped through the cursor, and template
        /// row 5 becomes output row 9.
        /// </summary>
        public IEnumerable<RowColDimension> RowHeights
        {
            get
            {
                IEnumerator<RowFormat> allRowFormats = _sheet.RowFormats.GetFormats().GetEnumerator();
                IEnumerator<IValueSpan<SectionData>> spans = _rowSectionSpans.Spans.GetEnumerator();
                int presRow = 1;
                int dataRow = 1;
                spans.MoveNext();
                var span = spans.Current as SectionDataSpan;
                // The walk ends when either the formats or the spans run out.
                while (span != null && allRowFormats.MoveNext())
                {
                    // Moving to the next span when presRow leaves the current one assumes the
                    // spans follow template order and sit next to each other.
                    if (!span.Contains(presRow))
                    {
                        spans.MoveNext();
                        span = spans.Current as SectionDataSpan;
                    }
                    int sectionNum = span.SectionNumber;
                    var data = span.Value;
                    if (data != null)
                    {
                        // Collects the section's Stride template formats. The enumerator is
                        // advanced Stride - 1 more times here, because the while condition has
                        // already advanced it once.
                        var rowFormats = new RowFormat[data.Stride];
                        for (int i = 0; i < data.Stride; i++)
                        {
                            rowFormats[i] = allRowFormats.Current;
                            if (i + 1 < data.Stride)
                            {
                                allRowFormats.MoveNext();
                            }
                        }
                        for (int sectionPos = 0; sectionPos < data.VisibleRecords; sectionPos++)
                        {
                            for (int rowOffset = 0; rowOffset < data.Stride; rowOffset++)
                            {
                                // Detail sections step through the window from StartSectionPos;
                                // other sections repeat the active record.
                                int sectionRecordNum = data.Section.SectionType == SheetSectionType.Detail
                                    ? sectionPos + data.StartSectionPos
                                    : data.ActiveSectionPos;
                                // The cursor translates the section position into the array record
                                // number stored in the id.
                                int arrayRecordNumber = data.Cursor.SectionPosToRecord(sectionRecordNum);

                                // Section rows take the template Height directly, without the
                                // hidden-row handling that ordinary rows get.
                                yield return new RowColDimension
                                {
                                    Size = rowFormats[rowOffset].Height,
                                    Id = new RowColId(sectionNum, presRow + rowOffset,
                                        arrayRecordNumber),
                                    RowColNumber = dataRow++
                                };
                            }
                        }
                        // presRow skips past the whole template block, while dataRow has already
                        // advanced by VisibleRecords × Stride.
                        presRow += data.Stride;
                        continue;
                    }
                    // An ordinary row keeps record number 0 and is sized through GetRowHeight,
                    // which receives the output row number, not the template row.
                    var resultRow = dataRow++;
                    
                    yield return new RowColDimension
                                 {
                                     Size = GetRowHeight(resultRow, allRowFormats.Current),
                                     Id = new RowColId(sectionNum, presRow++, 0),
                                     RowColNumber = resultRow
                                 };
                }
            }
        }

        /// <summary>
        /// This is the column counterpart of RowHeights. Here, section columns get their span
        /// number, as rows do.
        /// </summary>
        public IEnumerable<RowColDimension> ColumnWidths
        {
            get
            {
                IEnumerator<ColFormat> allColumnFormats = _sheet.ColFormats.GetFormats().GetEnumerator();
                IEnumerator<IValueSpan<SectionData>> spans = _colSectionSpans.Spans.GetEnumerator();
                int presCol = 1;
                int dataCol = 1;
                spans.MoveNext();
                var span = spans.Current as SectionDataSpan;
                // Mirrors the row walk, with widths in place of heights.
                while (allColumnFormats.MoveNext())
                {
                    if (!span.Contains(presCol))
                    {
                        spans.MoveNext();
                        span = spans.Current as SectionDataSpan;
                    }
                    int sectionNum = span.SectionNumber;
                    var data = span.Value;
                    if (data != null)
                    {
                        var colFormats = new ColFormat[data.Stride];
                        for (int i = 0; i < data.Stride; i++)
                        {
                            colFormats[i] = allColumnFormats.Current;
                            if (i + 1 < data.Stride)
                            {
                                allColumnFormats.MoveNext();
                            }
                        }
                        for (int sectionPos = 0; sectionPos < data.VisibleRecords; sectionPos++)
                        {
                            for (int colOffset = 0; colOffset < data.Stride; colOffset++)
                            {
                                int sectionRecordNum = data.Section.SectionType == SheetSectionType.Detail
                                    ? sectionPos + data.StartSectionPos
                                    : data.ActiveSectionPos;
                                int arrayRecordNumber = data.Cursor.SectionPosToRecord(sectionRecordNum);

                                yield return new RowColDimension
                                {
                                    Size = colFormats[colOffset].Width,
                                    Id = new RowColId(sectionNum, presCol + colOffset,
                                        arrayRecordNumber),
                                    RowColNumber = dataCol++
                                };
                            }
                        }
                        presCol += data.Stride;
                        continue;   
                    }
                    // Ordinary columns are sized by GetColWidth, using the output column number.
                    var resultCol = dataCol++;
                    yield return new RowColDimension
                                 {
                                     Size = GetColWidth(resultCol, allColumnFormats.Current),
                                     Id = new RowColId(sectionNum, presCol++, 0),
                                     RowColNumber = resultCol
                                 };
                }
            }
        }

        /// <summary>
        /// Without a resolver, every row or column keeps its default size; with one, those it
        /// reports as not visible get Dimension.Zero.
        /// </summary>
        private Dimension GetSize(MatrixAxis axis, int index, Dimension defaultSize)
        {
            if (_rowColVisibilityResolver == null)
            {
                return defaultSize;
            }
            bool isVisible = _rowColVisibilityResolver.GetIsVisible(axis, index);
            if (!isVisible)
            {
                return Dimension.Zero;
            }
            return defaultSize;
        }

        /// <summary>
        /// When hidden columns are not shown, the display width is used and may be zeroed by the
        /// resolver; otherwise the full Width is returned.
        /// </summary>
        private Dimension GetColWidth(int colNumber, ColFormat colFormat)
        {
            if (!ShowHiddenRowsAndColumns)
            {
                return GetSize(MatrixAxis.Column, colNumber, colFormat.DisplayWidth);
            }
            return colFormat.Width;
        }

        /// <summary>
        /// Row counterpart of GetColWidth, using DisplayHeight and Height.
        /// </summary>
        private Dimension GetRowHeight(int rowNumber, RowFormat rowFormat)
        {
            if (!ShowHiddenRowsAndColumns)
            {
                return GetSize(MatrixAxis.Row, rowNumber, rowFormat.DisplayHeight);
            }
            return rowFormat.Height;
        }

        /// <summary>
        /// Publishes this adapter after each rebuild, each window update and each
        /// ShowHiddenRowsAndColumns assignment.
        /// </summary>
        public IObservable<IMatrixLayoutDimensions> Changed
        {
            get { return _changed; }
        }

        /// <summary>
        /// Every SectionData the provider holds; the rebuild here adds entries but does not remove
        /// them.
        /// </summary>
        public IEnumerable<IExpandedSection> ExpandedSections
        {
            get { return _sectionData.Items; }
        }

        /// <summary>
        /// Finds the section whose template rows contain the row index of a view id. Only the row
        /// part is examined, and only when it has a record number above 0, which
        /// GetViewPosIdFromPresentationPos gives to rows inside a section.
        /// </summary>
        public IExpandedSection GetExpandedSection(ViewPosId viewPos)
        {
            if (viewPos.RowPos.Record > 0)
            {
                return _sectionData.Items.Where(d =>
                    viewPos.RowPos.Index >= d.StartIndex &&
                    viewPos.RowPos.Index < d.StartIndex + d.Stride).FirstOrDefault();
            }
            return null;
        }

        /// <summary>
        /// Looks up a section by its id, which is also its Name.
        /// </summary>
        public IExpandedSection GetExpandedSection(string sectionName)
        {
            return _sectionData.GetItem(sectionName);
        }
    }
}

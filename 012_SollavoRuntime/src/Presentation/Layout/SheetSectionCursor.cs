using System;
using System.Collections.Generic;
using Sollavo.Core;
using Sollavo.Core.Layout;
using Sollavo.Core.UniformId;
using System.Linq;
using Sollavo.Runtime.Calculation.ValueArray;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Core.Matrix;
using Sollavo.Core.Values;
using Sollavo.Runtime.Structure.Forms.Active;
using System.Reactive.Subjects;


namespace Sollavo.Runtime.Presentation.Layout
{
	// SheetSectionCursor provides the data for the view to use. It manages the
	// mapping between section position and record number, the record count and
	// the active section position. The cursor notifies when the record count
	// or the position changes.

    public class SheetSectionCursor : ISheetSectionCursor
    {
        // Holds the position of the first visible element in the section. Usually
        // we use value of 1 for this, meaning the first element is on top.
        int _activeSectionPos;

        IDisposable _boundCellObserver;

        int _recordCount;
        int _newRecordCount;
        IUniformId _boundId;
        IValueArray _array;

        IList<Tuple<int, RowAssociation>> _sortOrdering;

        readonly ISubject<ISheetSectionCursor> _recordCountUpdated
            = new Subject<ISheetSectionCursor>();
        readonly ISubject<ISheetSectionCursor> _activeRecordUpdated
            = new Subject<ISheetSectionCursor>();

        public SheetSectionCursor(string name)
        {
            // Positions are 1-based, so 1 puts the first record on top.
            _activeSectionPos = 1;

            Id = name;
            // Both counts start at 1, so an unbound section still shows a single record.
            _newRecordCount = 1;
            _recordCount = 1;
        }


        public string Id{ get; private set;}



        // The number of records in the section.
        public int RecordCount
        {
            get { return _recordCount; }
        }

        public bool CanAddRecords
        {
            get { return _array != null && _array.IsPrimaryDataArray; }
        }

        public bool CanDeleteRecords
        {
            get { return _array != null && _array.IsPrimaryDataArray; }
        }

        public bool DeleteRecord(int recordNum)
        {
            // Record numbers are 1-based; a number outside 1..NumRows, or no bound array, returns
            // false without touching the array.
            if (_array != null && recordNum <= _array.NumRows && recordNum >= 1)
            {
                _array.DeleteRows(recordNum, 1);
                return true;
            }
            return false;
        }

        public bool AddRecord()
        {
            if (_array != null)
            {
                // Appends one row after the last and reports success.
                _array.InsertRows(_array.NumRows + 1, 1);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Accepts only a full permutation of 1..NumRows: no missing, duplicate or out-of-range
        /// numbers. For example, with 3 rows, {3,1,2} is accepted and {3,3,1} is rejected. Each
        /// record is stored with its current row association, so the order can be rebuilt after
        /// rows move.
        /// </summary>
        public bool SetSortOrder(IList<int> recordNumbers)
        {
            if (recordNumbers.Count != _array.NumRows ||
                recordNumbers.Distinct().Count() != recordNumbers.Count ||
                recordNumbers.Any(v => v < 1 || v > _array.NumRows))
            {
                return false;
            }

            _sortOrdering = recordNumbers.Select(v => Tuple.Create(v, _array.RowAssociations.AssociatedRow(v))).ToList();
            return true;
        }

        // Bind the primary array by setting up observer to update on recalc. The only
        // support we need for now is one primary array.
        public void BindPrimaryArray(ICalcModelAdaptor resolver, IUniformId id)
        {
            ICellBase cell;

            // A backing cell replaces the given id; otherwise the id is resolved relative to the
            // resolver.
            var backing = resolver.ResolveBackingCell(id, out cell);

            if (backing != null)
            {
                id = backing;
            }
            else
            {
                id = resolver.ResolveRelativeId(id);
            }

            // Bind only if we are not already bound to same id
            if (!_boundId.IsEqualTo(id))
            {
                var oldObserver = _boundCellObserver;

                // Setup cell observer. When the observer notices the array is changed
                // it will notify us via the callback.
                var observer = resolver.CreateCellObservable();
                observer.StartWatching(new[] { id });
                // The new observer is subscribed before the old one is disposed, so array change
                // notifications are not lost during a rebind.
                _boundCellObserver = observer.Subscribe(BoundArrayCellUpdated);

                // Each rebind to a different id adds another subscription to Recalculated, and
                // none of them is disposed here.
                resolver.Recalculated.Subscribe(Recalculated);

                // now we can unbind the previous observables
                if (oldObserver != null)
                {
                    oldObserver.Dispose();
                }

                // Computes the initial count and ordering right away instead of waiting for the
                // first cell update.
                if (cell != null)
                {
                    UpdateRecordCountFromCell(cell);
                    UpdateSortOrdering();
                    Recalculated(UnusedType.Value);
                }
            }
            _boundId = id;
        }

        void UpdateRecordCountFromCell(ICellBase cell)
        {
            var value = cell.Value.ToRawValue();
            if (value.IsCellDataArray() || value.IsValueArray())
            {
                bool wasSingle = false;
                _array = value.ConvertToValueArray(out wasSingle);
                // A non-array value counts as one record and clears the array, so the array-based
                // operations do nothing.
                _newRecordCount = _array.NumRows;
            }
            else
            {
                _array = null;
                _newRecordCount = 1;
            }
        }

        void UpdateSortOrdering()
        {
            if (_sortOrdering != null && _array != null)
            {
                // Returns early when the stored ordering still matches the array's row
                // associations one for one.
                var sortOrder = _array.RowAssociations;

                bool mismatch = false;

                // First make sure current order is consistent with assocations

                if (_array.NumRows == _sortOrdering.Count)
                {
                    foreach (var order in _sortOrdering)
                    {
                        if (!order.Item2.Equals(sortOrder.AssociatedRow(order.Item1)))
                        {
                            mismatch = true;
                        }
                    }
                    if (!mismatch)
                    {
                        return;
                    }
                }

                // For each record number, map it to the current associated row, ignoring 
                // row associations that no longer refer to the array
                var currentLocations = new Dictionary<RowAssociation, int>();

                for (int rec = 1; rec <= _array.NumRows; ++rec)
                {
                    // Add throws if two records share a row association.
                    currentLocations.Add(_array.RowAssociations.AssociatedRow(rec), rec);
                }

                var newOrder = new List<Tuple<int, RowAssociation>>();

                foreach (var orderAssoc in _sortOrdering)
                {
                    var assoc = orderAssoc.Item2;
                    int rec;
                    // If we find a sorted row (still) associated with an array record
                    // add it to the updated sorted Ordering.
                    if (currentLocations.TryGetValue(assoc, out rec))
                    {
                        newOrder.Add(Tuple.Create(rec, assoc));
                        currentLocations.Remove(orderAssoc.Item2);
                    }
                }

                // For each record not already mapped, find which associated row
                // is there and add it to the sorted ordering
                for (int rec = 1; rec <= _array.NumRows; ++rec)
                {
                    if (currentLocations.ContainsValue(rec))
                    {
                        newOrder.Add(Tuple.Create(rec, _array.RowAssociations.AssociatedRow(rec)));
                    }
                }

                _sortOrdering.Clear();
                _sortOrdering = newOrder;
            }
        }

        void Recalculated(UnusedType unusedValue)
        {
            // Cell updates only stage _newRecordCount; the visible count changes and subscribers
            // are notified only after a recalculation, and only when the count differs.
            if (_newRecordCount != _recordCount)
            {
                _recordCount = _newRecordCount;
                UpdateSortOrdering();
                _recordCountUpdated.OnNext(this);
            }
        }

        void BoundArrayCellUpdated(ICellBase cell)
        {
            UpdateRecordCountFromCell(cell);
            UpdateSortOrdering();
        }

        public IObservable<ISheetSectionCursor> RecordCountUpdated
        {
            get { return _recordCountUpdated; }
        }


        public IObservable<ISheetSectionCursor> ActiveRecordUpdated
        {
            get { return _activeRecordUpdated; }
        }

        public int ActiveSectionPos
        {
            get { return _activeSectionPos; }
            set
            {
                // Notifies on every assignment, even when the value is unchanged.
                _activeSectionPos = value;
                _activeRecordUpdated.OnNext(this);
            }
        }

        /// <summary>
        /// Implements ISheetSectionCursor.SectionPosToRecord
        /// </summary>
        public int SectionPosToRecord(int sectionPos)
        {
            // Without a sort order, section position N shows record N; with one, position 1 maps
            // to _sortOrdering[0].
            if (_sortOrdering == null)
            {
                return sectionPos;
            }
            return _sortOrdering[sectionPos - 1].Item1;
        }
    }
}

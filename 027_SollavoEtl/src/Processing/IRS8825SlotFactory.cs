/*
 * Renumbers copies for IRS8825 data by grouping source form names. The parent factory builds each
 * slot, then the copy on the configured segment is replaced with a number from the form's group.
 * Groups are registered with AddGroup before use and all draw from one shared counter. Rental
 * address and income/expense slots are held back in CreateSlot and emitted by DoPostProcessing,
 * with a copy computed from the source page copy and the element group.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Etl.Processing
{
    public class IRS8825SlotFactory : CustomSlotFactoryBase
    {
        /// <summary>
        /// The segment whose copy is rewritten with the group copy.
        /// </summary>
        private readonly string _xmlSegmentKey;
        /// <summary>
        /// Maps a form name to its group, ignoring case; several names can share one group.
        /// </summary>
        private readonly Dictionary<string, FormGroup> _lookup =
            new Dictionary<string, FormGroup>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Last copy issued. It is shared by every group, so no two groups or source copies get the
        /// same number.
        /// </summary>
        private int _nextCopy;

        public IRS8825SlotFactory(string xmlSegmentKey)
        {
            _xmlSegmentKey = xmlSegmentKey;
        }

        /// <summary>
        /// Each held-back item holds the original element group, the source element, the slot with
        /// the group copy applied, and the page copy (bumped for X8825-2).
        /// </summary>
        private List<Tuple<int, IDataElement, DataSlot, int>> _rentalIncomeExpenses = new List<Tuple<int, IDataElement,  DataSlot, int>>();
        private List<Tuple<int, IDataElement, DataSlot, int>> _rentalAddresses = new List<Tuple<int, IDataElement,  DataSlot, int>>();
        private class FormGroup
        {
            private readonly Func<int> _getNextCopy;
            private readonly bool _useSourceCopyDuringResolution;
            private int _copy;
            private readonly Dictionary<int, int> _sourceCopyLookup = new Dictionary<int, int>();

            public FormGroup(bool useSourceCopyDuringResolution, Func<int> getNextCopy)
            {
                _getNextCopy = getNextCopy;
                _useSourceCopyDuringResolution = useSourceCopyDuringResolution;
            }
            
            /// <summary>
            /// With source-copy resolution, each distinct source copy gets its own memoized number;
            /// otherwise the first call fixes one number for the whole group. Example: group A
            /// without it asks first and gets 1, then group B with it gets 2 for source copy 1 and
            /// 3 for source copy 2, while A keeps 1.
            /// </summary>
            public int GetCopy(int sourceCopy)
            {
                if (_useSourceCopyDuringResolution)
                {
                    int copy;
                    if (_sourceCopyLookup.TryGetValue(sourceCopy, out copy))
                    {
                        return copy;
                    }

                    copy = _getNextCopy();
                    _sourceCopyLookup[sourceCopy] = copy;
                    return copy;
                }
                // Zero marks an unassigned copy, since the counter issues numbers from 1.
                if (_copy == 0)
                {
                    _copy = _getNextCopy();
                }
                return _copy;
            }           
        }

        public void AddGroup(bool useSourceCopyDuringResolution, params string[] formNameArgs)
        {
            var group = new FormGroup(useSourceCopyDuringResolution, () =>
            {
                _nextCopy++;
                return _nextCopy;
            });
            // Dictionary.Add throws if a form name is already registered, even when only the case
            // differs.
            formNameArgs.ForEach(fn => _lookup.Add(fn, group));
        }

        public void AddGroup(params string[] formNameArgs)
        {
            AddGroup(false, formNameArgs);
        }

        public override DataSlot CreateSlot(DataSlot destSlot, Tuple<Binding, IDataElement> data, int sequence, ISlotFactory parentFactory = null)
        {
            if (parentFactory == null)
            {
                throw new ArgumentNullException("parentFactory", "The CustomFormGroupSlotFactory requires a parent slot factory to use by default");
            }

            DataSlot slot = parentFactory.CreateSlot(destSlot, data, sequence);
            DataSlot source = data.Item2.Slot;
            DataSlotSegment[] sourceSegments = source.Segments.ToArray();
            // The third source segment is the form; forms that are not registered keep the parent
            // factory's slot.
            DataSlotSegment formSegment = sourceSegments[2];
            FormGroup group;
            if (!_lookup.TryGetValue(formSegment.Id, out group))
            {
                return slot;
            }

            var copy = formSegment.Copy;
            if (formSegment.Id.Contains("X8825-2"))
            {
                // Page 2 of the form counts one copy higher in the address and income/expense
                // numbering; the group copy below still uses the unbumped copy.
                copy++;
            }

            if (destSlot.Id.Contains("RentalIncomeExpenses"))
            {
                _rentalIncomeExpenses.Add(Tuple.Create(data.Item2.Slot.LastSegment.OriginalElementGroup, data.Item2, ReplaceCopyOnSegment(slot, _xmlSegmentKey, group.GetCopy(formSegment.Copy)), copy));
                return null;
            }
            if (destSlot.Id.Contains("RentalAddress"))
            {
                _rentalAddresses.Add(Tuple.Create(data.Item2.Slot.LastSegment.OriginalElementGroup, data.Item2, ReplaceCopyOnSegment(slot, _xmlSegmentKey, group.GetCopy(formSegment.Copy)), copy));
                return null;
            }

            return ReplaceCopyOnSegment(slot, _xmlSegmentKey, group.GetCopy(formSegment.Copy));
        }

        public override void DoPostProcessing(DataSlotMappingNodeBuilder builder)
        {
            foreach (Tuple<int, IDataElement, DataSlot, int> item in _rentalAddresses.OrderBy(t => t.Item4).ThenBy(t => t.Item1))
            {
                //Hack for Rental Address : Since There are four fields for rental address , read 4 values and then for next address go to next copy. 
                //Finding the correct Copy for pivoted junction Rental Address
                int order = 0;
                if (item.Item4 == 1)
                {
                    order = item.Item1;
                }
                else
                {
                    // Integer division: page copy 2 with element group 10 gives 10 / 2 - 4 = 1,
                    // then (2 - 1) * 4 + 1 = 5; page copy 1 with group 3 goes straight to 3.
                    order = (item.Item1 / item.Item4) - 4;
                }
                int newOrder = (((item.Item4 - 1) * 4) + order);
                DataSlot currentSlot = ReplaceCopyOnSegment(item.Item3, "RentalAddress", newOrder);
                builder.Add(new DataElement(currentSlot, item.Item2.Value, item.Item2, item.Item2.Order));
            }

            foreach (Tuple<int, IDataElement, DataSlot, int> item in _rentalIncomeExpenses.OrderBy(t => t.Item4).ThenBy(t => t.Item1))
            {
                //Hack for Income Expense: Since There are four fields for Income Expenses, read 4 values and then for next Income and Expense go to next copy. 
                //Finding the correct Copy for pivoted junctions Rental Income and Rental Expenses
                int order = 0;
                if (item.Item4 == 1)
                {
                    order = item.Item1;
                }
                else
                {
                    order = (item.Item1 / item.Item4) - 4;
                }
                int newOrder = (((item.Item4 - 1) * 4) + order);
                DataSlot currentSlot = ReplaceCopyOnSegment(item.Item3, "RentalIncomeExpenses", newOrder);
                builder.Add(new DataElement(currentSlot, item.Item2.Value, item.Item2, item.Item2.Order));
            }

            // Only the held-back lists are cleared; the groups, their memoized copies and the
            // counter carry over to later calls.
            _rentalAddresses.Clear();
            _rentalIncomeExpenses.Clear();
        }
    }
}

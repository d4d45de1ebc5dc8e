/*
 * Caches every slot request and emits nothing at creation time; the output is built later.
 * CreateSlot lets the parent factory compute the base slot, then files the request as statement
 * data (forms 0STM-E1 and 0STM-E2) or Schedule E page one data. DoPostProcessing pairs each cached
 * amount with a cached description and adds both to the builder. Each element's property number
 * comes from the last letter of its entry, and its copy numbers are rewritten onto the result
 * slot. The two lists are instance state, so CreateSlot calls must come before the
 * DoPostProcessing call that drains them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Etl.Storage;

namespace Sollavo.Etl.Processing.Custom
{
    [Obsolete("All Schedule E processing is done in the ScheduleESlotFactory now")]
    public class ScheduleEStatementSlotFactory : CustomSlotFactoryBase
    {
        /// <summary>
        /// Returns null for every request; the real elements are added to the builder in
        /// DoPostProcessing.
        /// </summary>
        public override DataSlot CreateSlot(DataSlot destSlot, Tuple<Binding, IDataElement> data, int sequence, ISlotFactory parentFactory = null)
        {
            if (parentFactory == null)
            {
                throw new ArgumentNullException("parentFactory", "The ScheduleEStatementSlotFactory requires a parent slot factory to use by default");
            }

            // The parent's slot is computed now and kept as ComputedResult; it is the base whose
            // copies GetNewResultSlot rewrites later.
            var computedSlot = parentFactory.CreateSlot(destSlot, data, sequence);
            var cachedInfoForFormData = new CachedInfo
            {
                DestinationSlot = destSlot,
                Binding = data.Item1,
                Element = data.Item2,
                ComputedResult = computedSlot,
                Sequence = sequence
            };

            // Reading SourceFormIsStatement makes CachedInfo index the element's slot segments, so
            // the slot needs at least four segments.
            if (cachedInfoForFormData.SourceFormIsStatement)
            {
                _items.Add(cachedInfoForFormData);
            }
            else
            {
                _schEPg1Items.Add(cachedInfoForFormData);
            }
            return null;
        }

        public override void DoPostProcessing(DataSlotMappingNodeBuilder builder)
        {
            // Statement descriptions have entry TYPE and are keyed by entry copy. ToDictionary
            // throws if two descriptions on the same side of page one share a copy.
            if (_items.Count >= 1)
            {
                // NOTE: As an optimization, deal with and process 'page one' data in isolation from other items ...

                // [StatementType, Description]
                IDictionary<int, CachedInfo> statementTypeDescriptions = _items.Where(i => i.IsDescription && i.IsPageOne).ToDictionary(i => i.SourceEntryCopy, i => i);

                // ... isolate 'Amounts' that occur on Page One of the Statement ...
                CachedInfo[] pageOneStatements = _items.Where(i => !i.IsDescription && i.IsPageOne).ToArray();

                // ... process the 'Amounts' on Page One ...
                ProcessItems(builder, pageOneStatements, statementTypeDescriptions, isPageOne: true, isStatement: true);


                // [StatementType, Description]
                statementTypeDescriptions = _items.Where(i => i.IsDescription && !i.IsPageOne).ToDictionary(i => i.SourceEntryCopy, i => i);

                // ... isolate 'Amounts' that do not occur on Page One of the Statement ...
                CachedInfo[] nonPageOneStatements = _items.Where(i => !i.IsDescription && !i.IsPageOne).ToArray();

                // ... process the 'Amounts' not on Page One ...
                ProcessItems(builder, nonPageOneStatements, statementTypeDescriptions, false, true);

                // The list is cleared only after it has been processed, so a later pass starts
                // empty.
                _items.Clear();
            }

            // With fewer than two cached Schedule E items, nothing is emitted and the items stay
            // cached for a later call.
            if (_schEPg1Items.Count >= 2)
            {
                // [ScheduleE Page1.Description.Index, Description]
                IDictionary<int, CachedInfo> schedEDescriptions = _schEPg1Items.Where(i => i.IsSchEDescription)
                        .ToDictionary(i => i.Element.Slot.LastSegment.ElementGroup, i => i);

                // ... isolate the Schedule E 'Amounts' ...
                CachedInfo[] pageOneSchedEAmounts = _schEPg1Items.Where(i => !i.IsSchEDescription).ToArray();

                // ... process the Schedule E 'Amounts' ...
                ProcessItems(builder, pageOneSchedEAmounts, schedEDescriptions, /* isPageOne */ true, /* isStatement */ false);

                _schEPg1Items.Clear();
            }
        }

        /// <summary>
        /// Each amount looks up its description by entry copy for statements, or by the last
        /// segment's ElementGroup for Schedule E. The description, if found, is emitted before the
        /// amount, and both use the same property and entry copy.
        /// </summary>
        private void ProcessItems(DataSlotMappingNodeBuilder builder, IEnumerable<CachedInfo> amounts, IDictionary<int, CachedInfo> descriptions, bool isPageOne, bool isStatement)
        {
            foreach (CachedInfo amount in amounts)
            {
                CachedInfo description;
                // A missing description leaves this null, and only the amount is then emitted.
                descriptions.TryGetValue(isStatement ? amount.SourceEntryCopy : amount.Element.Slot.LastSegment.ElementGroup, out description);

                var property = 1;
                // The property is chosen by the last character of the entry id; any letter other
                // than A, B or C keeps property 1.
                var c = amount.SourceEntry[amount.SourceEntry.Length - 1];
                switch (c)
                {
                    case 'A':
                        // Off page one, each form copy spans three properties; for example copy 2
                        // gives A = 4, B = 5, C = 6.
                        property = isPageOne ? 1 : amount.SourceFormCopy * 3 - 2;
                        break;
                    case 'B':
                        // On page one the letters map straight to 1, 2 and 3.
                        property = isPageOne ? 2 : amount.SourceFormCopy * 3 - 1;
                        break;
                    case 'C':
                        property = isPageOne ? 3 : amount.SourceFormCopy * 3;
                        break;
                }

                if (description != null)
                {
                    DataSlot resultStatementSlot = GetNewResultSlot(description.ComputedResult, property, amount.SourceEntryCopy);
                    builder.Add(new DataElement(resultStatementSlot, description.Element.Value, description.Element, description.Element.Order));
                }

                DataSlot resultAmountSlot = GetNewResultSlot(amount.ComputedResult, property, amount.SourceEntryCopy);
                builder.Add(new DataElement(resultAmountSlot, amount.Element.Value, amount.Element, amount.Element.Order));
            }
        }

        /// <summary>
        /// Rewrites the PropertyRealEstAndRoyaltyGroup copy to the property number, then the Other
        /// copy to the entry copy. For example, entry copy 3 of a B amount on page one gives group
        /// copy 2 and Other copy 3.
        /// </summary>
        private DataSlot GetNewResultSlot(DataSlot slot, int property, int sourceEntryCopy)
        {
            DataSlot s1 = ReplaceCopyOnSegment(slot, "PropertyRealEstAndRoyaltyGroup", property);
            return ReplaceCopyOnSegment(s1, "Other", sourceEntryCopy);
        }

        private readonly IList<CachedInfo> _items = new List<CachedInfo>();
        private readonly IList<CachedInfo> _schEPg1Items = new List<CachedInfo>();

        /// <summary>
        /// Holds one CreateSlot request. The form-related properties read segment 2 of the
        /// element's slot as the form and segment 3 as the entry.
        /// </summary>
        private class CachedInfo
        {
            public DataSlot DestinationSlot { get; set; }
            public Binding Binding { get; set; }
            public IDataElement Element { get; set; }
            public int Sequence { get; set; }
            public DataSlot ComputedResult { get; set; }

            public bool IsPageOne { get { return SourceForm == "0STM-E1"; } }
            public bool SourceFormIsStatement { get { return SourceForm == "0STM-E1" || SourceForm == "0STM-E2"; } }
            private string SourceForm { get { ExtractData(); return _sourceSegments[2].Id; } }
            public int SourceFormCopy { get { ExtractData(); return _sourceSegments[2].Copy; } }
            public int SourceEntryCopy { get { ExtractData(); return _sourceSegments[3].Copy; } }
            public string SourceEntry { get { ExtractData(); return _sourceSegments[3].Id; } }
            public bool IsDescription { get { ExtractData(); return SourceEntry == "TYPE"; } }
            /// <summary>
            /// Schedule E descriptions are entries starting with X-19 and ending in A, B or C; all
            /// other Schedule E items count as amounts.
            /// </summary>
            public bool IsSchEDescription { get { ExtractData(); return SourceEntry.StartsWith("X-19") && (SourceEntry.EndsWith("A") || SourceEntry.EndsWith("B") || SourceEntry.EndsWith("C")); } }

            private bool _dataExtracted;
            private DataSlotSegment[] _sourceSegments;

            /// <summary>
            /// Copies the segments once, on first use; later reads reuse the array, so later
            /// changes to the element's slot are not seen.
            /// </summary>
            private void ExtractData()
            {
                if (_dataExtracted)
                {
                    return;
                }

                _sourceSegments = Element.Slot.Segments.ToArray();
                _dataExtracted = true;
            }
        }
    }
}

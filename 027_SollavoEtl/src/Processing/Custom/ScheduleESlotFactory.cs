/*
 * Holds back every Schedule E element until post processing and then renumbers it into property
 * groups. CreateSlot lets the parent factory compute each destination slot and wraps that result
 * with its source data in a CachedInfo. It sorts the CachedInfo into one of three caches by the
 * source form read from the element's slot, and returns null so nothing is written yet.
 * DoPostProcessing writes the non-spawnable schedule items first, then their statement items, then
 * the spawnable pages. It rewrites copies on the PropertyRealEstAndRoyaltyGroup segment, and for
 * some items on the Other segment, through ReplaceCopyOnSegment. On a normal return all three
 * caches are empty, so the next batch starts fresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Etl.Processing.Custom
{
    /// <summary>
    /// Slot factory for Ohio Schedule E
    /// </summary>
    public class ScheduleESlotFactory : CustomSlotFactoryBase
    {
        #region Fields

        /// <summary>
        /// Items from any form other than the non-spawnable schedule or the two statement pages.
        /// Only those from the spawnable SCH-E-1 form can be written in post processing; the rest
        /// are dropped when the list is cleared.
        /// </summary>
        private readonly IList<CachedInfo> _schEProperties = new List<CachedInfo>();

        /// <summary>
        /// Items from the statement pages 0STM-E1 and 0STM-E2, later paired into description and
        /// amount lines.
        /// </summary>
        private readonly IList<CachedInfo> _schEStatementProperties = new List<CachedInfo>();

        /// <summary>
        /// Items whose source form is SCH-E&amp;1; when any exist, they also set how many property
        /// numbers the spawnable pages skip.
        /// </summary>
        private readonly IList<CachedInfo> _nonSpawnableSchEProperties = new List<CachedInfo>();

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Creates the slot.
        /// </summary>
        /// <param name="destSlot">
        /// The dest slot.
        /// </param>
        /// <param name="data">The data.</param>
        /// <param name="sequence">
        /// The sequence.
        /// </param>
        /// <param name="parentFactory">The parent factory.</param>
        /// <returns>
        /// The data slot.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">The parent factory is missing.</exception>
        public override DataSlot CreateSlot(
            DataSlot destSlot,
            Tuple<Binding, IDataElement> data,
            int sequence,
            ISlotFactory parentFactory)
        {
            // The parent computes every slot this factory later renumbers, so a missing parent is
            // rejected before anything is cached.
            if (parentFactory == null)
            {
                throw new ArgumentNullException(
                    @"parentFactory",
                    @"The ScheduleESlotFactory requires a parent slot factory to use by default");
            }

            DataSlot computedResult = parentFactory.CreateSlot(destSlot, data, sequence);

            var cachedInfo = new CachedInfo
            {
                DestinationSlot = destSlot,
                Binding = data.Item1,
                Element = data.Item2,
                ComputedResult = computedResult,
                Sequence = sequence
            };

            // The form tests read segment index 2 of the element's slot, so that slot needs at
            // least three segments; a form matching none of the named ones lands in
            // _schEProperties.
            if (cachedInfo.SourceFormIsNonSpawnableSchE)
            {
                _nonSpawnableSchEProperties.Add(cachedInfo);
            }
            else if (cachedInfo.SourceFormIsStatement)
            {
                _schEStatementProperties.Add(cachedInfo);
            }
            else
            {
                _schEProperties.Add(cachedInfo);
            }

            // Null means nothing is written now; DoPostProcessing emits the cached item later with
            // a renumbered slot.
            return null;
        }

        /// <summary>
        /// Does the post processing as supported by the given mapper. Custom mappers that are not able
        /// to add pieces as they are created should use this method to add any remaining elements.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public override void DoPostProcessing(DataSlotMappingNodeBuilder builder)
        {
            // Property numbers taken by non-spawnable items; spawnable pages number on from here,
            // or from 0 when there are none.
            int startingProperty = 0;

            if (_nonSpawnableSchEProperties.Count > 0)
            {
                // Counts items whose binding source ends in an X-TYPE entry for A, B or C. For
                // example, two such entries give 2, so the first spawnable property becomes 3.
                startingProperty = GetPropertyCount(_nonSpawnableSchEProperties);

                IDictionary<char, List<CachedInfo>> scheduleProperties
                    = GroupUpScheduleItems(_nonSpawnableSchEProperties);

                // The three column groups are numbered 1, 2 and 3 here, whatever count was just
                // taken.
                ProcessNonSpawnableSchEItems(scheduleProperties, builder);

                // Statement items are only written when non-spawnable schedule items exist;
                // without them the statement list is dropped below.
                if (_schEStatementProperties.Count > 0)
                {
                    ProcessNonSpawnableSchEStatementItems(_schEStatementProperties, builder);
                }

                _nonSpawnableSchEProperties.Clear();
            }

            // Cleared even when it was never written, so statement items do not carry over to a
            // later pass.
            _schEStatementProperties.Clear();

            if (_schEProperties.Count == 0)
            {
                return;
            }

            var propertyPageItems = new Dictionary<int, List<CachedInfo>>();

            // Page keys are copies 0 to Count - 1 of the spawnable SCH-E-1 form. Items from other
            // forms, or with a higher copy, are not picked up and are lost at the final Clear.
            for (int i = 0; i < _schEProperties.Count; i++)
            {
                List<CachedInfo> items
                    = _schEProperties.Where(i1 => i1.SourceFormIsSpawnableSchE && (i1.SourceFormCopy == i)).ToList();

                if (items.Count != 0)
                {
                    propertyPageItems.Add(i, items);
                }
            }

            int propertyNum = startingProperty;

            // Each page uses three property numbers, one per column A, B and C, even when a column
            // is empty. With startingProperty 2 and pages for copies 0 and 1, page 0 gets 3, 4, 5
            // and page 1 gets 6, 7, 8.
            foreach (var propertyPage in propertyPageItems)
            {
                List<CachedInfo> page1Items = propertyPage.Value.ToList();

                var repProperties = new List<CachedInfo>();
                var carryProperties = new List<CachedInfo>();
                var matProperties = new List<CachedInfo>();

                // An item is filed by the last letter of its element's last segment id; one ending
                // in none of A, B or C is not written.
                foreach (CachedInfo item in page1Items)
                {
                    if (item.Element.Slot.LastSegment.Id.EndsWith("A"))
                    {
                        repProperties.Add(item);
                    }

                    if (item.Element.Slot.LastSegment.Id.EndsWith("B"))
                    {
                        carryProperties.Add(item);
                    }

                    if (item.Element.Slot.LastSegment.Id.EndsWith("C"))
                    {
                        matProperties.Add(item);
                    }
                }

                var tempPropertyDict = new Dictionary<char, List<CachedInfo>>
                {
                    { 'A', repProperties }, { 'B', carryProperties }, { 'C', matProperties }
                };

                foreach (var tempProperty in tempPropertyDict)
                {
                    char currentProperty = tempProperty.Key;
                    propertyNum++;

                    // If several OtherExpenseDescription items share a column, the sequence of the
                    // last one wins. With none, OtherExpenseAmt items get copy 0 on the Other
                    // segment.
                    int otherExpenseDescriptionCopy = 0;
                    List<CachedInfo> items = tempProperty.Value;
                    foreach (CachedInfo item in items)
                    {
                        if (item.DestinationSlot.LastSegment.Id.Equals("OtherExpenseDescription"))
                        {
                            otherExpenseDescriptionCopy = item.Sequence;
                        }
                    }

                    foreach (CachedInfo item in items)
                    {
                        // A mismatch between the entry's trailing letter and the column ends all
                        // post processing at once, not just this item, and drops the cache.
                        char propertyIndicator = item.SourceEntry[item.SourceEntry.Length - 1];
                        // The letter tested comes from the entry segment at index 3, not from the
                        // last segment used for filing. Elements already added to the builder stay
                        // there when this returns.
                        if (propertyIndicator != currentProperty)
                        {
                            _schEProperties.Clear();
                            return;
                        }

                        DataSlot dataSlot;
                        // Other expense amounts go on the Other line of their description, using
                        // the copy found above; every other item only gets its property number.
                        if (item.DestinationSlot.LastSegment.Id.Equals("OtherExpenseAmt"))
                        {
                            dataSlot = GetNewSchEResultSlot(item.ComputedResult, propertyNum, otherExpenseDescriptionCopy);
                        }
                        else
                        {
                            dataSlot = GetNewResultSlot(item.ComputedResult, propertyNum);
                        }

                        // Value, source element and order are carried over unchanged; only the
                        // slot is renumbered.
                        builder.Add(new DataElement(dataSlot, item.Element.Value, item.Element, item.Element.Order));
                    }
                }
            }

            _schEProperties.Clear();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Processes the grouped schedule items
        /// </summary>
        /// <param name="scheduleProperties">List of nodes that aren't from a spawnable schedule</param>
        /// <param name="builder">The builder.</param>
        private void ProcessNonSpawnableSchEItems(
            IDictionary<char, List<CachedInfo>> scheduleProperties,
            DataSlotMappingNodeBuilder builder)
        {
            // Non-spawnable items start at property 1 regardless of how many X-TYPE entries were
            // counted.
            const int startingProperty = 0;

            ProcessScheduleItems(startingProperty, scheduleProperties, builder);
        }

        /// <summary>
        /// Pairs descriptions with amounts for each statement page, 0STM-E1 first. Page two's
        /// property numbers continue after the count of page-one descriptions, so with 2
        /// descriptions on page one, page two's columns start at property 3.
        /// </summary>
        private void ProcessNonSpawnableSchEStatementItems(
            ICollection<CachedInfo> statementItems, 
            DataSlotMappingNodeBuilder builder)
        {
            // Descriptions are TYPE entries keyed by the copy of the entry segment; ToDictionary
            // throws when two of them on one page share that copy.
            Dictionary<int, CachedInfo> descriptions = statementItems.Where(i => i.IsDescription && i.IsPageOne).ToDictionary(i => i.SourceEntryCopy, i => i);
            CachedInfo[] amounts = statementItems.Where(i => i.IsAmountItemEntry && i.IsPageOne).ToArray();

            ProcessItems(0, descriptions, amounts, builder);

            int startingProperty = descriptions.Count;

            descriptions = statementItems.Where(i => i.IsDescription && !i.IsPageOne).ToDictionary(i => i.SourceEntryCopy, i => i);
            amounts = statementItems.Where(i => i.IsAmountItemEntry && !i.IsPageOne).ToArray();

            ProcessItems(startingProperty, descriptions, amounts, builder);

            // The collection passed in is the cached field itself, so this empties
            // _schEStatementProperties.
            statementItems.Clear();
        }

        /// <summary>
        /// Matches each amount to the description with the same entry copy and files the pair under
        /// column A, B or C. It writes both under that column's property number, with a running
        /// line number on the Other segment.
        /// </summary>
        private void ProcessItems(int startingPropertyNum, IDictionary<int, CachedInfo> descriptions, CachedInfo[] amounts, DataSlotMappingNodeBuilder builder )
        {
            var propertyA = new List<Tuple<CachedInfo, CachedInfo>>();
            var propertyB = new List<Tuple<CachedInfo, CachedInfo>>();
            var propertyC = new List<Tuple<CachedInfo, CachedInfo>>();

            foreach (CachedInfo amount in amounts)
            {
                CachedInfo descriptionNode;
                descriptions.TryGetValue(amount.SourceEntryCopy, out descriptionNode);

                // An amount with no matching description aborts post processing with an
                // EtlException, before the caches are cleared.
                if (descriptionNode == null)
                {
                    throw new EtlException("SCH-E&1 : Unable to match amount to description");
                }

                if (amount.Element.Slot.LastSegment.Id.EndsWith("A"))
                {
                    propertyA.Add(new Tuple<CachedInfo, CachedInfo>(descriptionNode, amount));
                }

                if (amount.Element.Slot.LastSegment.Id.EndsWith("B"))
                {
                    propertyB.Add(new Tuple<CachedInfo, CachedInfo>(descriptionNode, amount));
                }

                if (amount.Element.Slot.LastSegment.Id.EndsWith("C"))
                {
                    propertyC.Add(new Tuple<CachedInfo, CachedInfo>(descriptionNode, amount));
                }
            }

            var tempPropertyDict = new Dictionary<char, List<Tuple<CachedInfo, CachedInfo>>>
            {
                { 'A', propertyA }, { 'B', propertyB }, { 'C', propertyC }
            };

            int propertyNum = startingPropertyNum;

            foreach (var tempProperty in tempPropertyDict)
            {
                char currentProperty = tempProperty.Key;
                // Each column takes the next property number even when it is empty.
                propertyNum++;

                int amountCopy = 0;
                List<Tuple<CachedInfo, CachedInfo>> items = tempProperty.Value;

                foreach (Tuple<CachedInfo, CachedInfo> item in items)
                {
                    char propertyIndicator = item.Item2.SourceEntry[item.Item2.SourceEntry.Length - 1];
                    // A mismatched letter only skips this pair here and does not use up a line
                    // number.
                    if (propertyIndicator != currentProperty)
                    {
                        continue;
                    }

                    // Line numbers restart at 1 per column: two matching pairs in column B get
                    // Other copies 1 and 2. The description is written before its amount, and a
                    // description paired with several amounts is written once per amount.
                    amountCopy++;
                    DataSlot dataSlotAmt = GetNewSchEResultSlot(item.Item1.ComputedResult, propertyNum, amountCopy);
                    builder.Add(new DataElement(dataSlotAmt, item.Item1.Element.Value, item.Item1.Element, item.Item1.Element.Order));

                    DataSlot dataSlotText = GetNewSchEResultSlot(item.Item2.ComputedResult, propertyNum, amountCopy);
                    builder.Add(new DataElement(dataSlotText, item.Item2.Element.Value, item.Item2.Element, item.Item2.Element.Order));
                }
            }
        }

        /// <summary>
        /// Writes each column under the next property number, keeping the Other copy that each
        /// item's element already had in its last segment.
        /// </summary>
        private void ProcessScheduleItems(
            int startPropertyNum,
            IEnumerable<KeyValuePair<char, List<CachedInfo>>> scheduleProperties,
            DataSlotMappingNodeBuilder builder)
        {
            foreach (var scheduleProperty in scheduleProperties)
            {
                char currentProperty = scheduleProperty.Key;

                startPropertyNum++;

                List<CachedInfo> settings = scheduleProperty.Value;

                foreach (CachedInfo setting in settings)
                {
                    char propertyIndicator = setting.SourceEntry[setting.SourceEntry.Length - 1];

                    // This is a return, not a continue: the first mismatched letter stops the
                    // remaining columns too, while DoPostProcessing still goes on to statement and
                    // spawnable items.
                    if (propertyIndicator != currentProperty)
                    {
                        return;
                    }

                    DataSlot dataSlot = GetNewSchEResultSlot(setting.ComputedResult, startPropertyNum, setting.Element.Slot.LastSegment.Copy);

                    builder.Add(new DataElement(dataSlot, setting.Element.Value, setting.Element, setting.Element.Order));
                }
            }
        }

        /// <summary>
        /// Takes the generic list of nodes and groups the like nodes up by property
        /// </summary>
        /// <param name="scheduleNodes">The schedule nodes.</param>
        /// <returns> Dictionary</returns>
        private static IDictionary<char, List<CachedInfo>> GroupUpScheduleItems(
            IEnumerable<CachedInfo> scheduleNodes)
        {
            var propertyA = new List<CachedInfo>();
            var propertyB = new List<CachedInfo>();
            var propertyC = new List<CachedInfo>();

            foreach (CachedInfo setting in scheduleNodes)
            {
                if (setting.Element.Slot.LastSegment.Id.EndsWith("A"))
                {
                    propertyA.Add(setting);
                }

                if (setting.Element.Slot.LastSegment.Id.EndsWith("B"))
                {
                    propertyB.Add(setting);
                }

                if (setting.Element.Slot.LastSegment.Id.EndsWith("C"))
                {
                    propertyC.Add(setting);
                }
            }

            Dictionary<char, List<CachedInfo>> scheduleProperties = new Dictionary<char, List<CachedInfo>>
            {
                { 'A', propertyA }, { 'B', propertyB }, { 'C', propertyC }
            };

            return scheduleProperties;
        }

        /// <summary>
        /// Sets the property number on PropertyRealEstAndRoyaltyGroup first, then the line number
        /// on Other.
        /// </summary>
        private DataSlot GetNewSchEResultSlot(DataSlot slot, int property, int sourceEntryCopy)
        {
            DataSlot newSlot = GetNewResultSlot(slot, property);

            return ReplaceCopyOnSegment(newSlot, "Other", sourceEntryCopy);
        }

        /// <summary>
        /// Every caller here passes a property number as sourceEntryCopy.
        /// </summary>
        private DataSlot GetNewResultSlot(DataSlot slot, int sourceEntryCopy)
        {
            return ReplaceCopyOnSegment(slot, "PropertyRealEstAndRoyaltyGroup", sourceEntryCopy);
        }

        /// <summary>
        /// Reads the binding's source slot, not the element's slot, and counts every matching item,
        /// so repeated X-TYPE entries each add one.
        /// </summary>
        private static int GetPropertyCount(IEnumerable<CachedInfo> scheduleItems)
        {
            int propertyCount = 0;
            foreach (CachedInfo item in scheduleItems)
            {
                string segmentId = item.Binding.Source.LastSegment.Id;
                if (segmentId.StartsWith("X-TYPE"))
                {
                    if (segmentId.EndsWith("A") || segmentId.EndsWith("B") || segmentId.EndsWith("C"))
                    {
                        propertyCount++;
                    }
                }
            }

            return propertyCount;
        }
        #endregion

        #region Nested type: CachedInfo

        /// <summary>
        /// One cached element together with the slot the parent factory computed for it. Its source
        /// properties read the element's slot by fixed position: index 2 for the form and index 3
        /// for the entry, so entry reads need at least four segments.
        /// </summary>
        private class CachedInfo
        {
            #region Fields

            private bool _dataExtracted;

            private DataSlotSegment[] _sourceSegments;

            #endregion

            #region Public Properties

            public DataSlot DestinationSlot { get; set; }

            public Binding Binding { get; set; }

            public IDataElement Element { get; set; }

            public int Sequence { get; set; }

            public DataSlot ComputedResult { get; set; }

            /// <summary>
            /// Statement page one; a cached statement item failing this test is treated as page
            /// two, because only the two statement forms reach that list.
            /// </summary>
            public bool IsPageOne
            {
                get
                {
                    return SourceForm == "0STM-E1";
                }
            }

            public bool SourceFormIsStatement
            {
                get
                {
                    return SourceForm == "0STM-E1" || SourceForm == "0STM-E2";
                }
            }

            public bool SourceFormIsNonSpawnableSchE
            {
                get
                {
                    return SourceForm == "SCH-E&1";
                }
            }

            public bool SourceFormIsSpawnableSchE
            {
                get
                {
                    return SourceForm == "SCH-E-1";
                }
            }

            private string SourceForm
            {
                get
                {
                    ExtractData();
                    return _sourceSegments[2].Id;
                }
            }

            public int SourceFormCopy
            {
                get
                {
                    ExtractData();
                    return _sourceSegments[2].Copy;
                }
            }

            public int SourceEntryCopy
            {
                get
                {
                    ExtractData();
                    return _sourceSegments[3].Copy;
                }
            }

            public string SourceEntry
            {
                get
                {
                    ExtractData();
                    return _sourceSegments[3].Id;
                }
            }

            public bool IsDescription
            {
                get
                {
                    ExtractData();
                    return SourceEntry == "TYPE";
                }
            }

            public bool IsAmountItemEntry
            {
                get
                {
                    ExtractData();
                    return SourceEntry.StartsWith("AMOUNT-") && (SourceEntry.EndsWith("A") || SourceEntry.EndsWith("B") || SourceEntry.EndsWith("C"));
                }
            }

            public bool IsSchEDescription
            {
                get
                {
                    ExtractData();
                    return SourceEntry.StartsWith("X-19") && (SourceEntry.EndsWith("A") || SourceEntry.EndsWith("B") || SourceEntry.EndsWith("C"));
                }
            }

            #endregion

            #region Methods

            /// <summary>
            /// Copies the element's segments on first use only; later reads reuse the array, so a
            /// later change to Element is not seen.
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

            #endregion
        }

        #endregion
    }
}

namespace Sollavo.Etl.Processing.Custom
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// This class handles mapping of Schedule B for Form 510
    /// </summary>
    public class MDForm510ScheduleBSlotFactory : CustomSlotFactoryBase
    {
        /// <summary>
        /// Each id is compared against the last segment of the source value's parent slot, so a
        /// value belongs to a schedule only when its immediate parent is that schedule.
        /// </summary>
        private const string IndividualMembersSlotId = "MD510-3A";
        private const string FiduciaryMembersSlotId = "MD510-3B";
        private const string PassThroughMembersSlotId = "MD510-3C";
        private const string CorpMembersSlotId = "MD510-3D";
        private const string TotalTaxEntryName = "TOTTAX";
        private const string TotalCreditEntry = "TOTCRED";
        
        // One list per schedule (3A, 3B etc), each holding tuples of values in the order they came in
        private readonly List<Tuple<DataSlot, Binding, IDataElement, int>> individualItems = new List<Tuple<DataSlot, Binding, IDataElement, int>>();
        private readonly List<Tuple<DataSlot, Binding, IDataElement, int>> fiduciaryItems = new List<Tuple<DataSlot, Binding, IDataElement, int>>();
        private readonly List<Tuple<DataSlot, Binding, IDataElement, int>> passThroughItems = new List<Tuple<DataSlot, Binding, IDataElement, int>>();
        private readonly List<Tuple<DataSlot, Binding, IDataElement, int>> corpItems = new List<Tuple<DataSlot, Binding, IDataElement, int>>();

        // ReSharper disable once RedundantTypeArgumentsOfMethod
        private readonly IDictionary<string, List<Tuple<DataSlot, Binding, IDataElement, int>>> schedules = new Dictionary<string, List<Tuple<DataSlot, Binding, IDataElement, int>>>();

        /// <summary>
        /// Values of the four member schedules are held back by returning null and only emitted in
        /// DoPostProcessing, once every copy has been seen and can be renumbered.
        /// </summary>
        public override DataSlot CreateSlot(DataSlot destSlot, Tuple<Binding, IDataElement> data, int sequence, ISlotFactory parentFactory = null)
        {
            // The parent factory runs for every value, so held-back items keep the destination
            // slot it produced and only their copy numbers are rewritten later.
            var itemSlot = parentFactory.CreateSlot(destSlot, data, sequence);

            // The checks are exclusive and ordered; a value matching one schedule id is stored
            // once and never reaches the later checks.
            if (data.Item2.Slot.Parent.LastSegment.Id.Equals(IndividualMembersSlotId))
            {
                individualItems.Add(new Tuple<DataSlot, Binding, IDataElement, int>(itemSlot, data.Item1, data.Item2, sequence));
                return null;
            }


            if (data.Item2.Slot.Parent.LastSegment.Id.Equals(FiduciaryMembersSlotId))
            {
                fiduciaryItems.Add(new Tuple<DataSlot, Binding, IDataElement, int>(itemSlot, data.Item1, data.Item2, sequence));
                return null;
            }

            if (data.Item2.Slot.Parent.LastSegment.Id.Equals(PassThroughMembersSlotId))
            {
                passThroughItems.Add(new Tuple<DataSlot, Binding, IDataElement, int>(itemSlot, data.Item1, data.Item2, sequence));
                return null;
            }


            if (data.Item2.Slot.Parent.LastSegment.Id.Equals(CorpMembersSlotId))
            {
                corpItems.Add(new Tuple<DataSlot, Binding, IDataElement, int>(itemSlot, data.Item1, data.Item2, sequence));
                return null;
            }

            // Values outside the schedules are left to the default mapping context
            return itemSlot;
        }

        /// <summary>
        /// Runs after all CreateSlot calls; nothing held back by CreateSlot is added to the builder
        /// unless it is emitted here.
        /// </summary>
        public override void DoPostProcessing(DataSlotMappingNodeBuilder builder)
        {
            // Build a dictionary for ease of working with MD510-3A, MD510-3B, etc.
            BuildScheduleDictionary();
            // With no schedule values captured there is nothing to renumber and the builder is
            // left untouched.
            if (schedules.Count == 0)
            {
                return;
            }
            // Now Create grouping for each of 3A, 3B, 3C, 3D
            foreach (var schedule in schedules)
            {
                ProcessSchedule(schedule.Value, builder);
            }

            schedules.Values.ForEach(items => items.Clear());
            schedules.Clear();
        }

        /// <summary>
        /// Build dictionary with following structure
        /// Key = MD510-3A, MD510-3B, MD510-3C, MD510-3D. Value = List of elements mapped for that schedule
        /// </summary>
        private void BuildScheduleDictionary()
        {
            // Empty lists are left out so ProcessSchedule only runs for schedules that actually
            // received values. Post processing clears the lists and the dictionary afterwards, so
            // each pass builds it anew.
            if (individualItems.Count > 0)
            {
                schedules.Add(IndividualMembersSlotId, individualItems);
            }
            if (fiduciaryItems.Count > 0)
            {
                schedules.Add(FiduciaryMembersSlotId, fiduciaryItems);
            }
            if (passThroughItems.Count > 0)
            {
                schedules.Add(PassThroughMembersSlotId, passThroughItems);
            }
            if (corpItems.Count > 0)
            {
                schedules.Add(CorpMembersSlotId, corpItems);
            }

        }

        /// <summary>
        /// Processes each of 3A, 3B, 3C, 3D
        /// </summary>
        private void ProcessSchedule(IEnumerable<Tuple<DataSlot, Binding, IDataElement, int>> schedule, DataSlotMappingNodeBuilder builder)
        {
            // e.g. we know there can be only 4 copies of schedule B, so few less iterations
            var totalScheduleCopies = -1;

            // Finds the highest copy number in the schedule; it stays -1 when the list is empty,
            // so the copy loop below never runs.
            foreach (var itm in schedule.Where(itm => itm.Item3.Slot.Parent.LastSegment.Copy > totalScheduleCopies))
            {
                totalScheduleCopies = itm.Item3.Slot.Parent.LastSegment.Copy;
            }
            // Group entire schedule by Schedule copy number. e.g. MD510-3A,Copy 1, MD510-3A Copy2 etc
            var elementGroup = 0;
            // Key: Schedule copy number. Value: Element groups of that copy, including TOTTAX and TOTCRED
            // Integer key value ensures this dictionaries are sorted on Key Value, which is the copy number. 
            // HAPPILY Dictionary keeps order for up to 4 items: https://stackoverflow.com/questions/3633803/whats-the-order-in-which-c-sharp-dictionaries-return-values
            var scheduleCopyToItemsMapping = new Dictionary<
                int,
                Dictionary<
                    int,
                    Dictionary<
                        int,
                        List<Tuple<DataSlot, Binding, IDataElement, int>>>>>();

            // Copies are walked in ascending order, which makes the running elementGroup advance
            // from one copy's range into the next.
            for (var copy = 1; copy <= totalScheduleCopies; copy++)
            {
                var singleSchedule = schedule.Where(i1 => i1.Item3.Slot.Parent.LastSegment.Copy == copy).ToList();
                if (singleSchedule.Count == 0)
                {
                    // We don't care of its missing. Say we are processiong Schedule B, and Individual, Fiduciary, PassThroughincome are there but Corp income is not there. 
                    // In this case, for 4th schedule B, there wont be any identified ElementValues. We need to continue to next copy
                    continue;
                }

                // Holds the details about MD510-3[A/B/C/D] for the current copy. We can discard these after processing. We are adding these first
                // Key = Element group, Value = Items of that element group.
                // Since these have to be processed in sequence, we can extract it orders by order inserted. We can skip OrderBy in extraction here
                var eachScheduleMapping = new Dictionary<
                    int, 
                    Dictionary<
                        int,
                        List<Tuple<DataSlot, Binding, IDataElement, int>>
                        >
                    >();


                // First get schedule with TOTTAX. This is identified as last three/four elements in group. So need to figure out ordinal key
                var ordinalKey = 20;
                // The TOTTAX group marks where this copy's range of element groups starts; if it
                // is absent, elementGroup carries over from the previous copy.
                var totTaxResult = singleSchedule.Where(i => i.Item3.Slot.LastSegment.Id.Equals(TotalTaxEntryName));
                if (totTaxResult.Any())
                {
                    elementGroup = totTaxResult.First().Item3.Slot.LastSegment.ElementGroup;
                    // The window grows by one group per total line found, so a copy with both
                    // TOTTAX and TOTCRED spans 22 groups, e.g. starting at group 3 it covers 3 to
                    // 24.
                    ordinalKey = ordinalKey + 1;
                }

                // Process TOTCRED, If Item 13 has value, but Item 14 is empty and contribution was entered. TOTCRED has been validated against contribution errors in earlier validation. So now if TOTCRED exists, then add existing logic. If not do nothing
                var totCreditResult = singleSchedule.Where(i => i.Item3.Slot.LastSegment.Id.Equals(TotalCreditEntry));
                // Only the first TOTCRED match is read; further matches do not move the start.
                if (totCreditResult.Any())
                {
                    // TOTCRED could be 2 element groups after TOTTAX or same element group as TOTTAX. We want to take lower value
                    if (elementGroup > totCreditResult.First().Item3.Slot.LastSegment.ElementGroup)
                    {
                        elementGroup = totCreditResult.First().Item3.Slot.LastSegment.ElementGroup;
                    }
                    ordinalKey = ordinalKey + 1;
                }

                // Exclusive upper bound of the group window; the next copy starts here, so windows
                // of consecutive copies never overlap.
                var end = elementGroup + ordinalKey;

                // Groups outside the window are never emitted, even if they carry this copy's
                // number.
                for(var j=elementGroup; j<end; j++)
                {
                    // Not all schedules are completed. Some of them could be empty. e.g. if someone entered 3A, 3C, 3D but not 3B, we need to handle it gracefully.
                    var resultFor3ABC = singleSchedule.Where(i => i.Item3.Slot.LastSegment.ElementGroup == j).ToList();

                    if(resultFor3ABC.Count==0)
                    {
                        // skip this ElementGroup, there's nothing here to map
                        continue;
                    }
                    var eachGroup = new Dictionary<int, List<Tuple<DataSlot, Binding, IDataElement, int>>>
                    {
                        {j, resultFor3ABC}
                    };
                    // Keyed by the element group, which later becomes the Member copy number in
                    // the output slot.
                    eachScheduleMapping.Add(j, eachGroup);
                }

                // Add the schedule copy number and its mapping
                scheduleCopyToItemsMapping.Add(copy, eachScheduleMapping);
                // Now update Element Group to end so we can consider next schedule
                elementGroup = end;
            }

            // Every copy may have been skipped for lacking values, leaving nothing to emit.
            if (scheduleCopyToItemsMapping.Count == 0)
            {
                return;
            }

            // Now that we have all 4 schedules for 3A-3D mapped, we can start shifting and mapping then to new DataSlot (destination)
            foreach (var eachScheduleMapping in scheduleCopyToItemsMapping)
            {
                foreach (var each5Items in eachScheduleMapping.Value)
                {
                    // The element group number, not the schedule copy, is what the output Member
                    // segment is numbered by.
                    var schNo = each5Items.Key;
                    var elementMapping = each5Items.Value;
                    foreach (var tuple in elementMapping)
                    {
                        // For each element group, we want to update every nodes Member copy to the group number, so that after mapping it will be grouped by it in <Member> node
                        
                        foreach (var t in tuple.Value)
                        {
                            var existingSlot = t.Item1;
                            var value = t.Item3;
                            
                            // Now replace schedule count in Slot Info with this new schedule count
                            var newSlot = GetNewResultSlot(existingSlot, schNo);
                            // The original sequence is kept as the document order of the rebuilt
                            // element.
                            builder.Add(new DataElement(newSlot, value.Value, value, t.Item4));
                        }
                    }
                }
            }


        }

        /// <summary>
        /// The ScheduleB segment is pinned to copy 1 so all members fall under one schedule node,
        /// while Member takes the given group number.
        /// </summary>
        private DataSlot GetNewResultSlot(DataSlot slot, int order)
        {
            var newSlot = ReplaceCopyOnSegment(slot, "ScheduleB", 1); // We are just adding element named ScheduleB just to keep mapping grouped under it. If we didn't add this name the mapper which uses multi dim array will group everything under segment name "Schedule"
            return ReplaceCopyOnSegment(newSlot, "Member", order);
        }
    }
}

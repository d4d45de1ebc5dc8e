/*
 * Turns an input set of data elements into a new set laid out on destination slots. For each
 * element, every binding from the pool whose source is the element's slot files the element under
 * that binding's destination. Element-group numbers of repeated sources are then rewritten so that
 * copies do not collide. Finally a DataSlotMappingNodeBuilder builds the node tree, and a visitor
 * flattens it back into elements. The pool's bindings drive both the grouping and the group
 * adjustment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core;
using Sollavo.Etl.Processing.Visitors;

namespace Sollavo.Etl.Processing
{
    public class DataSlotMappingElementProcessor : IDataElementProcessor, IDataElementProcessor<IDataElementProcessorContext>
    {
        private readonly IBindingPool _pool;
        /// <summary>
        /// Destination slot mapped to every (binding, element) pair that targets it. This is the
        /// input to BuildModel. It persists across calls to Process.
        /// </summary>
        private readonly IDictionary<DataSlot, IList<Tuple<Binding, IDataElement>>> _dictionary =
            new Dictionary<DataSlot, IList<Tuple<Binding, IDataElement>>>();

        /// <summary>
        /// Destination slot mapped to the elements that carry an element group. It is filled by
        /// CacheNode and emptied at the end of AdjustElementGroupValues.
        /// </summary>
        private readonly Dictionary<DataSlot, IList<IDataElement>> _lookup =
            new Dictionary<DataSlot, IList<IDataElement>>();

        public DataSlotMappingElementProcessor(IBindingPool pool)
        {
            _pool = pool;
        }

        public string Name => "DataSlotMappingElementProcessor";

        public IDataElementSet Process(IDataElementProcessorContext context, IDataElementSet data)
        {
            // Empty input returns a fresh empty set and leaves both dictionaries untouched.
            if (!data.Elements.Any())
            {
                return new DictionaryDataElementSet();
            }

            // Grouping and group adjustment must finish before the model is built, because the
            // builder reads the adjusted ElementGroup values through the elements' slots.
            CreateMappingItems(data);

            var nodeBuilder = new DataSlotMappingNodeBuilder(context.TargetName, context.Session);

            nodeBuilder.BuildModel(_dictionary, _pool, context);

            var newElements = new DictionaryDataElementSet();

            nodeBuilder.Visit(new NodeToDataElementTransformingVisitor2(newElements));

            return newElements;
        }

        private void CreateMappingItems(IDataElementSet data)
        {
            var elements = data.Elements.ToList();

            foreach (IDataElement dataElement in elements)
            {
                IEnumerable<Binding> bindings = _pool.GetBindings(dataElement.Slot, BindingSelector.Source);

                foreach (Binding binding in bindings)
                {
                    // The new list argument is built on every call, even when the key already
                    // exists. Only the stored list is used.
                    var items = _dictionary.GetOrAdd(binding.Destination, new List<Tuple<Binding, IDataElement>>());

                    items.Add(Tuple.Create(binding, dataElement));
                }

                CacheNode(dataElement);
            }

            AdjustElementGroupValues();
        }

        /// <summary>
        /// Rewrites the ElementGroup on the last segment of each grouped element whose parent copy
        /// is 2 or more, so the groups of later copies come after those of earlier ones.
        /// </summary>
        private void AdjustElementGroupValues()
        {
            var tmpLookup = new Dictionary<DataSlot, Dictionary<DataSlot, List<DataSlot>>>();

            // Builds a table from source parent to destination to the source slots bound there. It
            // covers every binding in the pool, not only those hit by the current data.
            foreach (Binding binding in _pool.Items)
            {
                DataSlot sourceSlot = binding.Source;
                DataSlot sourceParent = sourceSlot.Parent;

                Dictionary<DataSlot, List<DataSlot>> parentLookup = tmpLookup.GetOrAdd(sourceParent,
                    () => new Dictionary<DataSlot, List<DataSlot>>());

                List<DataSlot> sourceList = parentLookup.GetOrAdd(binding.Destination, () => new List<DataSlot>());

                sourceList.Add(sourceSlot);
            }

            var adjustedElements = new HashSet<IDataElement>();

            foreach (KeyValuePair<DataSlot, IList<IDataElement>> kvp in _lookup)
            {
                DataSlot newParentSlot = kvp.Key;

                foreach (IDataElement element in kvp.Value)
                {
                    // An element bound to several destinations is adjusted only once.
                    if (!adjustedElements.Add(element))
                    {
                        continue;
                    }

                    DataSlot sourceSlot = element.Slot;
                    DataSlot sourceParent = sourceSlot.Parent;

                    // The copy of the element's parent instance. Copies 0 and 1 are left as they
                    // are.
                    int copy = sourceParent.LastSegment.Copy;

                    // The pre-adjustment group is saved for every element, including ones skipped
                    // below.
                    sourceSlot.LastSegment.OriginalElementGroup = sourceSlot.LastSegment.ElementGroup;

                    if (copy < 2)
                    {
                        continue;
                    }

                    DataSlotSegment lastSourceSegment = sourceSlot.LastSegment;

                    int originalGroup = lastSourceSegment.ElementGroup;

                    // The table is keyed by binding sources, so the instance parent is looked up
                    // through its non-instance form.
                    var findCopyList = tmpLookup.TryFind(sourceParent.ToNonInstanceSlot());

                    if (!findCopyList.IsSuccess)
                    {
                        continue;
                    }

                    var sourceList = findCopyList.Value.TryFind(newParentSlot);

                    if (!sourceList.IsSuccess)
                    {
                        continue;
                    }

                    // The number of pool sources under this parent that bind to this destination
                    // acts as the stride between copies.
                    int uniqueCount = sourceList.Value.Count;

                    // Worked example: originalGroup 6, copy 3 and uniqueCount 4 give znew 6 / 3 =
                    // 2 (integer division), so the group becomes 2 + 4 × 2 = 10.
                    int znew = originalGroup / copy;
                    int origOffset = znew + uniqueCount * (copy - 1);

                    lastSourceSegment.ElementGroup = origOffset;
                }
            }

            // Clearing _lookup means the next Process call adjusts only elements cached during
            // that call.
            tmpLookup.Clear();
            _lookup.Clear();
        }

        /// <summary>
        /// Only elements whose slot has an element group are cached, under every destination their
        /// bindings reach.
        /// </summary>
        private void CacheNode(IDataElement dataElement)
        {
            if (!dataElement.Slot.HasElementGroup())
            {
                return;
            }

            IEnumerable<Binding> bindings = _pool.GetBindings(dataElement.Slot, BindingSelector.Source);

            bindings.ForEach(b =>
            {
                _lookup.GetOrAdd(b.Destination, new List<IDataElement>())
                    .Add(dataElement);
            });
        }
    }
}

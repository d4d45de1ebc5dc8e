/*
 * Builds the slot-mapping node tree from destination slots and the (binding, element) pairs aimed
 * at each one. The number of cardinality junctions on the destination picks a default slot
 * factory. A custom factory registered for the destination's id prefix can take over, receiving
 * the default as its parent. Each resulting slot becomes a new DataElement added to the tree.
 * After all destinations are handled, custom factories post-process, and then occurrences are
 * sequenced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sollavo.Core;
using Sollavo.Etl.Model;
using Sollavo.Etl.Processing.Visitors;

namespace Sollavo.Etl.Processing
{
    public class DataSlotMappingNodeBuilder :
        ModelBuilderBase<DataSlotMappingNode>
    {
        /// <summary>
        /// Custom factories are looked up by destination slot id prefix for the session target this
        /// builder was created for.
        /// </summary>
        private readonly ISlotFactoryCache _customFactoryCache;
        private readonly ISlotFactory _directMapSlotFactory = new DirectMapSlotFactory();
        private readonly ISlotFactory _nCardinalitySlotFactory = new NCardinalitySlotFactory();
        private readonly ISlotFactory _oneCardinalitySlotFactory = new OneCardinalitySlotFactory();

        public DataSlotMappingNodeBuilder(string sessionTarget, IEtlSession session)
        {
            _customFactoryCache = new MefSlotFactoryCache(sessionTarget, session);
        }

        protected override DataSlotMappingNode CreateNode(DataSlotMappingNode parent, DataSlotSegment segment)
        {
            return new DataSlotMappingNode(parent, segment);
        }

        /// <summary>
        /// A null context leaves any previously set Context in place.
        /// </summary>
        public void BuildModel(IDictionary<DataSlot, IList<Tuple<Binding, IDataElement>>> dictionary, IBindingPool pool,
            IDataElementProcessorContext context = null)
        {
            if (context != null)
            {
                Context = context;
            }

            foreach (KeyValuePair<DataSlot, IList<Tuple<Binding, IDataElement>>> kvp in dictionary)
            {
                DataSlot destSlot = kvp.Key;
                IList<Tuple<Binding, IDataElement>> tuples = kvp.Value;

                // For example, a destination with no repeatable segments is mapped directly. One
                // junction uses the one-cardinality factory, and two or more use the N-cardinality
                // factory.
                switch (destSlot.CardinalityJunctionCount)
                {
                    case 0:
                        Process(destSlot, tuples, _directMapSlotFactory);
                        break;
                    case 1:
                        Process(destSlot, tuples, _oneCardinalitySlotFactory);
                        break;
                    default:
                        Process(destSlot, tuples, _nCardinalitySlotFactory);
                        break;
                }
            }

            // Post-processing runs once, after every destination is processed, so custom factories
            // see the whole tree.
            FinalizeProcessing();

            // this must run AFTER all nodes have been added
            Visit(new DataSlotMappingOccurrenceSequencer());
        }

        public IDataElementProcessorContext Context { get; private set; }

        private void FinalizeProcessing()
        {
            (_customFactoryCache.GetFactories()).ForEach(cf => cf.DoPostProcessing(this));
        }

        /// <summary>
        /// sequence counts every item, including ones skipped as empty. If items 1 and 3 have
        /// values and item 2 is empty, they get sequences 1 and 3.
        /// </summary>
        private void Process(DataSlot destSlot, IList<Tuple<Binding, IDataElement>> dataItems,
            ISlotFactory defaultSlotFactory)
        {
            int sequence = 0;

            foreach (var item in dataItems)
            {
                IDataElement dataElement = item.Item2;

                sequence++;

                if (!ProcessItem(dataElement))
                {
                    continue;
                }

                // The custom factory is resolved per item, though it depends only on destSlot.
                ISlotFactory customFactory = GetCustomSlotFactory(destSlot);

                DataSlot newSlot = customFactory != null
                    ? customFactory.CreateSlot(destSlot, item, sequence, defaultSlotFactory)
                    : defaultSlotFactory.CreateSlot(destSlot, item, sequence);

                // A factory may return null to drop an item without adding anything.
                if (newSlot == null)
                {
                    continue;
                }

                // The new element keeps the original value and order and holds a reference to its
                // source element.
                var newDataElement = new DataElement(newSlot, dataElement.Value, dataElement,
                    dataElement.Order);

                Add(newDataElement);
            }
        }

        private ISlotFactory GetCustomSlotFactory(DataSlot destSlot)
        {
            return _customFactoryCache.GetFactory(destSlot);
        }

        // This has to be here because some expressions return back zero when the value is indeterminate
        private static bool ValueIsEmpty(object inValue)
        {
            // Nulls and strings that are blank after trimming count as empty.
            object value = inValue;

            if (value == null)
            {
                return true;
            }

            // make sure it is not empty
            string sValue = value.ToString().Trim();

            if (string.IsNullOrEmpty(sValue))
            {
                return true;
            }

            // make sure it is not zero, false
            if (value.Equals("0") || value.Equals("0.00000") || value.Equals("0.000000") || value.Equals("false"))
            {
                return true;
            }

            if (value is double && value.Equals(0.0d))
            {
                return true;
            }

            if (value is bool && value.Equals(false))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A must-exist segment anywhere on the source slot forces the item through, even when its
        /// value is empty.
        /// </summary>
        private static bool ProcessItem(IDataElement element)
        {
            if (element.Slot.HasMustExistSegment())
            {
                return true;
            }

            return !ValueIsEmpty(element.Value);
        }
    }
}

/*
 * Slot factory that gives each listed form name one fixed copy number for the segment named by the
 * xml segment key. Each form gets its number the first time it is seen, counting up from 1. After
 * that, every slot for that form reuses its number, whatever the source copy was.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Etl.Processing
{
    public class CustomFormPairSlotFactory : CustomSlotFactoryBase
    {
        private readonly string _xmlSegmentKey;

        /// <summary>
        /// Maps each form name, ignoring case, to its assigned copy. Zero means not yet assigned. A
        /// duplicate name in the constructor makes Add throw.
        /// </summary>
        private readonly Dictionary<string, int> _lookup = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        private int _nextCopy;

        public CustomFormPairSlotFactory(string xmlSegmentKey, params string[] formNameArgs)
        {
            _xmlSegmentKey = xmlSegmentKey;

            formNameArgs.ForEach(fn => _lookup.Add(fn, 0));
        }

        public override DataSlot CreateSlot(DataSlot destSlot, Tuple<Binding, IDataElement> data, int sequence, ISlotFactory parentFactory = null)
        {
            if (parentFactory == null)
            {
                throw new ArgumentNullException(nameof(parentFactory),
                    "The CustomTaxPayerSpouseFormPairSlotFactory requires a parent slot factory to use by default");
            }

            // call into parent to do default processing
            var newSlot = parentFactory.CreateSlot(destSlot, data, sequence);

            DataSlot fromSlot = data.Item2.Slot;

            // get the xml form...copy for incremenenting
            DataSlotSegment[] fromSegments = fromSlot.Segments.ToArray();
            DataSlotSegment thirdSegment = fromSegments[2];
            string formName = thirdSegment.Id;

            if (!_lookup.TryGetValue(formName, out var copy))
            {
                return newSlot;
            }

            // Numbers follow first appearance, not argument order. For example, with forms A and
            // B, if B is seen first, B gets 1 and A later gets 2. Every later A then gets 2.
            if (copy == 0)
            {
                _nextCopy++;
                copy = _nextCopy;

                _lookup[formName] = copy;
            }


            return ReplaceCopyOnSegment(newSlot, _xmlSegmentKey, copy);
        }
    }
}

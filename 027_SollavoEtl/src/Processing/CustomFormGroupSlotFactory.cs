/*
 * Slot factory that renumbers the copy of one named segment so that several source forms share
 * copy numbers. Each group of form names is tied to a FormGroup. In CreateSlot, the third segment
 * of the source slot picks the group, and the group picks the copy that is written onto the
 * segment named by the xml segment key. One counter is shared by all groups of a factory, so every
 * new copy it hands out is one higher than the last, across groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Etl.Processing
{
    public class CustomFormGroupSlotFactory : CustomSlotFactoryBase
    {
        /// <summary>
        /// Gives out copy numbers for one set of form names, drawing fresh numbers from the
        /// factory's shared counter.
        /// </summary>
        private class FormGroup
        {
            private readonly Func<int> _getNextCopy;
            private readonly bool _useSourceCopyDuringResolution;
            private readonly Dictionary<int, int> _sourceCopyLookup = new Dictionary<int, int>();

            /// <summary>
            /// Zero means no copy has been drawn yet. It is only used when source copies are not
            /// kept apart.
            /// </summary>
            private int _copy;

            public FormGroup(bool useSourceCopyDuringResolution, Func<int> getNextCopy)
            {
                _getNextCopy = getNextCopy;
                _useSourceCopyDuringResolution = useSourceCopyDuringResolution;
            }

            /// <summary>
            /// With per-source resolution, each distinct source copy gets its own number on first
            /// sight. For example, source copies 1, 3, 1 draw 1 and 2, and then reuse 1. Without
            /// it, the first call draws one number and every source copy gets that number.
            /// </summary>
            public int GetCopy(int sourceCopy)
            {
                if (_useSourceCopyDuringResolution)
                {
                    if (_sourceCopyLookup.TryGetValue(sourceCopy, out int copy))
                    {
                        return copy;
                    }

                    copy = _getNextCopy();

                    _sourceCopyLookup[sourceCopy] = copy;

                    return copy;
                }

                if (_copy == 0)
                {
                    _copy = _getNextCopy();
                }

                return _copy;
            }
        }
        private readonly string _xmlSegmentKey;

        private readonly Dictionary<string, FormGroup> _lookup =
            new Dictionary<string, FormGroup>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Shared counter behind every group's next-copy delegate. It starts at 0, so the first
        /// copy handed out is 1.
        /// </summary>
        private int _nextCopy;

        public CustomFormGroupSlotFactory(string xmlSegmentKey)
        {
            _xmlSegmentKey = xmlSegmentKey;
        }

        /// <summary>
        /// Every form name maps to the same FormGroup instance, and names are compared ignoring
        /// case. A name already added to any group makes Dictionary.Add throw.
        /// </summary>
        public void AddGroup(bool useSourceCopyDuringResolution, params string[] formNameArgs)
        {
            var group = new FormGroup(useSourceCopyDuringResolution, () =>
            {
                _nextCopy++;
                return _nextCopy;
            });

            formNameArgs.ForEach(fn => _lookup.Add(fn, group));
        }

        public void AddGroup(params string[] formNameArgs)
        {
            AddGroup(false, formNameArgs);
        }

        public override DataSlot CreateSlot(DataSlot destSlot, Tuple<Binding, IDataElement> data, int sequence, ISlotFactory parentFactory = null)
        {
            // The parent factory does the base slot mapping, so it cannot be omitted here even
            // though the signature makes it optional.
            if (parentFactory == null)
            {
                throw new ArgumentNullException(nameof(parentFactory),
                    "The CustomFormGroupSlotFactory requires a parent slot factory to use by default");
            }

            // call into parent to do default processing
            var newSlot = parentFactory.CreateSlot(destSlot, data, sequence);

            DataSlot fromSlot = data.Item2.Slot;

            // get the xml form...copy for incremenenting
            DataSlotSegment[] fromSegments = fromSlot.Segments.ToArray();
            // The form name and source copy come from the third source segment. A source slot with
            // fewer than three segments throws here.
            DataSlotSegment thirdSegment = fromSegments[2];

            if (!_lookup.TryGetValue(thirdSegment.Id, out var formGroup))
            {
                return newSlot;
            }

            // Forms outside every group keep the parent's slot. Otherwise only segments whose id
            // equals _xmlSegmentKey get the group's copy.
            return ReplaceCopyOnSegment(newSlot, _xmlSegmentKey, formGroup.GetCopy(thirdSegment.Copy));
        }
    }
}

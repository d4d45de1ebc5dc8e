/*
 * Rewrites the copy of one configured segment so that forms registered together share copies drawn
 * from one counter, and defers qualifying acres entries to post processing. AddGroup maps form
 * names to a FormGroup, and every group draws from the factory's shared _nextCopy counter.
 * CreateSlot looks up the source slot's third segment by form name. Unknown forms keep the parent
 * factory's slot, qualifying acres entries are cached with their source copy and return null, and
 * all others take the copy their group resolves. DoPostProcessing writes the cache sorted by copy
 * and original element group, then clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Etl.Processing
{
    /// <summary>
    /// Custom slot factory that assigns a copy to each group of forms and
    /// orders the qualifying acres entries during post processing
    /// </summary>
    public class WIFSchFCAFactory : CustomSlotFactoryBase
    {
        #region Fields

        /// <summary>
        /// Name of the output segment whose copy is rewritten.
        /// </summary>
        private readonly string _xmlSegmentKey;

        /// <summary>
        /// The last copy handed out to a form group
        /// </summary>
        private int _nextCopy;

        private readonly Dictionary<string, FormGroup> _lookup = new Dictionary<string, FormGroup>(StringComparer.OrdinalIgnoreCase);

        private readonly List<Tuple<int, IDataElement, DataSlot, int>> _taxParcelNodes = new List<Tuple<int, IDataElement, DataSlot, int>>();

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="WIFSchFCAFactory"/> class.
        /// </summary>
        /// <param name="xmlSegmentKey">The XML segment key.</param>
        public WIFSchFCAFactory(string xmlSegmentKey)
        {
            _xmlSegmentKey = xmlSegmentKey;
        }

        #endregion

        #region Public Methods and Operators

        public void AddGroup(bool useSourceCopyDuringResolution, params string[] formNameArgs)
        {
            // The counter starts at zero and is incremented before use, so the first copy handed
            // out is 1.
            var group = new FormGroup(useSourceCopyDuringResolution, () => { _nextCopy++; return _nextCopy; });
            // Dictionary.Add throws on a form name already registered in any group, with names
            // compared without regard to case.
            formNameArgs.ForEach(fn => _lookup.Add(fn, group));
        }

        public void AddGroup(params string[] formNameArgs)
        {
            AddGroup(false, formNameArgs);
        }

        /// <summary>
        /// The CreateSlot method.
        /// </summary>
        /// <param name="destSlot">DataSlot.</param>
        /// <param name="data">Tuple&lt;Binding, IDataElement&gt;.</param>
        /// <param name="sequence">Int32.</param>
        /// <param name="parentFactory">The parent factory.</param>
        /// <returns>DataSlot.</returns>
        /// <exception cref="ArgumentNullException">
        /// The parent factory is missing.
        /// </exception>
        public override DataSlot CreateSlot(
            DataSlot destSlot,
            Tuple<Binding, IDataElement> data,
            int sequence,
            ISlotFactory parentFactory = null)
        {
            if (parentFactory == null)
            {
                throw new ArgumentNullException(
                    @"parentFactory",
                    @"The CustomFormGroupSlotFactory requires a parent slot factory to use by default");
            }

            DataSlot returnSlot = parentFactory.CreateSlot(destSlot, data, sequence);

            DataSlot etlSlot = data.Item2.Slot;
            DataSlotSegment[] etlSegments = etlSlot.Segments.ToArray();
            DataSlotSegment xmlLevel2Segment = etlSegments[2];

            FormGroup formGroup;
            if (!_lookup.TryGetValue(xmlLevel2Segment.Id, out formGroup))
            {
                return returnSlot;
            }

            int copy = xmlLevel2Segment.Copy;

            // These two forms are raised by one before use, so source copy 0 becomes 1; this test
            // is case-sensitive, unlike the lookup.
            if (xmlLevel2Segment.Id == "WIAFCA-3" || xmlLevel2Segment.Id == "WI-SFCA3")
            {
                ++copy;
            }
                
            if (destSlot.Id.Contains("QualifyingAcresSchedule"))
            {
                // Qualifying acres entries keep the source copy rather than their group's copy,
                // and are written only in post processing.
                _taxParcelNodes.Add(Tuple.Create(data.Item2.Slot.LastSegment.OriginalElementGroup, data.Item2, ReplaceCopyOnSegment(returnSlot, _xmlSegmentKey, copy), copy));
                return null;
            }

            return ReplaceCopyOnSegment(returnSlot, _xmlSegmentKey, formGroup.GetCopy(copy));
        }

        public override void DoPostProcessing(DataSlotMappingNodeBuilder builder)
        {
            foreach (Tuple<int, IDataElement, DataSlot, int> node in
                _taxParcelNodes.OrderBy(t => t.Item4).ThenBy(t => t.Item1))
            {
                builder.Add(new DataElement(node.Item3, node.Item2.Value, node.Item2, node.Item2.Order));
            }

            _taxParcelNodes.Clear();
        }

        #endregion

        class FormGroup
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
            /// With source copies in use, each distinct source copy gets its own number on first
            /// sight: with the shared counter at 2, source copies 0, 1, 0 resolve to 3, 4, 3.
            /// Otherwise the whole group keeps the single number drawn on its first call. Zero
            /// works as the not-yet-drawn marker because drawn numbers start at 1, and which group
            /// gets which number depends on the order slots arrive.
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

                if (_copy == 0)
                {
                    _copy = _getNextCopy();
                }
                return _copy;
            }
        }
    }
}

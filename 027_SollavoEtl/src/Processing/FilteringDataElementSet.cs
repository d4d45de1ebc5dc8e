/*
 * Wraps another element set and applies one predicate to both reads and writes. Enumeration shows
 * only matching inner elements, and Add forwards only matching elements.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Etl.Processing
{
    public class FilteringDataElementSet : IDataElementSet
    {
        private readonly IDataElementSet _inner;
        private readonly Func<IDataElement, bool> _filter;

        public FilteringDataElementSet(IDataElementSet inner, Func<IDataElement, bool> filter)
        {
            _inner = inner;
            _filter = filter;
        }

        #region IDataElementSet Members

        /// <summary>
        /// The filter runs again on every enumeration, so HasData and ContainsElementWithSlot each
        /// rescan the inner set.
        /// </summary>
        public IEnumerable<IDataElement> Elements => _inner.Elements.Where(e => _filter(e));

        public bool HasData => Elements.Any();

        /// <summary>
        /// Elements that fail the filter are dropped without any signal to the caller.
        /// </summary>
        public void Add(IDataElement element)
        {
            if (_filter(element))
            {
                _inner.Add(element);
            }
        }

        public bool ContainsElementWithSlot(DataSlot slot)
        {
            return Elements.Any(e => Equals(e.Slot, slot));
        }

        #endregion
    }
}

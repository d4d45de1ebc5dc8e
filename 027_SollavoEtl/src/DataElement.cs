/*
 * Immutable record that pairs a data slot with a value, an ordering number and an optional link to
 * the element it was derived from. That link chain can be walked back to its start, and the first
 * segment of the slot marks elements reserved for the engine.
 */
namespace Sollavo.Etl
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// Holds data associated with a <see cref="DataSlot"/>.
    /// </summary>
    /// <remarks>
    /// This is a first-class type. Inheritors should not add extra properties; they should add extension methods instead.
    /// </remarks>
    [DebuggerDisplay( "DataElement(Slot:{Slot} Value:{Value}" )]
    public class DataElement : IDataElement
    {
        /// <summary>
        /// The element this one was produced from, or null for an element with no predecessor.
        /// Chains of these links form the derivation history.
        /// </summary>
        private readonly IDataElement _original;
        private readonly DataSlot _slot;
        private readonly object _value;
        private readonly int _order;

        public DataElement( DataSlot slot,
                            object value,
                            IDataElement original = null,
                            int order = 0 )
        {
            _slot = slot;
            _value = value;
            _original = original;
            _order = order;
        }

        /// <inheritdoc />
        public IDataElement Original
        {
            [DebuggerStepThrough]
            get { return _original; }
        }

        /// <inheritdoc />
        public DataSlot Slot
        {
            [DebuggerStepThrough]
            get { return _slot; }
        }

        /// <inheritdoc />
        public object Value
        {
            [DebuggerStepThrough]
            get { return _value; }
        }

        /// <inheritdoc />
        public int Order
        {
            [DebuggerStepThrough]
            get { return _order; }
        }

        /// <inheritdoc />
        public IDataElement RootOriginal
        {
            // Follows Original links until one is null. Example: C made from B made from A gives
            // A; an element with no original returns itself.
            get
            {
                if ( _original == null ) return this;
                var element = _original;
                while ( element.Original != null )
                {
                    element = element.Original;
                }
                return element;
            }
        }

        public bool IsEtlSystemElement
        {
            get
            {
                // A slot built from an empty segment list has no first segment, so it is never
                // treated as a system element.
                if ( _slot.SegmentCount == 0 ) return false;
                var firstSegment = _slot[0].Id;

                if ( String.IsNullOrEmpty( firstSegment ) ) return false;
                return firstSegment.Equals( "ETL", StringComparison.OrdinalIgnoreCase );
            }
        }
    }
}

using Sollavo.Core.Metadata;
using Sollavo.Runtime.Values;

namespace Sollavo.Runtime.Calculation.Values
{
    /// <summary>
    /// A model cell's or array item's value seen as a runtime element.
    /// </summary>
    public class RuntimeElementAdapter : IRuntimeElement
    {
        readonly ICellData _inner;

        public RuntimeElementAdapter(ICellData inner)
        {
            _inner = inner;
        }

        /// <summary>
        /// The entered value when one is set, else the calculated one; setting it enters a value.
        /// </summary>
        public RuntimeValue Value
        {
            get { return RuntimeValue.FromRawValue(_inner.Value); }
            set { _inner.Value = value.RawValue; }
        }

        public RuntimeValue CalculatedValue
        {
            get { return RuntimeValue.FromRawValue(_inner.CalculatedValue); }
        }

        /// <summary>
        /// The item's metadata values; writes go to the item.
        /// </summary>
        public IMetadata Metadata
        {
            get { return _inner.AsMetadata(); }
        }

        /// <summary>
        /// Unsets the calculated value, as when the formula that made it is removed.
        /// </summary>
        protected void ClearCalculatedValue()
        {
            _inner.CalculatedValue = RawValue.Unset;
        }
    }
}

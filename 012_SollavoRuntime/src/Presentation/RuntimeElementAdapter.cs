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

        public RuntimeValue EnteredValue
        {
            get { return RuntimeValue.FromRawValue(_inner.EnteredValue); }
        }

        public RuntimeValue CalculatedValue
        {
            get { return RuntimeValue.FromRawValue(_inner.CalculatedValue); }
            set { _inner.CalculatedValue = value.RawValue; }
        }

        public bool IsOverridden
        {
            get { return _inner.EnteredValue.IsSet && _inner.CalculatedValue.IsSet; }
        }

        public bool IsCalculated
        {
            get { return _inner.CalculatedValue.IsSet; }
        }

        /// <summary>
        /// Setting the value to Unset takes the entry away.
        /// </summary>
        public void ClearOverride()
        {
            _inner.Value = RawValue.Unset;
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

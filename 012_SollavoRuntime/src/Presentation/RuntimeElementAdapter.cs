using Sollavo.Core.Metadata;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Values;

namespace Sollavo.Runtime.Calculation.Values
{
    /// <summary>
    /// A model cell's or array item's values seen as a runtime element: the raw values wrapped
    /// as RuntimeValues, the metadata through its metadata values.
    /// </summary>
    public class RuntimeElementAdapter : IRuntimeElement
    {
        readonly ICellData _inner;

        public RuntimeElementAdapter(ICellData inner)
        {
            _inner = inner;
        }

        public IMetadata Metadata
        {
            get { return new MetadataAdapter(_inner.MetadataValues); }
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

        /// <summary>
        /// The entered value when one is set, else the calculated one; setting it enters a value.
        /// </summary>
        public RuntimeValue Value
        {
            get { return RuntimeValue.FromRawValue(_inner.Value); }
            set { _inner.Value = value.RawValue; }
        }

        /// <summary>
        /// A value is entered over a calculated one.
        /// </summary>
        public bool IsOverridden
        {
            get { return _inner.EnteredValue.IsSet && IsCalculated; }
        }

        public bool IsCalculated
        {
            get { return _inner.CalculatedValue.IsSet; }
        }

        /// <summary>
        /// Drops the entered value, so the calculated one shows again.
        /// </summary>
        public void ClearOverride()
        {
            _inner.Value = CalcValue.Unset;
        }

        protected void ClearCalculatedValue()
        {
            _inner.CalculatedValue = CalcValue.Unset;
        }
    }
}

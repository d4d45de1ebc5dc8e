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
        /// The entered value when one is set, else the calculated one.
        /// </summary>
        public RuntimeValue Value
        {
            get { return RuntimeValue.FromRawValue(_inner.Value); }
        }
    }
}

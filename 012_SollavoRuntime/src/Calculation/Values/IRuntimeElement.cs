using Sollavo.Runtime.Values;

namespace Sollavo.Runtime.Calculation.Values
{
    /// <summary>
    /// An element of the calculation model that holds a value: a cell, or an element of a
    /// table or array value. Value is the entered value when there is one, else the calculated one;
    /// setting it enters a value. CalculatedValue is the value its formula (or function) gave.
    /// </summary>
    public interface IRuntimeElement : IHasMetadata
    {
        RuntimeValue Value { get; set; }

        RuntimeValue EnteredValue { get; }

        RuntimeValue CalculatedValue { get; set; }

        /// <summary>
        /// A value is entered over a calculated one.
        /// </summary>
        bool IsOverridden { get; }

        /// <summary>
        /// The element has a calculated value.
        /// </summary>
        bool IsCalculated { get; }

        /// <summary>
        /// Takes an entered value away, so the calculated value shows again.
        /// </summary>
        void ClearOverride();
    }
}

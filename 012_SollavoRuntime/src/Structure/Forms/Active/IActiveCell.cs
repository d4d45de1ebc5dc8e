namespace Sollavo.Runtime.Structure.Forms.Active
{
    using Sollavo.Core.Collections;
    using Sollavo.Core.Values.Proxy;
    using Calculation.Values;
    using Static;

    /// <summary>
    /// A cell of an active formset: its entered and calculated values, its formula (from the
    /// static calc cell, or set on the slot), and its secondary calculated value slots.
    /// </summary>
    public interface IActiveCell : ICellData, ICalculatedValueSlot, IActiveFormsetElement
    {
        IStaticCalcCell CalcCell { get; }

        IItemProvider<string, IIdentifiableCalculatedValueSlot<string>> CalculatedValueSlots { get; }

        /// <summary>
        /// A value entered by the user: kept as the cell's entered value, then the formset
        /// recalculates.
        /// </summary>
        void UserEnterValue(IActiveFormset formset, CalcValue value);

        /// <summary>
        /// Rebinds the cell to the data after its calc cell's DataBindingName changed.
        /// </summary>
        void UpdateDataBinding();

        /// <summary>
        /// The text of the cell's formula.
        /// </summary>
        string UnparseFormula();
    }
}

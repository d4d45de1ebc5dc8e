/*
 * Value slot contract that pairs a static formula definition with its active runtime formula.
 */
namespace Sollavo.Runtime.Structure.Forms.Active
{
    using Static;
    using Calculation.Formulas.Active;
    using Calculation.Values;

    public interface ICalculatedValueSlot : IValueSlot
    {
        IStaticFormulaSlot StaticFormulaSlot { get; }

        IActiveFormulaSlot FormulaSlot { get; }
    }
}

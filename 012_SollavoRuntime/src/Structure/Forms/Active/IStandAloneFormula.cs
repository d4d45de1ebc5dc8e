/*
 * Formula slot evaluated directly against a given navigable element context, yielding a raw value.
 */
namespace Sollavo.Runtime.Structure.Forms.Active
{
    using Sollavo.Core.Values;

    using Calculation.Formulas.Active;

    public interface IStandAloneFormula : IActiveFormulaSlot
    {
        RawValue Evaluate(Core.UniformId.INavigableByUniformId elementContext);
    }
}

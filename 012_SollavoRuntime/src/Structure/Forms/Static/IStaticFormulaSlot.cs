/*
 * String-keyed slot holding a static formula; it hands out a formula builder and can delete its
 * formula.
 */
namespace Sollavo.Runtime.Structure.Forms.Static
{
    using Sollavo.Core;

    using Sollavo.Runtime.Calculation.Formulas.Static;

    /// <summary>
    /// Formula with a key
    /// </summary>
    public interface IStaticFormulaSlot : IIdentifiable<string>
    {
        IStaticFormula Formula { get; }

        IFormulaBuilder GetFormulaBuilder();

        void DeleteFormula();
    }
}

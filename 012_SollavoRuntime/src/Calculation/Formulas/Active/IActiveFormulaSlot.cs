namespace Sollavo.Runtime.Calculation.Formulas.Active
{
    using Sollavo.Core.Values.Proxy;
    using Sollavo.Runtime.Formulas.Active;
    using Static;

    /// <summary>
    /// The slot of an active cell (or of a stand-alone formula) that holds its runtime formula.
    /// CreateFormula starts a new formula, replacing the old one; DeleteFormula removes it.
    /// </summary>
    public interface IActiveFormulaSlot
    {
        IRuntimeFormula<CalcValue> Formula { get; }

        IFormulaBuilder CreateFormula();

        void DeleteFormula();
    }
}

// Stand-in for the desktop program's active calculation engine (see ActiveFormsetFactory): a
// formula of an in-memory active formset that no cell holds.
using Sollavo.Core.UniformId;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Structure.Forms.Active;

namespace ActiveFormsEngine
{
    /// <summary>
    /// A formula evaluated on demand, its references read relative to the element given.
    /// </summary>
    internal class StandAloneFormula : ActiveFormulaSlot, IStandAloneFormula
    {
        private readonly ActiveFormset _formset;

        internal StandAloneFormula(ActiveFormset formset)
            : base(formset, null, null)
        {
            _formset = formset;
        }

        public CalcValue Evaluate(INavigableByUniformId elementContext)
        {
            if (Formula == null)
                return CalcValue.Empty;
            return ActiveFormset.Evaluate(Formula, new ActiveValueResolver(_formset, elementContext, null), elementContext);
        }
    }
}

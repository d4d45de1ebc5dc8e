/*
 * Holds an optional static formula under a string id. GetFormulaBuilder hands a new builder a
 * callback that stores the built formula here, replacing any earlier one. DeleteFormula sets it
 * back to null.
 */
using Sollavo.Runtime.Calculation.Formulas.Static;
using Sollavo.Runtime.Calculation.Formulas.Static.Standard;
using Sollavo.Core;
using Sollavo.Core.Collections;

namespace Sollavo.Runtime.Structure.Forms.Static.Standard
{
    public class StaticFormulaSlot : IStaticFormulaSlot
    {
        public StaticFormulaSlot(string id)
        {
            Id = id;
        }

        public IStaticFormula Formula { get; private set; }

        public IFormulaBuilder GetFormulaBuilder()
        {
            return new BasicFormulaBuilder(f => Formula = f);
        }

        public void DeleteFormula()
        {
            Formula = null;
        }

        public string Id { get; private set; }

        public void ChangeKey(string newKey)
        {
            Id = newKey;
        }
    }
}

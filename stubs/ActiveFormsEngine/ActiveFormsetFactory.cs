// Stand-in for the desktop program's active calculation engine, which this repository does not
// have: the program hands 012 its engine through IActiveFormsetFactory. This one makes in-memory
// active formsets over the formset data and the static calc forms of the form masters.
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Forms.Functions;
using Sollavo.Runtime.Structure.Forms.Active;
using Sollavo.Runtime.Structure.Forms.Client;
using Sollavo.Runtime.Structure.Forms.Masters;
using Sollavo.Runtime.Structure.Forms.Static;

namespace ActiveFormsEngine
{
    /// <summary>
    /// Makes active formsets whose forms take their formulas from the static calc forms of the
    /// given form master repository (resolved by master name, as the formsets do), evaluated with
    /// the formula language's function library.
    /// </summary>
    public class ActiveFormsetFactory : IActiveFormsetFactory
    {
        public ActiveFormsetFactory(IFormMasterRepository masters, LightFunctionLibrary<CalcValue> library = null)
        {
            StaticCalcs = new DefaultMasterRepositoryStaticCalcFormResolver(masters);
            Library = library ?? new LightFunctionLibrary<CalcValue>();
        }

        internal IStaticCalcFormResolver StaticCalcs { get; }

        internal LightFunctionLibrary<CalcValue> Library { get; }

        public IActiveFormset Create(FormsetId id)
        {
            return Create(id.ToString());
        }

        internal ActiveFormset Create(string name)
        {
            return new ActiveFormset(this, name);
        }
    }
}

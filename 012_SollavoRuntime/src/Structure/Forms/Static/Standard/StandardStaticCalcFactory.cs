using Sollavo.Runtime.Structure.Forms.Masters;

namespace Sollavo.Runtime.Structure.Forms.Static.Standard
{
    /// <summary>
    /// Creates the standard, empty static calc form of a master, as StandardFormPresentationFactory
    /// does for its presentation.
    /// </summary>
    public class StandardStaticCalcFactory : IStaticCalcFormFactory
    {
        public IStaticCalcForm Create(FormMasterId masterId)
        {
            return new StaticCalcForm(masterId);
        }
    }
}

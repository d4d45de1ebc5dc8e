/*
 * Builds a static calculation form for a form master id.
 */
namespace Sollavo.Runtime.Structure.Forms.Static
{
    using Sollavo.Runtime.Structure.Forms.Masters;

    public interface IStaticCalcFormFactory
    {
        IStaticCalcForm Create(FormMasterId masterId);
    }
}

/*
 * Resolves a form master id to its static calculation form.
 */
namespace Sollavo.Runtime.Structure.Forms.Static
{
    using Sollavo.Runtime.Structure.Forms.Masters;

    public interface IStaticCalcFormResolver
    {
        IStaticCalcForm Resolve(FormMasterId id);
    }
}

/*
 * Chooses a version resolution behavior for a given form master id.
 */
namespace Sollavo.Runtime.Structure.Forms.Static
{
    using Sollavo.Runtime.Structure.Forms.Masters;

    public interface IFormMasterVersionLoadBehaviorResolver
    {
        VersionResolutionBehavior Resolve(FormMasterId id);
    }
}

/*
 * Takes formset data and returns it with form master versions normalized.
 */
namespace Sollavo.Runtime.Structure.Forms.Active
{
    using Data;

    public interface IFormMasterVersionNormalizer
    {
        IFormsetData NormalizeMasterVersions(IFormsetData formsetData);
    }
}

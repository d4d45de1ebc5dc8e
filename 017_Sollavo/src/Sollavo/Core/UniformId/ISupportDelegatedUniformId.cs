/*
 * Describes an object that supplies the parts of a uniform id: its parent id, axis and value, and
 * how to make a child id.
 */
namespace Sollavo.Core.UniformId
{
    public interface ISupportDelegatedUniformId
    {
        IUniformId GetUniformIdParent();
        UniformIdAxis GetUniformIdAxis();
        object GetUniformIdValue();
        IUniformId CreateChildId(IUniformIdSegment segment);
    }
}

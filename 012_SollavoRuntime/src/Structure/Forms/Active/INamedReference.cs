/*
 * Named formset element with an indirect reference; SetIndirectReference is redeclared with new,
 * hiding the inherited member.
 */
namespace Sollavo.Runtime.Structure.Forms.Active
{
    using Core;
    using Core.UniformId;
    using Sollavo.Runtime.Reference;

    public interface INamedReference : IHasIndirectReference, IActiveFormsetElement, IIdentifiable<string>
    {
        string Name { get; }

        new void SetIndirectReference(IReference reference);
    }
}

/*
 * String-keyed named reference in the static model, with a uniform id, a changeable key and a
 * settable target reference.
 */
namespace Sollavo.Runtime.Structure.Forms.Static
{
    using Sollavo.Core;
    using Sollavo.Core.Collections;

    using Sollavo.Runtime.Reference;
    using Sollavo.Core.UniformId;

    public interface IStaticCalcNamedReference : IHasUniformId, IIdentifiable<string>, ISupportsKeyChange<string>
    {
        IReference Reference { get; set; }
    }
}

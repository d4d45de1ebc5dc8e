using Sollavo.Core.UniformId;
using Sollavo.Runtime.Models.Active.Implementation;
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.Calculation.Formulas.Static
{
    /// <summary>
    /// Creates the references of static (stored) formulas: portable ones, free of any live model.
    /// </summary>
    public static class StaticModelReferenceCreator
    {
        public static readonly IReferenceCreator Creator = PortableReferenceCreator.Creator;

        /// <summary>
        /// The id as the static model stores it: the part below the nearest ancestor it shares
        /// with the context, under a relative root that resolves upwards from wherever the static
        /// model is bound. An id with no ancestor in common stays whole.
        /// </summary>
        public static IUniformId ToStaticModelId(IUniformId id, IUniformId context)
        {
            if (id == null)
                return null;
            for (var ancestor = context; ancestor != null; ancestor = ancestor.Parent)
            {
                if (id.Matches(ancestor))
                    return new PortableId(null, UniformId.RelativeUniformIdAxis, null);
            }
            return ToStaticModelId(id.Parent, context).CreatePortableId(id.Segment);
        }
    }
}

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
    }
}

using Sollavo.Core.UniformId;

namespace Sollavo.Runtime.Reference
{
    /// <summary>
    /// Writes references as text by a model's own naming rules (see ReferenceUnparser).
    /// </summary>
    public interface IReferenceUnparserExtender
    {
        string UnparseReference(INavigableByUniformId context, IReference reference, IUnparseContextAdjuster contextAdjuster);
    }
}

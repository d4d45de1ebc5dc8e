using Sollavo.Core;
using Sollavo.Core.UniformId;

namespace Sollavo.Runtime.Reference
{
    /// <summary>
    /// May rewrite the text of a reference into the sheet it is unparsed from; a failure keeps
    /// the plain text.
    /// </summary>
    public interface IUnparseContextAdjuster
    {
        Result<string> Adjust(INavigableByUniformId context, IUniformId referenceId);
    }
}

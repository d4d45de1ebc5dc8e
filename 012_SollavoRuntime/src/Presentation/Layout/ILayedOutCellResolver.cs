using System.Collections.Generic;
using Sollavo.Core.UniformId;

namespace Sollavo.Runtime.Presentation.Layout
{
    /// <summary>
    /// Finds the laid-out cells that show a given runtime element.
    /// </summary>
    public interface ILayedOutCellResolver
    {
        IEnumerable<LayedOutCell> FindCellsByBoundId(IUniformId id);
    }
}

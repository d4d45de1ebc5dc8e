using System.Collections.Generic;
using Sollavo.Runtime.Presentation;

namespace Sollavo.Runtime.UI.ViewModel
{
    /// <summary>
    /// Defines an interface for an object that can expose a collection of drop tables when using a sheet view.
    /// </summary>
    public interface IDropTableProvider
    {
        /// <summary>
        /// Gets a collection of <see cref="DropTable"/> instances supplying UI with infomration about report reports (drop tables).
        /// </summary>
        IEnumerable<DropTable> DropTables { get; }
    }
}

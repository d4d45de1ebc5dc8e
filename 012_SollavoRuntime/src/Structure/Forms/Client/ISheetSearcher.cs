/*
 * Returns the cells of one sheet that match a search string.
 */
namespace Sollavo.Runtime.Structure.Forms.Client
{
    using System.Collections.Generic;

    public interface ISheetSearcher
    {
        IEnumerable<ICell> GetMatches(string searchString, ISheet sheet);
    }
}

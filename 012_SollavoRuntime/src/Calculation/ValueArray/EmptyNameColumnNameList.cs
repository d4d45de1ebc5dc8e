using System.Collections.ObjectModel;
using System.Linq;

namespace Sollavo.Runtime.Calculation.ValueArray
{
    /// <summary>
    /// The column names of an array without a header row: one empty name a column.
    /// </summary>
    public class EmptyNameColumnNameList : ReadOnlyCollection<string>
    {
        public EmptyNameColumnNameList(int numCols)
            : base(Enumerable.Repeat(string.Empty, numCols).ToList())
        {
        }
    }
}

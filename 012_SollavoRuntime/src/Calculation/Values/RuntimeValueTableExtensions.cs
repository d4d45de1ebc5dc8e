using Sollavo.Core.Values;
using Sollavo.Runtime.Calculation.ValueArray;
using Sollavo.Runtime.Calculation.Values.Tables;
using Sollavo.Runtime.Values;

namespace Sollavo.Runtime.Calculation.Values
{
    /// <summary>
    /// A table-valued RuntimeValue (IsTable: it holds a cell data array) read as a table.
    /// </summary>
    public static class RuntimeValueTableExtensions
    {
        extension(RuntimeValue value)
        {
            /// <summary>
            /// The table the value holds, or null when it holds none.
            /// </summary>
            public ITable AsTable
            {
                get { return value.IsTable ? new TableAdapter(value.RawValue.ActualValue<ICellDataArray>()) : null; }
            }
        }
    }
}

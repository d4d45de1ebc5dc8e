// Stand-in for ADODB.Field (ActiveX Data Objects interop): one column of a recordset, reading its
// value in the current row.
namespace ADODB
{
    public class Field
    {
        private readonly Recordset _recordset;
        private readonly int _ordinal;

        internal Field(Recordset recordset, int ordinal)
        {
            _recordset = recordset;
            _ordinal = ordinal;
        }

        /// <summary>The column's value in the current row; DBNull for a null.</summary>
        public object Value
        {
            get { return _recordset.GetValue(_ordinal); }
        }
    }
}

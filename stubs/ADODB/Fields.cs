// Stand-in for ADODB.Fields (ActiveX Data Objects interop): a recordset's columns by name or
// ordinal; a name the query has not is refused as ADO refuses it.
namespace ADODB
{
    public class Fields
    {
        private readonly Recordset _recordset;

        internal Fields(Recordset recordset)
        {
            _recordset = recordset;
        }

        public Field this[object Index]
        {
            get { return new Field(_recordset, _recordset.GetOrdinal(Index)); }
        }
    }
}

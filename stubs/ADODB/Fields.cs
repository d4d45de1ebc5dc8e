// Stand-in for ADODB.Fields (ActiveX Data Objects interop): a recordset's columns by name; a name
// the query has not is refused (it throws, as ADO does).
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

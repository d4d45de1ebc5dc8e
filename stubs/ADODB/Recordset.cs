// Stand-in for ADODB.Recordset (ActiveX Data Objects interop): the rows of one query through
// System.Data.Odbc, read whole at Open as a static cursor walks a snapshot.
using System.Collections.Generic;
using System.Data.Odbc;

namespace ADODB
{
    public class Recordset
    {
        private readonly List<object[]> _rows = new List<object[]>();
        private readonly Dictionary<string, int> _ordinals = new Dictionary<string, int>(System.StringComparer.OrdinalIgnoreCase);
        private int _position;

        public Recordset()
        {
            Fields = new Fields(this);
        }

        public object ActiveConnection { get; private set; }

        public Fields Fields { get; }

        public bool EOF
        {
            get { return _position >= _rows.Count; }
        }

        public void Open(object Source, object ActiveConnection, CursorTypeEnum CursorType, LockTypeEnum LockType, int Options)
        {
            var connection = (Connection)ActiveConnection;
            using (var command = new OdbcCommand((string)Source, connection.OdbcConnection))
            using (var reader = command.ExecuteReader())
            {
                for (var i = 0; i < reader.FieldCount; i++)
                {
                    // A column named twice (a join) is found by its first ordinal, as ADO finds it.
                    if (!_ordinals.ContainsKey(reader.GetName(i))) _ordinals.Add(reader.GetName(i), i);
                }
                while (reader.Read())
                {
                    var row = new object[reader.FieldCount];
                    reader.GetValues(row);
                    _rows.Add(row);
                }
            }
            this.ActiveConnection = connection;
        }

        public void MoveFirst()
        {
            _position = 0;
        }

        public void MoveNext()
        {
            _position++;
        }

        public void Close()
        {
            _rows.Clear();
            ActiveConnection = null;
        }

        /// <summary>A column by its name (the legacy store names every column it reads).</summary>
        internal int GetOrdinal(object index)
        {
            return _ordinals[(string)index];
        }

        internal object GetValue(int ordinal)
        {
            return _rows[_position][ordinal];
        }
    }
}

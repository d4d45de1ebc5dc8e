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
        private bool _open;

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

        public void Open(object Source, object ActiveConnection, CursorTypeEnum CursorType = CursorTypeEnum.adOpenUnspecified, LockTypeEnum LockType = LockTypeEnum.adLockUnspecified, int Options = -1)
        {
            var connection = (Connection)ActiveConnection;
            using (var command = new OdbcCommand((string)Source, connection.OdbcConnection))
            using (var reader = command.ExecuteReader())
            {
                _ordinals.Clear();
                for (var i = 0; i < reader.FieldCount; i++)
                {
                    // A column named twice (a join) is found by its first ordinal, as ADO finds it.
                    if (!_ordinals.ContainsKey(reader.GetName(i))) _ordinals.Add(reader.GetName(i), i);
                }
                _rows.Clear();
                while (reader.Read())
                {
                    var row = new object[reader.FieldCount];
                    reader.GetValues(row);
                    _rows.Add(row);
                }
            }
            this.ActiveConnection = connection;
            _position = 0;
            _open = true;
        }

        public void MoveFirst()
        {
            CheckOpen();
            _position = 0;
        }

        public void MoveNext()
        {
            CheckOpen();
            if (EOF) throw new System.InvalidOperationException("Either BOF or EOF is True, or the current record has been deleted.");
            _position++;
        }

        public void Close()
        {
            CheckOpen();
            _rows.Clear();
            _open = false;
            ActiveConnection = null;
        }

        /// <summary>A column by its name (the legacy store names every column it reads).</summary>
        internal int GetOrdinal(object index)
        {
            CheckOpen();
            int ordinal;
            if (!_ordinals.TryGetValue((string)index, out ordinal)) throw new System.IndexOutOfRangeException("Item cannot be found in the collection corresponding to the requested name or ordinal.");
            return ordinal;
        }

        internal object GetValue(int ordinal)
        {
            CheckOpen();
            if (EOF) throw new System.InvalidOperationException("Either BOF or EOF is True, or the current record has been deleted.");
            return _rows[_position][ordinal];
        }

        private void CheckOpen()
        {
            if (!_open) throw new System.InvalidOperationException("Operation is not allowed when the object is closed.");
        }
    }
}

// Stand-in for ADODB.Connection (ActiveX Data Objects interop): an ODBC connection through
// System.Data.Odbc, opened from the ADO connection string ("Driver={...};Dbq=...", which ODBC reads
// as is).
using System.Data.Odbc;

namespace ADODB
{
    public class Connection
    {
        private OdbcConnection _connection;

        public string ConnectionString { get; set; }

        public CursorLocationEnum CursorLocation { get; set; } = CursorLocationEnum.adUseServer;

        /// <summary>ADO's share mode; the ODBC driver takes its file mode from the connection string.</summary>
        public ConnectModeEnum Mode { get; set; }

        internal OdbcConnection OdbcConnection
        {
            get
            {
                if (_connection == null) throw new System.InvalidOperationException("Operation is not allowed when the object is closed.");
                return _connection;
            }
        }

        /// <summary>An empty argument keeps the connection string, user and password already given.</summary>
        public void Open(string ConnectionString = "", string UserID = "", string Password = "", int Options = -1)
        {
            if (!string.IsNullOrEmpty(ConnectionString)) this.ConnectionString = ConnectionString;
            // The string goes to the driver as written: a driver may read its keys case-sensitively.
            var connectionString = this.ConnectionString;
            if (!string.IsNullOrEmpty(UserID)) connectionString += ";Uid=" + UserID;
            if (!string.IsNullOrEmpty(Password)) connectionString += ";Pwd=" + Password;
            var connection = new OdbcConnection(connectionString);
            connection.Open();
            _connection = connection;
        }

        public void Close()
        {
            OdbcConnection.Close();
            _connection = null;
        }
    }
}

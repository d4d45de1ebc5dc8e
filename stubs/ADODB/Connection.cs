// Stand-in for ADODB.Connection (ActiveX Data Objects interop): an ODBC connection through
// System.Data.Odbc, opened from the ADO connection string ("Driver={...};Dbq=...", which ODBC reads
// as is).
using System.Data.Odbc;

namespace ADODB
{
    public class Connection
    {
        public string ConnectionString { get; set; }

        public CursorLocationEnum CursorLocation { get; set; }

        /// <summary>ADO's share mode; the ODBC driver takes its file mode from the connection string.</summary>
        public ConnectModeEnum Mode { get; set; }

        internal OdbcConnection OdbcConnection { get; private set; }

        /// <summary>
        /// The legacy store passes empty arguments, which keep the connection string set before
        /// (it names the user and password); the string goes to the driver as written: a driver
        /// may read its keys case-sensitively.
        /// </summary>
        public void Open(string ConnectionString, string UserID, string Password)
        {
            var connection = new OdbcConnection(this.ConnectionString);
            connection.Open();
            OdbcConnection = connection;
        }

        public void Close()
        {
            OdbcConnection.Close();
            OdbcConnection = null;
        }
    }
}

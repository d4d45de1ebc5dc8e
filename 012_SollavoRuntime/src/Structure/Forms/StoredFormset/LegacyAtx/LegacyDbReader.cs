/*
 * Opens read-only ADO recordsets over one year's Access database file, using either the shared
 * file under the context's Root or a local copy under CopyLocalRoot. Select builds a new
 * connection on every call through GetConnection. Callers must hand the recordset back to
 * CloseRecordsetAndConnection so that both the recordset and its connection are closed. The
 * context's AccessMode and Reset values are shared state that GetConnection both reads and
 * changes.
 */
using System;
using System.IO;
using System.Reactive.Subjects;
using ADODB;
using Sollavo.Core;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.Structure.Forms.StoredFormset.LegacyAtx
{
	public class LegacyDbReader
	{
		readonly LegacyDbContext _dbContext;

		public LegacyDbReader(LegacyDbContext dbContext)
		{
			_dbContext = dbContext;
		}

		public ADODB.Recordset Select(string sql)
		{
			var connection = GetConnection(_dbContext);

			var rs = new ADODB.Recordset();
			// A static, read-only cursor lets callers call MoveFirst and walk every row; the
			// recordset keeps the connection open until it is closed.
			rs.Open(sql, connection, CursorTypeEnum.adOpenStatic, LockTypeEnum.adLockReadOnly, -1);
			return rs;
		}

		private static ADODB.Connection GetConnection(LegacyDbContext dbContext)
		{
			var conn = new ADODB.Connection();

			// The file name comes from LegacyLocation, so Year 2019 gives Root\ATX2019.mdb.
			var fileDatabase = Path.Combine(dbContext.Root.FullName, new LegacyLocation(dbContext.Year).DatabaseName);

			conn.ConnectionString = "Driver={Microsoft Access Driver (*.mdb)};Dbq=" + fileDatabase + ";Uid=Admin;Password=DATABASE_PASSWORD_PLACEHOLDER";
			conn.CursorLocation = CursorLocationEnum.adUseServer;

			// While the context is read-only (as it starts), each call probes the shared database;
			// once the mode becomes CopyLocal, later calls skip the probe and go straight to the copy.
			if (dbContext.AccessMode == LegacyDbAccessMode.ReadOnly)
			{
				try
				{
					// Try non-exclusive read only
					conn.Mode = ConnectModeEnum.adModeRead | ConnectModeEnum.adModeShareDenyNone;
					conn.Open("", "", "");
				}
				catch (Exception e)
				{
					// The exception is swallowed, and the CopyLocal block below runs in this same
					// call, so the first failure still returns a connection opened on the local
					// copy.
					dbContext.AccessMode = LegacyDbAccessMode.CopyLocal;
				}
			}
			if (dbContext.AccessMode == LegacyDbAccessMode.CopyLocal)
			{
				var copyLocalPath = Path.Combine(dbContext.CopyLocalRoot.FullName, new LegacyLocation(dbContext.Year).DatabaseName);
				conn.ConnectionString = "Driver={Microsoft Access Driver (*.mdb)};Dbq=" + copyLocalPath + ";Uid=Admin;Password=DATABASE_PASSWORD_PLACEHOLDER";
				// The delete-and-copy step runs through the static Executor, which every
				// LegacyDbReader shares.
				Executor.ExecuteSynchronizedAction(() =>
					{
						// The copy is refreshed only while Reset is true, and Reset is cleared
						// after a successful copy; if any step throws first, Reset stays true.
						if (dbContext.Reset)
						{
							if (File.Exists(copyLocalPath))
							{
								// Attributes are cleared first because File.Delete throws on a
								// read-only file.
								File.SetAttributes(copyLocalPath, FileAttributes.Normal);
								File.Delete(copyLocalPath);
							}

							var newFile = new FileInfo(copyLocalPath);
							if (!newFile.Directory.Exists)
							{
								newFile.Directory.Create();
							}

							File.Copy(fileDatabase, copyLocalPath);
							File.SetAttributes(copyLocalPath, FileAttributes.Normal);
							newFile.CreationTime = DateTime.Now;
							dbContext.Reset = false;
						}
					}
				);

				conn.Mode = ConnectModeEnum.adModeRead | ConnectModeEnum.adModeShareDenyNone;

				conn.Open("", "", "");

			}
			return conn;
		}

		private static readonly Sollavo.Core.SynchronizedActionExecutor Executor = new Sollavo.Core.SynchronizedActionExecutor();

		public void CloseRecordsetAndConnection(ADODB.Recordset rs)
		{
			if (rs != null)
			{
				// The connection is taken from the recordset before closing it; a null recordset
				// is ignored.
				var connection = rs.ActiveConnection as ADODB.Connection;
				rs.Close();
				if (connection != null)
				{
					connection.Close();
				}
			}
		}
	}
}

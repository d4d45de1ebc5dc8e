using System.Xml.Schema;
using System.Xml.Serialization;

namespace Sollavo.Taxes.BankProducts.WELSAVO.Proxy
{
	/// <summary>
	/// Provides the service ID and schema version for creating a new card account.
	/// </summary>
	public static class CBNewCrdAcct
	{
		/// <summary>
		/// Gets the service ID for creating a new card account.
		/// </summary>
		/// <value>
		/// The service ID.
		/// </value>
		public static string Id
		{
			// This ID is written into the SvcID element of each new-card-account Svc wrapper, so
			// it has to match the identifier the service expects.
			get { return "CBNewCrdAcct"; }
		}

		/// <summary>
		/// Gets the schema version for creating a new card account.
		/// </summary>
		/// <value>
		/// The schema version.
		/// </value>
		public static string SchemaVersion
		{
			// This is sent as SvcVer beside the ID and selects the reply schema; it changes only
			// together with the CBNewCrdAcct request layout.
			get { return "5.0"; }
		}
	}
}

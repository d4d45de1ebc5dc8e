using System.ComponentModel.Composition;

namespace Sollavo.Taxes.BankProducts.WELSAVO
{
	/// <summary>
	/// Implements an object that a client can use to store Connectware security parameters.
	/// </summary>
	[Export(typeof(ISecurityParams))]
	public class SecurityParams : ISecurityParams
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SecurityParams" /> class.
		/// </summary>
		/// <param name="userID">The user ID.</param>
		/// <param name="password">The password.</param>
		public SecurityParams(string userID, string password)
		{
			// The values are stored as given and written into the BasicAuth element of each Svc
			// wrapper without checks.
			UsrID = userID;
			Pwd = password;
		}

		/// <summary>
		/// Gets the user ID.
		/// </summary>
		/// <value>
		/// The user ID.
		/// </value>
		public string UsrID { get; private set; }

		/// <summary>
		/// Gets the password.
		/// </summary>
		/// <value>
		/// The password.
		/// </value>
		public string Pwd { get; private set; }
	}
}

using System;
using System.Configuration;

namespace FenteDor.Core
{
	/// <summary>
	/// Implements a token provider for AppSettings key/value pairs.
	/// </summary>
	/// <example>
	/// ${appsettings.TaxpayerService}
	/// </example>
	/// <remarks>
	/// See <see href="http://go.microsoft.com/fwlink/?LinkId=343011"/>
	/// </remarks>
	internal class AppSettingsTokenValueProvider : ITokenValueProvider
	{
		/// <summary>
		/// Resolves the token by retrieving the value from the AppSettings <c>NameValueCollection</c>.
		/// </summary>
		/// <param name="token">The token dispatch and name.</param>
		/// <returns></returns>
		public object GetValue(IToken token)
		{
			if (token == null)
			{
				throw new ArgumentNullException("token");
			}

			// Returns null when the key is absent. Only the token name is looked up, so
			// ${appsettings.X} reads AppSettings["X"].
			return ConfigurationManager.AppSettings[token.TokenName];
		}

		/// <summary>
		/// Gets the name used to dispatch the call.
		/// </summary>
		/// <value>
		/// The name used to dispatch the call.
		/// </value>
		public string Name => "appsettings";
	}
}

using System;
using System.Globalization;

namespace FenteDor.Core
{
	/// <summary>
	/// Implements a token provider that supports environment variable replacement.
	/// </summary>
	/// <example>
	/// The following example shows how an environment token provider might be used from an application's configuration file.
	/// example ${env:USERNAME}
	/// </example>
	internal class EnvironmentTokenValueProvider : ITokenValueProvider
	{
		/// <summary>
		/// Resolves the token by replacing it with the same named environment variable.
		/// </summary>
		/// <param name="token">The token dispatch and name.</param>
		/// <returns></returns>
		public object GetValue(IToken token)
		{
			if (token == null)
			{
				throw new ArgumentNullException("token");
			}

			// The name is wrapped in percent signs for expansion. An undefined variable stays as
			// literal text such as "%NAME%", not an empty string.
			return System.Environment.ExpandEnvironmentVariables(string.Format(CultureInfo.InvariantCulture, "%{0}%", token.TokenName));
		}

		/// <summary>
		/// Gets the name used to dispatch the call.
		/// </summary>
		/// <value>
		/// The name used to dispatch the call.
		/// </value>
		public string Name => "env";
	}
}
